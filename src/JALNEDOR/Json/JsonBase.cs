using System;

namespace JALNEDOR.Json
{
    /// <summary>
    /// Base of every server reply; each reply class adds its own result fields.
    /// </summary>
    [Serializable]
    public class JsonBase
    {
        /// <summary>
        /// The server's clock when it answered.
        /// </summary>
        public string serverDateTime;
    }
}
