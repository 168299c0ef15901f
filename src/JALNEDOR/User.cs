using System;
using JALNEDOR.Json;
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
            new JsonController<UserJson>(Url.User("Register"), success, failure);
        }

        /// <summary>
        /// An id the server does not know comes back without a user and counts as a failure.
        /// </summary>
        public void Login(Action<UserJson> success, Action failure)
        {
            new JsonController<UserJson>(Url.User("Login"), (json) =>
            {
                if (json.user == null)
                {
                    if (failure != null)
                    {
                        failure();
                    }
                    return;
                }
                if (success != null)
                {
                    success(json);
                }
            }, failure, "generate_id", GenerateId);
        }
    }
}
