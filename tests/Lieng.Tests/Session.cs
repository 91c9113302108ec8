using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;

namespace Lieng.Tests
{
    /// <summary>
    /// The game as a user starts it: a fresh world, the host's scenes and prefabs, one scene
    /// loaded and settled, the console lines (sounds, links, ads) captured.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly TestWorld World = new TestWorld();
        private readonly StringWriter _console = new StringWriter();
        private readonly TextWriter _oldConsole = Console.Out;

        public Session(string scene = Scenes.MenuStart)
        {
            Console.SetOut(_console);
            NewProcess();
            Scenes.RegisterAll();
            Host.Start(scene);
            Host.Run(1f);
        }

        /// <summary>
        /// Switcher's static tables live as long as the process and every Save writes them back:
        /// a session is a new start of the program, so they begin empty as they would.
        /// </summary>
        private static void NewProcess()
        {
            var statics = BindingFlags.NonPublic | BindingFlags.Static;
            ((Dictionary<string, bool>)typeof(Switcher).GetField("SwitchEachGame", statics).GetValue(null)).Clear();
            ((Dictionary<string, bool>)typeof(Switcher).GetField("SwitchSaved", statics).GetValue(null)).Clear();
            typeof(Switcher).GetField("inited", statics).SetValue(null, false);
        }

        /// <summary>
        /// The first-run profile, done right: policy, name, avatar, Start, confirm (600 chips).
        /// </summary>
        public void NewPlayer(string name = "Ann", int avatar = 3)
        {
            Do("click ButtonAgree");
            Do("type InputName " + name);
            Do("click AvatarChoice " + avatar);
            Do("click ButtonStart");
            Do("click ButtonOk");
        }

        /// <summary>
        /// From the menu to a table: create table with 8 - playerIndex players at bet index bet,
        /// Play; returns once the table's first turn (the human's) is up.
        /// </summary>
        public void ToTable(int playerIndex, int bet)
        {
            foreach (var line in new[]
                     {
                         "click ButtonCreateTable", "choose PlayerCount " + playerIndex,
                         "slide BetSlider " + bet, "click ButtonPlay"
                     })
                Xunit.Assert.DoesNotContain("no active object", Do(line));
            Xunit.Assert.True(Host.RunUntil(() => Commands.Find("TurnPanel") != null, 20f));
        }

        /// <summary>
        /// One typed command followed by one simulated second, as the host runs it.
        /// </summary>
        public string Do(string line)
        {
            return Commands.ExecuteAndRun(line);
        }

        public string Show()
        {
            return Commands.Show();
        }

        /// <summary>
        /// Everything printed to the console so far (sound:, open url:, ad: lines).
        /// </summary>
        public string Printed
        {
            get { return _console.ToString(); }
        }

        /// <summary>
        /// Runs the host program itself, a new process on this world's data folder (a restart),
        /// with the typed input; returns what it printed.
        /// </summary>
        public string RunProgram(string input, string scene = null)
        {
            Host.SavePrefs();
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
            if (scene != null)
                start.ArgumentList.Add(scene);
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                var errors = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                errors.Wait();
                return output;
            }
        }

        public void Dispose()
        {
            Console.SetOut(_oldConsole);
            World.Dispose();
        }
    }
}
