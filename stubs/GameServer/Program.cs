// Stand-in for the app's server: the start. `--port N` (default 8080), `--data FILE` (default
// gameserver-data.json beside the binary), `--general FILE` (default general.json beside the binary).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string data = Path.Combine(AppContext.BaseDirectory, "gameserver-data.json");
            string general = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = Path.GetFullPath(args[++i]);
                else if (args[i] == "--general") general = Path.GetFullPath(args[++i]);
            }
            var server = new Server(port, data, general);
            server.Start();
            Console.WriteLine("GameServer on " + server.Url + ", data " + data + ", settings " + server.GeneralFile);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
