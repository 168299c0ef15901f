/*
 * Hands the saved user name, generate id and a platform value of 0 to OnlineRecordManager, then
 * starts the OnlineRecord scene change.
 */
using UnityEngine;

public class OnlineRecordScene : MonoBehaviour {

	public void OpenOnlineRecordScene()
	{
        int platformData = 0;

        OnlineRecordManager.userNameData = SaveData.UserName;
        OnlineRecordManager.generateIdData = SaveData.GenerateId;
        OnlineRecordManager.platformData = platformData;

        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineRecord.ToString());
	}

}
