/*
 * Drives the game through a Session (clicks, waits, swipes) and checks the ad flows by three
 * signs: the "ad: ..." lines printed, the chips saved under "playerXu", and the texts of active
 * objects. Hooks sets static flags on the ad networks: AdColony fill, Unity Ads readiness and the
 * next video result. Those flags are shared by every test, so each test that changes them puts
 * back fill, ready and Finished in a finally block. Profile makes a new player with 600 chips.
 * ToTable, PlayRound and NextRound then play table rounds until the end-of-round offer or the
 * replay button shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using Lean.Localization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>
    /// A video for chips from the add-chips popup, and the end-of-round video offer and the
    /// interstitial, played through the host's scenes.
    /// </summary>
    public class AdJobsTests
    {
        // ---- A video for chips ----

        [Fact]
        public void J11_RewardedVideoAddsTheLevelsChipsAndChecksTheLevel()
        {
            // AdColony has fill, so the chips video goes through the AdColony adapter with its
            // reward zone.
            Hooks(fill: true, ready: true, next: ShowResult.Finished);
            using var s = new Session();
            Profile(s);
            // Just under the level-1 threshold (6000): the video pays level 0's amount and lifts
            // the player a level.
            ObscuredPrefs.SetLong("playerXu", 5950);
            PlayerPrefs.SetInt("level", 0);
            // The video pays 100 here, so 5950 + 100 = 6050, which passes the 6000 threshold and
            // makes a level-up due.
            long salary = new Config.Parameters().VideoSalary;
            Assert.Equal(100, salary);

            // This opens the add-chips popup, then picks its video button.
            s.Do("click ButtonAddChips");
            s.Do("click ButtonWatchVideo");
            Assert.Contains("ad: adcolony video YOUR_ADCOLONY_REWARD_ZONE_ID", s.Printed);
            s.Do("wait 3");

            // The reward message formats the salary with "N0" in Const.CultureXu, while the menu
            // label below uses the current culture's "N0".
            Assert.Contains(T("WATCHED") + " " + salary.ToString("N0", Const.CultureXu) + " Chip", Texts());
            Assert.Equal(6050, (long)ObscuredPrefs.GetLong("playerXu"));
            Assert.Contains("MenuStart/PlayerChips: \"" + 6050L.ToString("N0") + "\"", s.Show());

            // The level check comes only after the reward message is closed; the saved level goes
            // from 0 to 1.
            s.Do("click ButtonOk");
            Assert.Contains(Texts(), t => t.StartsWith(T("LEVEL_UP")));
            Assert.True(Active("Levelup"));
            Assert.Equal(1, PlayerPrefs.GetInt("level"));
        }

        [Fact]
        public void J11_SkippedVideoAddsNothing()
        {
            // The flags are static, so the finally block restores the defaults even when an
            // assertion fails.
            try
            {
                // No AdColony fill, so the Unity Ads adapter plays; its video is skipped.
                Hooks(fill: false, ready: true, next: ShowResult.Skipped);
                using var s = new Session();
                Profile(s);
                s.Do("click ButtonAddChips");
                s.Do("click ButtonWatchVideo");
                // With AdColony empty, the Unity Ads adapter is picked, with the "rewardedVideo"
                // placement.
                Assert.Contains("ad: unity video rewardedVideo", s.Printed);
                s.Do("wait 3");

                var texts = Texts();
                Assert.Contains(T("VIDEO_SKIPPED"), texts);
                Assert.Contains(T("IMPORTANT_NOTICE"), texts);
                Assert.DoesNotContain(texts, t => t.StartsWith(T("WATCHED")));
                // The chips stay at Profile's starting 600.
                Assert.Equal(600, (long)ObscuredPrefs.GetLong("playerXu"));
            }
            finally
            {
                Hooks(fill: true, ready: true, next: ShowResult.Finished);
            }
        }

        [Fact]
        public void J11_NoAdReadyAndNoConnection_MustHaveConnect()
        {
            try
            {
                // Neither network is ready, so the popup checks the connection first, and that
                // check cannot reach a server.
                Hooks(fill: false, ready: false, next: ShowResult.Finished);
                using var s = new Session(); // STANDIN_WWW_HOST = 127.0.0.1:9: unreachable
                Profile(s);
                s.Do("click ButtonAddChips");
                s.Do("click ButtonWatchVideo");

                // The loading board stays up, the no-connection message shows, no ad is asked for
                // and no chips are paid.
                Assert.NotNull(Commands.Find("BoardLoading"));
                Assert.Contains(T("MUST_HAVE_CONNECT"), Texts());
                Assert.DoesNotContain("ad: ", s.Printed);
                Assert.Equal(600, (long)ObscuredPrefs.GetLong("playerXu"));
            }
            finally
            {
                Hooks(fill: true, ready: true, next: ShowResult.Finished);
            }
        }

        [Fact]
        public void J11_NoAdReadyButConnected_RetriesThenVideoRetry()
        {
            // A one-line HTTP server on this machine answers the connection check with 200.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free loopback port, which is read back from
            // LocalEndpoint when the request host is set.
            listener.Start();
            // Counts accepted connections; Interlocked because the server loop runs on a pool
            // thread.
            int hits = 0;
            Task.Run(async () =>
            {
                try
                {
                    while (true)
                    {
                        using var client = await listener.AcceptTcpClientAsync();
                        Interlocked.Increment(ref hits);
                        var stream = client.GetStream();
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        // Reads header lines up to the blank line that ends the request, or until
                        // the stream ends; the request content is ignored.
                        while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                        {
                        }
                        // A fixed 200 answer. The client is disposed at the end of each loop pass,
                        // so each request makes its own connection and one hit.
                        await stream.WriteAsync(Encoding.ASCII.GetBytes(
                            "HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
                    }
                }
                catch (Exception)
                {
                    // Stop() ends the loop.
                }
            });
            try
            {
                Hooks(fill: false, ready: false, next: ShowResult.Finished);
                using var s = new Session();
                // WWW reads this variable each time a request is made, so setting it before the
                // clicks sends the check to the local server.
                Environment.SetEnvironmentVariable("STANDIN_WWW_HOST",
                    "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                Profile(s);
                s.Do("click ButtonAddChips");
                s.Do("click ButtonWatchVideo");

                // Exactly one connection check has reached the server, and while no ad is ready
                // neither message has shown yet.
                Assert.Equal(1, hits);
                Assert.NotNull(Commands.Find("BoardLoading"));
                Assert.DoesNotContain(T("MUST_HAVE_CONNECT"), Texts());
                Assert.DoesNotContain(T("VIDEO_RETRY"), Texts());

                // About 30 retries of half a second.
                s.Do("wait 16");
                // After the retries run out, the retry and failure texts show, still with no ad
                // and no chips paid.
                var texts = Texts();
                Assert.Contains(T("VIDEO_RETRY"), texts);
                Assert.Contains(T("FAILED"), texts);
                Assert.DoesNotContain("ad: ", s.Printed);
                Assert.Equal(600, (long)ObscuredPrefs.GetLong("playerXu"));
            }
            finally
            {
                // Puts back the unreachable host for later tests. Stop makes the pending
                // AcceptTcpClientAsync throw, and the catch ends the server loop.
                Environment.SetEnvironmentVariable("STANDIN_WWW_HOST", "127.0.0.1:9");
                Hooks(fill: true, ready: true, next: ShowResult.Finished);
                listener.Stop();
            }
        }

        // A network name the wrapper does not know: the AdColony adapter stands behind it, and its
        // reward and close reach the wrapper's subscribers.
        [Fact]
        public void J11_UnknownNetworkNameFallsBackToAdColonyAndForwardsItsEvents()
        {
            Hooks(fill: true, ready: true, next: ShowResult.Finished);
            using var s = new Session();
            // The wrapper is given the unknown name "Other".
            var network = new MyAd.MyAdNetwork("Other");
            var events = new System.Collections.Generic.List<string>();
            network.OnAdRewarded += (a, b) => events.Add("rewarded");
            network.OnAdClosed += (a, b) => events.Add("closed");
            // Loading needs frames, so a second is run before IsLoaded is checked.
            network.CreateAd();
            s.Do("wait 1");
            Assert.True(network.IsLoaded());

            network.PlayAd();
            // This runs one second past the AdColony video length so the video ends. The events
            // must arrive in this order: reward first, then close.
            s.Do("wait " + (AdColony.Ads.VideoSeconds + 1));
            Assert.Equal(new[] { "rewarded", "closed" }, events);
        }

        // ---- The end-of-round offer ----

        [Fact]
        public void J10_WatchedOfferDoublesTheWinInSavedChips()
        {
            Hooks(fill: true, ready: true, next: ShowResult.Finished);
            using var s = new Session();
            ToTable(s);
            // The loop stops at the first round whose end shows the video offer, up to 25 rounds.
            for (var round = 0; round < 25 && !PlayRound(s); round++)
                NextRound(s);
            Assert.True(Active("VideoOffer"), "no offer in 25 rounds");
            // Only a win offers the video: the loss offer never comes (see the report).
            Assert.Contains("\"" + T("DOUBLE_REWARD") + "\"", Commands.Show("VideoOffer"));
            long before = ObscuredPrefs.GetLong("playerXu");
            // Interstitial lines are counted before watching so the test can check that the
            // offer's video replaces the interstitial.
            var ads = Count(s.Printed, "ad: interstitial");

            s.Do("click VideoOffer");
            Assert.Contains("ad: adcolony video", s.Printed);
            // Runs frames until the replay button shows, with 30 as RunUntil's limit.
            Assert.True(Host.RunUntil(() => Active("ButtonReplay"), 30));

            // Reads the player's "+<win>x2" label and keeps only its digits, so any group
            // separator drops out. For example, "+1,200x2" gives 1200, and the saved chips must
            // then rise by 2400.
            var shown = Regex.Match(Commands.Show(), "Player1/.*MoneyIncrease\\(Clone\\): \"\\+([\\d.,]+)x2\"");
            Assert.True(shown.Success, Commands.Show());
            long win = long.Parse(Regex.Replace(shown.Groups[1].Value, "\\D", ""));
            Assert.True(win > 0);
            Assert.Equal(before + 2 * win, (long)ObscuredPrefs.GetLong("playerXu"));
            Assert.Equal(ads, Count(s.Printed, "ad: interstitial"));
        }

        [Fact]
        public void J10_RoundWithoutOfferShowsTheInterstitial()
        {
            Hooks(fill: true, ready: true, next: ShowResult.Finished);
            using var s = new Session();
            ToTable(s);
            for (var round = 0; round < 25; round++)
            {
                // The count is taken before each round, so only that round's interstitials are
                // compared.
                var ads = Count(s.Printed, "ad: interstitial");
                if (!PlayRound(s))
                {
                    // A round with no offer adds exactly one interstitial, with the AdMob unit id.
                    Assert.Equal(ads + 1, Count(s.Printed, "ad: interstitial YOUR_ADMOB_INTERSTITIAL_ID"));
                    return;
                }
                // An offer left alone fills, goes away, and the round ends without the interstitial.
                Assert.True(Host.RunUntil(() => !Active("VideoOffer"), 15));
                Assert.True(Host.RunUntil(() => Active("ButtonReplay"), 30));
                Assert.Equal(ads, Count(s.Printed, "ad: interstitial"));
                NextRound(s);
            }
            // Reached only when all 25 rounds offered the video.
            Assert.Fail("every round offered the video");
        }

        // ---- helpers ----

        private static string T(string key)
        {
            // Expected texts come from the same localization lookup, so they match whatever
            // language is active.
            return LeanLocalization.GetTranslationText(key);
        }

        private static void Hooks(bool fill, bool ready, ShowResult next)
        {
            AdColony.Ads.Fill = fill;
            Advertisement.Ready = ready;
            Advertisement.NextResult = next;
            // The interstitial always has fill, whatever the arguments.
            GoogleMobileAds.Api.InterstitialAd.Fill = true;
        }

        /// <summary>First run: policy, name, avatar, Start, FIRST_TIME ok -> 600 chips.</summary>
        private static void Profile(Session s)
        {
            // Runs the whole first-run flow through the Session.
            s.NewPlayer();
            Assert.Equal(600, (long)ObscuredPrefs.GetLong("playerXu"));
        }

        /// <summary>A two-player table at the popup's first-shown bet.</summary>
        private static void ToTable(Session s)
        {
            Profile(s);
            // Profile comes first, so the table is joined with the starting 600 chips.
            s.ToTable(6, 1);
        }

        /// <summary>Calls every bet until the round ends: true when the video offer shows, false
        /// when the replay button comes without one.</summary>
        private static bool PlayRound(Session s)
        {
            for (var turn = 0; turn < 100; turn++)
            {
                // Waits for the offer, the player's Call button or the replay button. The offer is
                // checked first, so a round that shows it counts as offered.
                Assert.True(Host.RunUntil(() => Active("VideoOffer") || Active("Call") || Active("ButtonReplay"), 120));
                if (Active("VideoOffer"))
                    return true;
                if (Active("ButtonReplay"))
                    return false;
                s.Do("click Call");
            }
            // A round still going after 100 calls fails the test instead of looping forever.
            throw new InvalidOperationException("the round did not end");
        }

        private static void NextRound(Session s)
        {
            s.Do("click ButtonReplay");
            // This waits until the replay button is gone, so the next PlayRound does not see the
            // old button and return at once.
            Assert.True(Host.RunUntil(() => !Active("ButtonReplay"), 10));
        }

        private static bool Active(string name)
        {
            // "Active" here means Commands.Find finds an object by that name.
            return Commands.Find(name) != null;
        }

        /// <summary>Every active Text's text (messages and button labels).</summary>
        private static string[] Texts()
        {
            // Objects without a Text component are skipped.
            return Commands.ActiveObjects().Select(go => go.GetComponent<Text>())
                .Where(t => t != null).Select(t => t.text).ToArray();
        }

        private static int Count(string text, string part)
        {
            // Regex.Escape makes the part match literally, dots and parentheses included; the
            // result counts non-overlapping occurrences.
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }
    }
}
