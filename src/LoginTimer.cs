/*
 * Keeps a game clock and ticks down several static countdowns every frame. NowDateTime returns the
 * server time captured by TitleManager plus the seconds counted in UsingTime, or the device clock
 * if no server time is known yet. Update adds unscaled frame time to UsingTime and subtracts it
 * from the online-restore, user-event, unlimited-play and petit-VIP timers. Pausing or quitting
 * pushes online data and uid data.
 */
using System;
using UnityEngine;

public class LoginTimer : MonoBehaviour {

    //起動してアプリが動いていた時間だけ足した時間

    public static float UsingTime = 0;

    public static DateTime NowDateTime
    {
        get
        {
            DateTime dtime = DateTime.Now;

            //もしサーバー時間を取得済みなら
            if (TitleManager.OnlineTimerDateTime != default(DateTime))
            {
                // Example: server time 12:00:00 and UsingTime 90.7 give 12:01:30, because the
                // seconds are truncated to int.
                dtime = TitleManager.OnlineTimerDateTime + new TimeSpan(0, 0, (int)UsingTime);

                if (GameController.DebugMode)
                {
                    Debug.Log("<color=#FF8C00>【NowDateTime Server】 " + dtime.ToString("yyyy年 M月 d日 HH:mm:ss") + "</color>");
                }
            }
            else
            {
                if (GameController.DebugMode)
                {
                    Debug.Log("<color=#ff1493>【NowDateTime Local】 " + dtime.ToString("yyyy年 M月 d日 HH:mm:ss") + "</color>");
                }
            }
            return dtime;
        }
    }
    private void Start()
    {
        DayJudge();
    }

    private void DayJudge()
    {
    }

    private void Update()
    {
        if(TitleManager.OnlineRestoreFlg)
        {
            // Unscaled delta time is used, so these countdowns and UsingTime ignore
            // Time.timeScale.
            TitleManager.OnlineRestoreTimer -= Time.unscaledDeltaTime;
        }

        if(UserEventManager.UserEventNow)
        {
            UserEventManager.UserEventRestTimer -= Time.unscaledDeltaTime;
        }

        if (OnlineUnlimitedManager.OnlineUnlimitedNow)
        {
            OnlineUnlimitedManager.OnlineUnlimitedRestTimer -= Time.unscaledDeltaTime;

            if (OnlineUnlimitedManager.OnlineUnlimitedRestTimer <= 0)  
            {
                // The flag is not cleared while the Title scene is loaded; the timer keeps going
                // below zero until another scene is active.
                if (Application.loadedLevelName != ShogiSingleton.SceneName.Title.ToString())
                {
                    OnlineUnlimitedManager.OnlineUnlimitedNow = false;
                }
            }
        }

        UsingTime = UsingTime + Time.unscaledDeltaTime;

        //プチVIP残り時間
        if (SaveData.IsPetitVip == 1)
        {
            SaveData.PetitVipRestTime -= Time.unscaledDeltaTime;
            // Only a value below zero ends petit VIP; exactly zero keeps it on for that frame.
            if(SaveData.PetitVipRestTime < 0)
            {
                SaveData.IsPetitVip = 0;
            }
        }
    }

    //アプリケーション終了時
    private void OnApplicationQuit()
    {
        Online.UpdateAll();
        ChackUidReturn.SendData();

        try
        {
        }
        catch
        {
            Debug.LogError("ShogiEngine破棄不可");
        }
    }

    private void OnApplicationPause(bool pause)
    {
        //アプリ中断
        if (pause)
        {
            //オンライン対局セーブデータ更新
            Online.UpdateAll();
            ChackUidReturn.SendData();
        }
        else //再開
        {
            DayJudge();
        }
    }
}
