/*
 * Schedules Android local notifications when the app goes to the background or quits, and cancels
 * them all when it starts or comes back, so reminders fire only while the player is away.
 * SetNotification builds up to three notifications (fortune ready, come back and play, online
 * limit restored), each in Japanese or English, with ids numbered in the order they are scheduled.
 */
using System;
using UnityEngine;

public class LocalNotificationController : MonoBehaviour
{
    //通知する文字じゃなく、アプリのタイトル
    public static string AppTitleJP = "百鍛将棋";
    public static string AppTitleEN = "Shogi";

    //通知するメッセージ部分
    public static string Message1JP = "おみくじが引けるよ！運勢を確かめよう！";
    public static string Message1EN = "Let's draw Fortune slip!";
    public static string Message2JP = "将棋を指してみませんか？";
    public static string Message2EN = "Let's play Shogi.";
    public static string Message3JP = "オンライン対局の回数制限が回復しました";
    public static string Message3EN = "Online game restrictions have been restored.";

    private void SetNotification()
    {
        // Overwritten in both branches below; every language other than Japanese, Chinese
        // included, gets the English title.
        string appTitle = "百鍛将棋";
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            appTitle = AppTitleJP;
        }
        else
        {
            appTitle = AppTitleEN;
        }

        // Incremented once per scheduled notification, so ids run 1, 2, 3 with no gaps; if the
        // fortune reminder is skipped, the return reminder takes id 1.
        int noticeNum = 0;

        //おみくじ
        // A fortune never drawn (no DivineTime) is available now, so it needs no reminder.
        if (SaveData.NoticeDivine == 1 && !string.IsNullOrEmpty(SaveData.DivineTime)) //おみくじの種が設定上ＯＮならば
        {
            //引ける時間を取得する
            TimeSpan divineCoolTimeSpan = (DateTime.Parse(SaveData.DivineTime) + new TimeSpan(0, 0, 0, ServerSave.ServerDivineCoolTime)) - DateTime.Now;

            // The delay is the last draw time plus ServerDivineCoolTime seconds minus now,
            // truncated to whole seconds. Example: drawn at 10:00 with a 3600-second cool-down and
            // now 10:20 gives 2400, so the notice fires at 11:00. DateTime.Parse throws if the
            // stored time cannot be read.
            int coolTime = (int)divineCoolTimeSpan.TotalSeconds;

            if (coolTime > 0) //もし設定時間より現在時刻が早いなら(おみくじを引ける状態でなければ)
            {
                //通知文章
                string messageString = string.Empty;
                if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                {
                    messageString = Message1JP;
                }

                else
                {
                    messageString = Message1EN;
                }

                noticeNum++;
                JALNEDOR.LocalNotification.SetNotificationAndroid(noticeNum, appTitle, messageString, null, null, coolTime, true);
            }
        }

        //将棋勢
        if (SaveData.NoticeReturn == 1) //将棋勢の種がＯＮだったら
        {
            // 432000 seconds; when enabled, this reminder is scheduled on every pause or quit no
            // matter how recently the player played.
            int coolTime = 60 * 60 * 24 * 5; //通知間隔はデフォ値（５日）
            string messageString = string.Empty;
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                messageString = Message2JP;
            }
            else
            {
                messageString = Message2EN;
            }

            noticeNum++;
            JALNEDOR.LocalNotification.SetNotificationAndroid(noticeNum, appTitle, messageString, null, null, coolTime, true);
        }

        //回数回復通知
        if (SaveData.NoticeOnlineRestore == 1 && !SaveData.IsVip && SaveData.OnlineBattleLimitRest < SaveData.OnlineBattleLimitMax) //条件
        {
            // Needs the restore countdown to be running and still positive; its float seconds are
            // truncated, so 125.9 becomes 125.
            if (TitleManager.OnlineRestoreTimer > 0 && TitleManager.OnlineRestoreFlg)
            {
                int coolTime = (int)TitleManager.OnlineRestoreTimer;

                //通知文章
                string messageString = string.Empty;
                if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                {
                    messageString = Message3JP;
                }

                else
                {
                    messageString = Message3EN;
                }
                noticeNum++;
                JALNEDOR.LocalNotification.SetNotificationAndroid(noticeNum, appTitle, messageString, null, null, coolTime, true);
            }
        }
    }

    private void RemoveNotification()
    {
        // Cancels every pending local notification, not only the ones set here.
        JALNEDOR.LocalNotification.CancelAllLocalNotifications();
    }

    //起動時 （なかったのでロングタップの再開から通知を消すために使用している)
    private void Start()
    {
        RemoveNotification();
    }

    //アプリの終了時以外で使用
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // A pause schedules and a resume cancels, so scheduled notices never outlive a return
            // to the foreground.
            SetNotification();
        }
        else
        {
            RemoveNotification();
        }

    }

    //アプリ完全終了時
    private void OnApplicationQuit()
    {
        SetNotification();
    }
}
