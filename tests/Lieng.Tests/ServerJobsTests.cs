/*
 * Checks the game-server calls by reading and rewriting the server's JSON file directly. Each test
 * then either drives the menu through a Session or calls the GameSparksManager singleton and runs
 * frames with Host.Run so the answers arrive. Helpers read the players array, find this device's
 * player by the id saved in prefs, add players before or after everyone, and replace the version
 * settings. Leaderboard checks read rows from Show text, and the grids' row colours and scroll
 * positions. Restart runs the real program and then resets the host so this process reads the
 * prefs it wrote. StartAgainInProcess saves, resets, signs out and starts the menu scene here.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using GameSparks.StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Lieng.Tests
{
    // The game-server jobs (sign-in, update prompt, leaderboard, the calls no screen
    // uses) through the stand-in server and its file, and the rules they rest on.
    public class ServerJobsTests
    {
        /// <summary>
        /// The file is parsed afresh on each call, so it reflects what the server last wrote.
        /// </summary>
        private static JsonObject ServerFile() => JsonNode.Parse(File.ReadAllText(GameServer.FilePath)).AsObject();

        private static void WriteServer(JsonObject server) => File.WriteAllText(GameServer.FilePath, server.ToJsonString());

        private static List<JsonNode> Players() => ServerFile()["players"].AsArray().ToList();

        /// <summary>
        /// Single throws if the saved id matches no player or more than one, so this also checks
        /// there is exactly one record for the device.
        /// </summary>
        private static JsonNode Me() => Players().Single(p => (string)p["userId"] == PlayerPrefs.GetString("myId"));

        // Other devices' players, saved on the board; before = registered before everyone.
        private static void AddPlayers(bool before, params (string Name, long Xu)[] players)
        {
            // The whole file is read and written back. Inserting at index 0 puts a player ahead of
            // everyone in registration order, which decides ties in the ranking.
            var server = ServerFile();
            var list = server["players"].AsArray();
            foreach (var (name, xu) in players)
            {
                // Each added player's id is "id-" plus the name, which is how it appears in the
                // cached Top rows.
                var p = new JsonObject { ["userId"] = "id-" + name, ["onBoard"] = true, ["xu"] = xu, ["name"] = name, ["avatarId"] = 1 };
                if (before) list.Insert(0, p); else list.Add(p);
            }
            WriteServer(server);
        }

        private static void SetVersion(string android, string features = "")
        {
            var server = ServerFile();
            // The settings object is replaced whole, and the feature text defaults to empty.
            server["settings"] = new JsonObject { ["nowVersionAndroid"] = android, ["newFeatures"] = features };
            WriteServer(server);
        }

        // The real program on this folder; then the prefs it wrote are read back in.
        private static string Restart(Session s, string input)
        {
            var output = s.RunProgram(input);
            Host.Reset();
            return output;
        }

        // A start in this process on the same folder and server, signed out, one frame run.
        private static void StartAgainInProcess()
        {
            // Prefs are saved before the reset so the new start finds them, and signing out makes
            // that start sign in again.
            Host.SavePrefs();
            Host.Reset();
            GameServer.EndSession();
            Scenes.RegisterAll();
            Host.Start(Scenes.MenuStart);
        }

        // The visible rows of a leaderboard grid as "rank name chips".
        private static List<string> Rows(string grid)
        {
            // Rows are built from Show lines in order: MyRank and TextTen lines set the current
            // rank and name, and a TextXu line closes the row. Names drop everything after " - ",
            // and chips drop separators, so 12,345 reads 12345.
            var rows = new List<string>();
            string rank = "", name = "";
            foreach (var line in Commands.Show(grid).Split('\n'))
            {
                var m = Regex.Match(line, "/(MyRank|TextTen|TextXu): \"([^\"]*)\"");
                if (!m.Success) continue;
                if (m.Groups[1].Value == "MyRank") rank = m.Groups[2].Value;
                else if (m.Groups[1].Value == "TextTen") name = m.Groups[2].Value.Split(" - ")[0];
                else rows.Add(rank + " " + name + " " + m.Groups[2].Value.Replace(",", "").Replace(".", ""));
            }
            return rows;
        }

        // Whether this player's row in the tab (0 My Rank, 1 Top) has the own-rank colour.
        private static bool Highlighted(int tab, string name)
        {
            // contentGrid index 0 is My Rank and 1 is Top. The first active row whose name starts
            // with the name plus " - " decides the result.
            var grid = Object.FindObjectOfType<LeaderManager>().contentGrid[tab].transform;
            for (var i = 0; i < grid.childCount; i++)
            {
                var row = grid.GetChild(i);
                if (row.gameObject.activeSelf && row.Find("TextTen").GetComponent<Text>().text.StartsWith(name + " - "))
                    return row.GetComponent<Image>() is Image image && image.color.Equals(Const.MauDoXepHang);
            }
            throw new Xunit.Sdk.XunitException("no row of " + name);
        }

        /// <summary>
        /// One vertical position per rank scroll, where 1 is the top.
        /// </summary>
        private static float[] Scrolls() =>
            Object.FindObjectOfType<LeaderManager>().listRankScroll.Select(r => r.verticalNormalizedPosition).ToArray();

        [Fact]
        public void J1_NewDeviceRegisters_KnownOneSignsInWithTheSameId_SavePlayerStoresTheProfile()
        {
            using var s = new Session();
            var myId = PlayerPrefs.GetString("myId");
            Assert.NotEqual("", myId);
            Assert.Equal(myId, GameSparksManager.GetMySparksId());
            Assert.Equal(myId, (string)Assert.Single(Players())["userId"]);
            Assert.True((bool)Me()["onBoard"]); // registering signs in and saves the player
            // The restart then signs in with the saved id instead of registering a second player.
            s.NewPlayer("Ann", 3);

            var restart = Restart(s, "show MenuStart\n");
            Assert.Contains("MenuStart/PlayerName: \"Ann\"", restart);
            Assert.Equal(myId, PlayerPrefs.GetString("myId"));
            var me = Assert.Single(Players()); // signed in, not registered again
            Assert.Equal(myId, (string)me["userId"]);
            Assert.True((bool)me["onBoard"]);
            // The restart saved the profile, and avatar choice 3 is stored as avatarId 2.
            Assert.Equal(600, (long)me["xu"]);
            Assert.Equal("Ann", (string)me["name"]);
            Assert.Equal(2, (long)me["avatarId"]);
        }

        [Fact]
        public void J3_NewerServerVersionPromptsOnTheNextStart_NoHidesItFor30Games_OkOpensTheStore()
        {
            using var s = new Session();
            s.NewPlayer("Ann", 1);
            SetVersion("9.0.0", "Faster tables");

            // The first restart only fetches and saves the newer version; the prompt comes on the
            // start after it.
            Assert.Contains("(nothing to show)", Restart(s, "show NotiBoard\n")); // this start fetches it
            Assert.Equal("9.0.0", PlayerPrefs.GetString("nowVersionAndroid"));
            var shown = Restart(s, "show NotiBoard\nclick ButtonNo\n");
            Assert.Matches("BoardNoti3/Message: \"[^\"]* / Faster tables / ", shown);
            Assert.Contains("BoardNoti3/ButtonYes", shown);
            Assert.Contains("BoardNoti3/ButtonLater", shown);
            // No hides the prompt until 30 more games, by setting soVanUpdate to the games played
            // plus 30.
            Assert.Equal(ObscuredPrefs.GetInt("SoVanDaChoi") + 30, PlayerPrefs.GetInt("soVanUpdate"));
            Assert.Contains("(nothing to show)", Restart(s, "show NotiBoard\n"));

            // Setting the played count one past soVanUpdate makes the prompt due again.
            ObscuredPrefs.SetInt("SoVanDaChoi", PlayerPrefs.GetInt("soVanUpdate") + 1); // 30 games later
            shown = Restart(s, "click ButtonLater\nshow NotiBoard\nclick ButtonLater\n");
            Assert.Contains("clicked NotiBoard/BoardNoti3/ButtonLater", shown);
            Assert.Contains("no active object named ButtonLater", shown); // closed by the first click
            Assert.Contains("open url: market://details?id=", Restart(s, "click ButtonYes\n"));

            // One start fetches the matching version, and the next start shows no prompt.
            SetVersion("1.0.0");
            Restart(s, "quit\n");
            Assert.Contains("(nothing to show)", Restart(s, "show NotiBoard\n"));
            Assert.Null(Me()["lastGiftDay"]); // the holiday gift stays behind its 2019 date
        }

        [Fact]
        public void J13_LeaderboardRanksByChips_HighlightsMe_TabsScrollToMe_NameChangeRefreshes()
        {
            using var s = new Session();
            s.NewPlayer("Ann", 3); // 600 chips
            AddPlayers(false, ("Bob", 900), ("Cy", 990), ("Dan", 700), ("Eve", 100), ("Fay", 50), ("Gus", 10), ("Hal", 5));
            // The tab buttons exist only once the leaderboard is open.
            Assert.StartsWith("no active object", s.Do("click TabMyRank"));

            s.Do("click ButtonLeaderboard");
            Assert.Equal(new[] { "1 Cy 990", "2 Bob 900", "3 Dan 700", "4 Ann 600", "5 Eve 100", "6 Fay 50", "7 Gus 10", "8 Hal 5" },
                Rows("GridTop"));
            Assert.True(Highlighted(1, "Ann"));
            Assert.False(Highlighted(1, "Bob"));
            Assert.Contains("Leaderboard/MyRankRange: \"(0-8)\"", s.Show());

            // Both scrolls are set to 0 first, so the later values show that switching tabs moved
            // them.
            foreach (var scroll in Object.FindObjectOfType<LeaderManager>().listRankScroll)
                scroll.verticalNormalizedPosition = 0f;
            s.Do("click TabMyRank");
            Assert.Empty(Rows("GridTop")); // the Top list is hidden
            Assert.Equal("4 Ann 600", Rows("GridMyRank")[3]);
            Assert.True(Highlighted(0, "Ann"));
            // Ann's row is index 3 of 8, so each scroll sits at 1 - 3/8 = 0.625.
            Assert.Equal(new[] { 1f - 3f / 8, 1f - 3f / 8 }, Scrolls()); // rank 4 of 8

            // A name change through the profile refreshes the open grid and the server record, and
            // the Top tab shows it as well.
            s.Do("click ButtonProfile");
            s.Do("type InputName Anna");
            s.Do("click ButtonStart");
            Assert.Equal("4 Anna 600", Rows("GridMyRank")[3]);
            Assert.Equal("Anna", (string)Me()["name"]);
            s.Do("click TabTop");
            Assert.Equal("4 Anna 600", Rows("GridTop")[3]);
        }

        [Fact]
        public void J19_SaveMatch_CheatedDetected_SpecialVersion_SavePlayer_PlayerAuthentication()
        {
            using var s = new Session();
            var gs = Singleton<GameSparksManager>.Instance;
            var myId = PlayerPrefs.GetString("myId");
            var calls = new List<string>();
            PlayerPrefs.SetString("savedMatchs", "[{\"bet\":5,\"won\":true},{\"bet\":10,\"won\":false}]");

            GameServer.EndSession(); // signed out: both uploads fail and both matches are kept
            var waited = new List<string>();
            // Actions queued for after sign-in; none runs while signed out.
            gs.WaitAuthenticationAction(() => waited.Add("first"));
            gs.WaitAuthenticationAction(() => waited.Add("second"));
            gs.SaveMatch(() => calls.Add("saved"), () => calls.Add("kept"));
            // Signing in with an unknown id fails, still runs its callback, and leaves the saved
            // id unchanged.
            gs.PlayerAuthentication("nobody-here", () => calls.Add("done nobody"));
            Host.Run(1f);
            Assert.Equal(new[] { "kept", "kept", "done nobody" }, calls);
            Assert.Empty(waited);
            Assert.Equal(2, new JSONObject(PlayerPrefs.GetString("savedMatchs")).list.Count);
            Assert.Equal(myId, GameSparksManager.GetMySparksId());

            // Signing in with the device id runs both waiting actions, once each and in order.
            gs.PlayerAuthentication(DeviceUniqueIdentifier.Id, () => calls.Add("done device"));
            Host.Run(1f);
            Assert.Equal("done device", calls.Last());
            Assert.Equal(new[] { "first", "second" }, waited); // both waiting actions, once each
            Assert.Equal(myId, PlayerPrefs.GetString("myId"));
            // Each saved match reports its own callback, so one SaveMatch gives two "saved"
            // entries. Skip(4) passes over the kept, kept and two sign-in entries.
            gs.SaveMatch(() => calls.Add("saved"), () => calls.Add("kept"));
            // The trailing newline in the name is not kept on the server, as the later name check
            // shows.
            gs.SavePlayer("Ann\n", 1234, 7);
            gs.SpecialVersion(() => calls.Add("special"), () => calls.Add("special failed"));
            Host.Run(1f);
            Assert.Equal(new[] { "saved", "saved", "special" }, calls.Skip(4));
            Assert.Empty(new JSONObject(PlayerPrefs.GetString("savedMatchs")).list);
            var matches = ServerFile()["matches"].AsArray();
            Assert.Equal(new long[] { 5, 10 }, matches.Select(m => (long)m["match"]["bet"]));
            Assert.All(matches, m => Assert.Equal(myId, (string)m["userId"]));
            var me = Me();
            Assert.Equal(1234, (long)me["xu"]);
            Assert.Equal("Ann", (string)me["name"]);
            Assert.Equal(7, (long)me["avatarId"]);

            // Cheat detection zeroes the chips, flags cheat_detected in prefs, bans the player on
            // the server and shows the ban message.
            ObscuredPrefs.SetLong("playerXu", 5000);
            gs.CheatedDetected();
            Host.Run(1f);
            Assert.Equal(0L, ObscuredPrefs.GetLong("playerXu"));
            Assert.True(ObscuredPrefs.GetBool("cheat_detected"));
            Assert.True((bool)Me()["banned"]);
            Assert.Contains("Cheating detected! Your account banned!", s.Show());
        }

        [Fact]
        public void RequestBeforeSignIn_IsAnsweredWithAnError_AndTheFailureBranchRuns()
        {
            using var s = new Session();
            GameServer.EndSession();
            var gs = Singleton<GameSparksManager>.Instance;
            var calls = new List<string>();
            // Signed out, the save fails, so the server keeps 0 chips instead of 777.
            ObscuredPrefs.SetLong("playerXu", 777);
            gs.SavePlayer(() => calls.Add("saved"), () => calls.Add("save failed"));
            gs.CheckUpdateVersion(() => calls.Add("version"), () => calls.Add("version failed"));
            Host.Run(1f);
            Assert.Equal(new[] { "save failed", "version failed" }, calls);
            Assert.Equal(0, (long)Me()["xu"]);
        }

        [Fact]
        public void Ranking_MostChipsFirst_EqualChipsInRegistrationOrder()
        {
            using var s = new Session();
            ObscuredPrefs.SetString("playerName", "Ann");
            ObscuredPrefs.SetLong("playerXu", 500);
            AddPlayers(true, ("Bob", 500)); // registered before Ann
            AddPlayers(false, ("Cy", 800), ("Dan", 500), ("Eve", 0));
            s.Do("click ButtonLeaderboard");
            // Ties at 500 follow registration order: Bob was inserted first, then Ann, then Dan.
            Assert.Equal(new[] { "1 Cy 800", "2 Bob 500", "3 Ann 500", "4 Dan 500", "5 Eve 0" }, Rows("GridTop"));
        }

        [Fact]
        public void MyRankTab_ShowsTheHundredRankPageHoldingMe()
        {
            using var s = new Session();
            ObscuredPrefs.SetString("playerName", "Ann");
            ObscuredPrefs.SetLong("playerXu", 600);
            // 129 players hold 700 to 828 chips, above Ann's 600, and 50 hold 0 to 49, below her.
            // That makes 180 in all, with Ann at rank 130.
            AddPlayers(false, Enumerable.Range(0, 129).Select(i => ("R" + i, 700L + i))
                .Concat(Enumerable.Range(0, 50).Select(i => ("P" + i, (long)i))).ToArray());
            s.Do("click ButtonLeaderboard");
            s.Do("click TabMyRank");

            var rows = Rows("GridMyRank"); // ranks 101..180 of 180, numbered 1..80 under "(100-180)"
            Assert.Equal(80, rows.Count);
            // R128 down to R29 fill ranks 1 to 100, so the page of ranks 101 to 180 opens with R28
            // at 728.
            Assert.Equal("1 R28 728", rows[0]);
            Assert.Equal("80 P0 0", rows[79]);
            Assert.Equal("30 Ann 600", rows[29]); // rank 130
            Assert.True(Highlighted(0, "Ann"));
            Assert.Contains("Leaderboard/MyRankRange: \"(100-180)\"", s.Show());
            // Ann is index 29 of the 80 rows, so the scroll is 1 - 29/80.
            Assert.Equal(1f - 29f / 80, Scrolls()[0]);
            s.Do("click TabTop");
            // The Top tab holds only the first 100 ranks, which leaves Ann out.
            Assert.Equal(100, Rows("GridTop").Count);
            Assert.DoesNotContain(Rows("GridTop"), r => r.Contains(" Ann "));

            ObscuredPrefs.SetLong("playerXu", 729); // R30..R128 above, R29 (729, registered later) below: rank 100
            StartAgainInProcess();
            Host.Run(1f);
            s.Do("click ButtonLeaderboard");
            s.Do("click TabMyRank");
            rows = Rows("GridMyRank");
            Assert.Equal(100, rows.Count);
            Assert.Equal("100 Ann 729", rows[99]);
            Assert.Contains("Leaderboard/MyRankRange: \"(0-100)\"", s.Show());
        }

        [Fact]
        public void LeaderboardRowsAreCachedInPrefs_AndShownAtTheNextStartBeforeTheServerAnswers()
        {
            using var s = new Session();
            ObscuredPrefs.SetString("playerName", "Ann");
            ObscuredPrefs.SetLong("playerXu", 600);
            AddPlayers(false, ("Bob", 900), ("Cy", 300));
            s.Do("click ButtonLeaderboard");
            // The leaderboard is cached as a row count plus one Top entry per rank, holding rank,
            // chips, name and id.
            Assert.Equal(3, PlayerPrefs.GetInt("leadersTopCount"));
            Assert.Equal("1:900:Bob:id-Bob", PlayerPrefs.GetString("Top1"));

            // Dan is added on the server after the in-process start, but the board opened before
            // any frame runs comes only from the cached rows.
            StartAgainInProcess();
            AddPlayers(false, ("Dan", 5000));
            Commands.Execute("click ButtonLeaderboard"); // no frame yet: no answer
            Assert.Equal(new[] { "1 Bob 900", "2 Ann 600", "3 Cy 300" }, Rows("GridTop"));
            Assert.True(Highlighted(1, "Ann"));
            Assert.Contains("Leaderboard/MyRankRange: \"(0-3)\"", Commands.Show());

            // After a second of frames the server's answer replaces the cached rows, now with Dan
            // first.
            Host.Run(1f); // signed in, saved, synced
            Assert.Equal(new[] { "1 Dan 5000", "2 Bob 900", "3 Ann 600", "4 Cy 300" }, Rows("GridTop"));
            Assert.True(Highlighted(1, "Ann"));
        }
    }
}
