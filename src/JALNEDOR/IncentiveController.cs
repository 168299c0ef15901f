using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// Base of the reward-offer dialogs: the offer, whether to show it, its link and what is done
    /// after it was accepted.
    /// </summary>
    public class IncentiveController : MonoBehaviour
    {
        /// <summary>
        /// Prefix of the keys under which a taken offer is kept, by its id.
        /// </summary>
        private const string IncentiveTakenKey = "IncentiveTakenSave";

        public IncentiveDto IncentiveDto { get; protected set; }

        /// <summary>
        /// Whether the offer is to be shown now: the server has one and it was not taken before.
        /// </summary>
        protected bool Judge()
        {
            IncentiveDto = Incentive.DefaultIncentive;
            return IncentiveDto != null && PlayerPrefs.GetInt(IncentiveTakenKey + IncentiveDto.id, 0) == 0;
        }

        protected void OpenUrl()
        {
            if (!string.IsNullOrEmpty(IncentiveDto.url))
            {
                Application.OpenURL(IncentiveDto.url);
            }
        }

        /// <summary>
        /// Records that the offer was taken.
        /// </summary>
        protected void Last()
        {
            PlayerPrefs.SetInt(IncentiveTakenKey + IncentiveDto.id, 1);
            PlayerPrefs.Save();
        }
    }
}
