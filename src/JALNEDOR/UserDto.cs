/*
 * The user part of UserJson, carrying the id given to the account.
 */
using System;

namespace JALNEDOR
{
    [Serializable]
    public class UserDto
    {
        public string generateId;
    }
}
