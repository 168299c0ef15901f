using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// The reward offer the server holds.
    /// </summary>
    public static class Incentive
    {
        /// <summary>
        /// The offer the server gave last; null when it has none.
        /// </summary>
        public static IncentiveDto DefaultIncentive { get; private set; }

        public static void SetDefaultIncentive(Action<IncentiveJson> success, Action failure)
        {
            new JsonController<IncentiveJson>(Url.Incentive("GetDefaultIncentive"), (json) =>
            {
                DefaultIncentive = json.incentive;
                if (success != null)
                {
                    success(json);
                }
            }, failure);
        }
    }
}
