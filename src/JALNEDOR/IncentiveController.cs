using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// Base of the reward-offer dialogs: the offer, whether to show it, its link and what is done
    /// after it was accepted.
    /// </summary>
    public class IncentiveController : MonoBehaviour
    {
        public IncentiveDto IncentiveDto { get; protected set; }

        /// <summary>
        /// Whether the offer is to be shown now.
        /// </summary>
        protected bool Judge()
        {
            throw new System.NotImplementedException("GAP #12");
        }

        protected void OpenUrl()
        {
            throw new System.NotImplementedException("GAP #12");
        }

        /// <summary>
        /// Records that the offer was taken.
        /// </summary>
        protected void Last()
        {
            throw new System.NotImplementedException("GAP #12");
        }
    }
}
