/// <summary>
/// The save data of this device, as it is sent to and received from another device.
/// </summary>
public class UsedUserSaveData
{
    private static UsedUserSaveData instance;

    public static UsedUserSaveData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UsedUserSaveData();
            }
            return instance;
        }
    }

    public UserSaveData userSaveData = new UserSaveData();
}
