// The start: does the engine's part. It builds the scenes, then reads typed commands, one a line,
// in place of the screen and the touch input, and prints what the stand-ins remember.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main()
        {
            UnityHost.Remembered += (kind, detail) => Console.WriteLine("[" + kind + "] " + detail);
            Game.Start();
            var commands = new Commands(Console.Out);
            Console.WriteLine("Commands: show, inspect, click, press, toggle, send, enter, exit, set, key, wait, quit.");
            string line;
            while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
                commands.Run(line);
            if (!UnityHost.QuitRequested) UnityHost.Quit();
            return 0;
        }
    }
}
