using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// Reply of Incentive.SetDefaultIncentive.
    /// </summary>
    [Serializable]
    public class IncentiveJson : JsonBase
    {
        /// <summary>
        /// The offer; null when the server has none.
        /// </summary>
        public IncentiveDto incentive;
    }
}
