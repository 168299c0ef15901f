using System;
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// The player's account on the server; the id it was given is kept on the device.
    /// </summary>
    public class User
    {
        /// <summary>
        /// The key SaveData kept the id under (GenerateIdKeySave).
        /// </summary>
        private const string GenerateIdKey = "GenerateIdKeySave";

        public string GenerateId
        {
            get { return PlayerPrefs.GetString(GenerateIdKey, string.Empty); }
            set { PlayerPrefs.SetString(GenerateIdKey, value); }
        }

        /// <summary>
        /// Makes a new account; the reply holds its id.
        /// </summary>
        public void Register(Action<UserJson> success, Action failure)
        {
            throw new System.NotImplementedException("GAP #8");
        }

        public void Login(Action<UserJson> success, Action failure)
        {
            throw new System.NotImplementedException("GAP #8");
        }
    }
}
