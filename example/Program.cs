// The host program: builds the world, loads the first scene, then reads one command per line
// and lets one simulated second pass after each.
//   dotnet run --project example            starts in the menu (MenuStart)
//   dotnet run --project example -- Test    the AI self-play scene
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var scene = args.Length > 0 ? args[0] : Scenes.MenuStart;
            Host.Reset();
            Scenes.RegisterAll();
            Host.Start(scene);
            // One second for the scene to settle (Start, the first answers of the server
            // stand-in) before the first command.
            Host.Run(1f);

            // Echo the commands when they come from a file or a pipe, so the output reads as a
            // transcript.
            var echo = Console.IsInputRedirected;
            if (!echo)
                Console.WriteLine("Liêng: scene " + scene + ". Type `help` for the commands.");
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (echo)
                    Console.WriteLine("> " + line);
                var output = Commands.Execute(line);
                if (output.Length > 0)
                    Console.WriteLine(output);
                if (Commands.IsQuit(line))
                    break;
                Host.Run(1f);
            }
            if (Host.QuitRequested)
                Console.WriteLine("(the game quit)");
            Host.SavePrefs();
            return 0;
        }
    }
}
