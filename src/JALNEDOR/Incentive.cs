using System;

namespace JALNEDOR
{
    /// <summary>
    /// The reward offer the server holds.
    /// </summary>
    public static class Incentive
    {
        public static void SetDefaultIncentive(Action<IncentiveJson> success, Action failure)
        {
            throw new System.NotImplementedException("GAP #12");
        }
    }
}
