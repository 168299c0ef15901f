using System;

namespace JALNEDOR
{
    /// <summary>
    /// The gift box on the server.
    /// </summary>
    public class Present
    {
        /// <summary>
        /// The presents not received yet.
        /// </summary>
        public void LoadPresentList(string generateId, Action<PresentJson> success, Action failure)
        {
            throw new System.NotImplementedException("GAP #12");
        }

        /// <summary>
        /// The presents already received.
        /// </summary>
        public void LoadPresentHistoryList(string generateId, Action<PresentJson> success, Action failure)
        {
            throw new System.NotImplementedException("GAP #12");
        }
    }
}
