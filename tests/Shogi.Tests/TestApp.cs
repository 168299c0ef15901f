using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

// The stand-in engine and the game's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shogi.Tests
{
    /// <summary>Starts the app as the Player does and types its commands.</summary>
    public static class TestApp
    {
        /// <summary>A first start on a new device: an empty data folder, then the first scene.</summary>
        public static string Start()
        {
            string dir = Path.Combine(Path.GetTempPath(), "shogi-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Start(dir);
            return dir;
        }

        /// <summary>A start on the device whose data folder is dir.</summary>
        public static void Start(string dir)
        {
            Runtime.Reset();
            Runtime.DataPath = dir;
            UnityEngine.Random.InitState(1);
            Program.Start();
        }

        /// <summary>Quits (OnApplicationQuit, PlayerPrefs written) and starts again on the same data.</summary>
        public static void Restart()
        {
            Runtime.Quit();
            Start(Runtime.DataPath);
        }

        static GameServer.Server server;

        /// <summary>
        /// Starts the server stand-in in this process on a free port (once) with an empty data file,
        /// and points the game's Url setting at it. Returns the server.
        /// </summary>
        public static GameServer.Server Server()
        {
            if (server == null)
            {
                server = new GameServer.Server(0, Path.Combine(Path.GetTempPath(), "shogi-server-" + Guid.NewGuid().ToString("N") + ".json"));
                server.Start();
            }
            object environment = typeof(JALNEDOR.Url).GetField("_default", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(JALNEDOR.Url.Instance);
            var android = (JALNEDOR.Url.Environment.Platform)environment.GetType().GetField("_android").GetValue(environment);
            android._testMode = false;
            android._production = server.Url;
            return server;
        }

        /// <summary>Runs Player commands; returns what they printed. A failed command fails the test.</summary>
        public static string Run(params string[] commands)
        {
            var output = new StringWriter();
            var player = new Commands(output);
            foreach (string command in commands)
            {
                if (!player.Execute(command)) throw new InvalidOperationException(output.ToString());
            }
            return output.ToString();
        }

        /// <summary>The value a PATH prints.</summary>
        public static string Print(string path)
        {
            return Commands.Format(new Commands(TextWriter.Null).Evaluate(path, out Type _));
        }
    }
}
