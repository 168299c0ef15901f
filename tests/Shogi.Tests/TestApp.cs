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
            // A new start of the app: the game's static state is as a new process has it.
            foreach (var saved in statics) saved.Key.SetValue(null, Copy(saved.Value));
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
            PointAt(server);
            return server;
        }

        /// <summary>
        /// A server stand-in of its own on a new data file (file) seeded with data, that the game is pointed at
        /// until TestApp.Server(). Returns the server; the caller stops it.
        /// </summary>
        public static GameServer.Server Seeded(string data, out string file)
        {
            Server();
            file = Path.Combine(Path.GetTempPath(), "shogi-seeded-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(file, data);
            var seeded = new GameServer.Server(0, file);
            seeded.Start();
            PointAt(seeded);
            return seeded;
        }

        static void PointAt(GameServer.Server server)
        {
            object environment = typeof(JALNEDOR.Url).GetField("_default", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(JALNEDOR.Url.Instance);
            var android = (JALNEDOR.Url.Environment.Platform)environment.GetType().GetField("_android").GetValue(environment);
            android._testMode = false;
            android._production = server.Url;
        }

        static readonly System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object> statics = new System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object>();

        /// <summary>The game's static fields as a new process has them, taken before any test runs.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void SaveStatics()
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            foreach (System.Reflection.Assembly assembly in new[] { typeof(GameProgram).Assembly, typeof(UniClipboard).Assembly })
            {
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.ContainsGenericParameters) continue;
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (System.Reflection.FieldInfo f in t.GetFields(flags))
                    {
                        // The server address a test points the game at stays as it is (the Url setting).
                        if (!f.IsLiteral && !f.IsInitOnly && t != typeof(JALNEDOR.Url)) statics[f] = Copy(f.GetValue(null));
                    }
                }
            }
        }

        /// <summary>A collection is copied, so what a run adds to it is not kept.</summary>
        static object Copy(object value)
        {
            if (value is Array array) return array.Clone();
            if (value is System.Collections.ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
            return value;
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
