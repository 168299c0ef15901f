using System;

namespace BoardGame
{
    /// <summary>
    /// Game records stored on the server.
    /// </summary>
    public static class ServerSend
    {
        /// <summary>
        /// Loads the record id; failure gets the server's result code.
        /// </summary>
        public static void LoadKifuDataFromId(int id, Action<KifuData> success, Action<int> failure)
        {
            throw new System.NotImplementedException("GAP #6");
        }
    }
}
