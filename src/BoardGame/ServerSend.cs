using System;
using System.Collections.Generic;

namespace BoardGame
{
    /// <summary>
    /// Game records stored on the server.
    /// </summary>
    public static class ServerSend
    {
        /// <summary>
        /// Loads the record id (a GameHistory kifu row); failure gets the server's result code, 0
        /// also for no answer or no such record, and 1 for a record whose moves cannot be read.
        /// </summary>
        public static void LoadKifuDataFromId(int id, Action<KifuData> success, Action<int> failure)
        {
            OnlineRecord.GetHistoryKifuList(id, (HistoryKifuJson json) =>
            {
                if (json.historyKifuList == null || json.historyKifuList.Count == 0)
                {
                    failure(json.result);
                    return;
                }
                HistoryKifuDto temp = json.historyKifuList[0];
                List<GameProgram.Te> kifu;
                try
                {
                    kifu = TaikyokuLogManager.StringToKifu(temp.kifu);
                }
                catch (Exception)
                {
                    failure(1);
                    return;
                }
                success(new KifuData(temp.id, kifu, temp.level, temp.result, -1, temp.play_time, temp.play_count, temp.play_order, temp.play_unique, temp.oute_count, string.Empty, temp.insert_datetime, string.Empty, 0));
            }, () => failure(0));
        }
    }
}
