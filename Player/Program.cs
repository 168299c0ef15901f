// The start: does the Unity player's part. It loads the first scene (Title, with the objects kept
// across scenes) and then reads commands, one a line, from a file or standard input.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string file = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) Runtime.DataPath = Path.GetFullPath(args[++i]);
                else if (args[i] == "--seed" && i + 1 < args.Length) UnityEngine.Random.InitState(int.Parse(args[++i]));
                else file = args[i];
            }
            Start();
            TextReader input = file == null ? Console.In : new StreamReader(file);
            var commands = new Commands(Console.Out);
            bool failed = false;
            string line;
            while (!commands.Quit && (line = input.ReadLine()) != null)
            {
                if (!commands.Execute(line)) failed = true;
            }
            if (!commands.Quit) Runtime.Quit();
            return failed ? 1 : 0;
        }

        /// <summary>What Unity does at launch: the scene list, then the first scene.</summary>
        public static void Start()
        {
            Runtime.SceneBuilder = SceneBuilder.Build;
            Runtime.SceneNames = Scenes.BuildOrder;
            Runtime.LoadNow(Scenes.BuildOrder[0]);
            foreach (string missing in SceneBuilder.Missing) Console.Error.WriteLine("(not in the build: " + missing + ")");
        }
    }
}
