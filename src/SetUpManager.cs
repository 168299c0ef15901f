using UnityEngine;

/// <summary>
/// Starts the search for an online opponent from the online set-up screen.
/// </summary>
public class SetUpManager : MonoBehaviour
{
    /// <summary>
    /// Finds a rated opponent, or in friend mode the room of NetworkManagerCustom.FriendPassword.
    /// </summary>
    public void FindInternetMatch()
    {
        NetworkManagerCustom.Instance.FindInternetMatch();
    }
}
