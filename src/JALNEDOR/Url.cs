/*
 * Holds the server base address in a ScriptableObject asset loaded from Resources, and builds
 * endpoint strings from it. Instance loads the asset named Url on first use and caches it; every
 * static builder then appends a fixed path segment and the caller's suffix to _default.Url.
 * Environment.Url chooses between the test and production address of a platform entry. Purchase4
 * groups consumable and subscription strings per OS as serialized data.
 */
using UnityEngine;
using System;

namespace JALNEDOR
{
    public class Url : ScriptableObject
    {
        /// <summary>
        /// Stays null, and the load is retried on each access, until Resources.Load finds the
        /// asset.
        /// </summary>
        private static Url _instance = null;

        /// <summary>
        /// Serialized in the asset; its Url is the base of every address built below.
        /// </summary>
        [SerializeField]
        Environment _default;

        [Serializable]
        public class Environment
        {
            [Serializable]
            public class Platform
            {
                /// <summary>
                /// When true, Environment.Url returns _testing instead of _production.
                /// </summary>
                public bool _testMode;
                [TextArea]
                public string _production;
                [TextArea]
                public string _testing;
            }

            public Platform _android;
            public Platform _ios;

            /// <summary>
            /// Recomputed on every read, so a changed asset field is seen at once; the chosen
            /// string is returned as typed, with no trimming, so a trailing slash in it gives a
            /// double slash after the base.
            /// </summary>
            public string Url{
                get{
                    Platform os = null;

                    // Only the _android entry is read here; _ios is not consulted.
                    os = this._android;

                    if(os._testMode){
                        return os._testing;
                    }

                    return os._production;
                }
            }
        }

        /// <summary>
        /// Serializable holder of consumable and subscription strings for android and iOS; nothing
        /// in this class reads it.
        /// </summary>
        [Serializable]
        public class Purchase4
        {
            [Serializable]
            public class Os
            {
                public string consumable;
                public string subscription;
            }

            public Os android;
            public Os iOS;
        }

        #region create

        /// <summary>
        /// If no Url asset is in a Resources folder, Load returns null and every builder then
        /// throws a NullReferenceException on _default.
        /// </summary>
        public static Url Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load<Url>("Url");
                }
                return _instance;
            }
        }

        /// <summary>
        /// Example: with base B and add "list", returns B/Ibifuri/list; a null add concatenates as
        /// empty, giving B/Ibifuri/.
        /// </summary>
        public static string Ibifuri(string add)
        {
            return Instance._default.Url + "/Ibifuri/" + add;
        }

        public static string SenkeiRate(string add)
        {
            return Instance._default.Url + "/SenkeiRate/" + add;
        }

        public static string Senkei(string add)
        {
            return Instance._default.Url + "/Senkei/" + add;
        }

        public static string OnlineRecord(string add)
        {
            return Instance._default.Url + "/OnlineRecord/" + add;
        }

        public static string OnlinePlay(string add)
        {
            return Instance._default.Url + "/OnlinePlay/" + add;
        }

        public static string OnlineKifu(string add)
        {
            return Instance._default.Url + "/OnlineKifu/" + add;
        }

        public static string Online(string add)
        {
            return Instance._default.Url + "/Online/" + add;
        }

        public static string StageWinRate(string add)
        {
            return Instance._default.Url + "/StageWinRate/" + add;
        }

        public static string FeedBack(string add)
        {
            return Instance._default.Url + "/FeedBack/" + add;
        }

        public static string GameHistory(string add)
        {
            return Instance._default.Url + "/GameHistory/" + add;
        }

        public static string Tips(string add)
        {
            return Instance._default.Url + "/Tips/" + add;
        }

        public static string UserEventMaster(string add)
        {
            return Instance._default.Url + "/UserEventMaster/" + add;
        }
        
        public static string OnlineUnlimitedMaster(string add)
        {
            return Instance._default.Url + "/OnlineUnlimitedMaster/" + add;
        }

        public static string OnlineTag(string add)
        {
            return Instance._default.Url + "/OnlineTag/" + add;
        }

        public static string TakeOverUser(string add)
        {
            return Instance._default.Url + "/TakeOverUser/" + add;
        }

        public static string Ranking(string add)
        {
            return Instance._default.Url + "/Ranking/" + add;
        }

        #endregion

        #region create private

        /// <summary>
        /// Same pattern as the builders above: base, fixed segment, then add, resolved through
        /// Instance on every call.
        /// </summary>
        public static string Account(string add)
        {
            return Instance._default.Url + "/Account/" + add;
        }

        public static string General(string add)
        {
            return Instance._default.Url + "/General/" + add;
        }

        public static string Incentive(string add)
        {
            return Instance._default.Url + "/Incentive/" + add;
        }

        public static string User(string add)
        {
            return Instance._default.Url + "/User/" + add;
        }

        public static string Referrer(string add)
        {
            return Instance._default.Url + "/Referrer/" + add;
        }

        public static string History(string add)
        {
            return Instance._default.Url + "/History/" + add;
        }

        public static string Present(string add)
        {
            return Instance._default.Url + "/Present/" + add;
        }

        public static string Takeover(string add)
        {
            return Instance._default.Url + "/Takeover/" + add;
        }

        public static string Relay(string add)
        {
            return Instance._default.Url + "/Relay/" + add;
        }

        public static string Purchase(string add)
        {
            return Instance._default.Url + "/Purchase/" + add;
        }

        /// <summary>
        /// These four store properties take no suffix and always end in a slash, so callers append
        /// their own path directly after it.
        /// </summary>
        public static string AndroidConsumable
        {
            get
            {
                return Instance._default.Url + "/AndroidConsumable/";
            }
        }

        public static string AndroidSubscription
        {
            get
            {
                return Instance._default.Url + "/AndroidSubscription/";
            }
        }

        public static string iOSConsumable
        {
            get
            {
                return Instance._default.Url + "/iOSConsumable/";
            }
        }

        public static string iOSSubscription
        {
            get
            {
                return Instance._default.Url + "/iOSSubscription/";
            }
        }

        #endregion
    }
}
