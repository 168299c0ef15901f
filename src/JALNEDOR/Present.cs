using System;
using JALNEDOR.Json;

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
            new JsonController<PresentJson>(Url.Present("GetPresentList"), success, failure, "generate_id", generateId);
        }

        /// <summary>
        /// The presents already received.
        /// </summary>
        public void LoadPresentHistoryList(string generateId, Action<PresentJson> success, Action failure)
        {
            new JsonController<PresentJson>(Url.Present("GetPresentHistoryList"), success, failure, "generate_id", generateId);
        }
    }
}
