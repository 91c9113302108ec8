/*
 * Drives the start menu with typed commands on a Session and checks the scene text that Show
 * prints, what the program printed, and the saved prefs and switches. Each test opens its own
 * Session under using, so it is disposed when the test ends. Do runs one command and Show lists
 * the visible objects. RunProgram starts the program again on the same saved state with the given
 * input lines and returns its output, which is how a choice is checked to survive a restart.
 * Expected texts come from T, so they follow whichever language is current when the assertion
 * runs.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Lean.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>
    /// The menu jobs (start, first-run profile, language, settings, create a table, quit) as a
    /// user runs them: typed commands on the MenuStart scene, what `show` and the console print,
    /// and restarts of the real program.
    /// </summary>
    public class MenuJobsTests
    {
        /// <summary>A phrase of the current language as `show` prints it.</summary>
        private static string T(string key) =>
            LeanLocalization.GetTranslationText(key).Replace("\r", "").Replace("\n", " / ");

        [Fact]
        public void J1_FreshStartShowsTheMenuAndARestartPlaysTheHoursMusic()
        {
            using var s = new Session();
            var shown = s.Show();
            Assert.Contains("MenuStart/PlayerAvatar: image 00_nam", shown);
            Assert.Contains("MenuStart/PlayerName: \"\"", shown);
            Assert.Contains("MenuStart/PlayerLevel: \"Tập Chơi\"", shown); // no saved language: Vietnamese
            Assert.Contains("MenuStart/PlayerChips: \"0\"", shown);
            Assert.Contains("MenuStart/Version: \"version 1.0.0\"", shown);
            Assert.Contains("FirstRun/PolicyBoard/ButtonAgree", shown);
            Assert.NotEqual("", PlayerPrefs.GetString("myId")); // registered on the server
            // The name matches no active object, so the answer is the not-found message rather
            // than an exception.
            Assert.Equal("no active object named MenuStrat", s.Do("show MenuStrat"));

            // The track follows the local hour: before 12 is morning, 12 to 16 is afternoon, and
            // 17 or later is night. For example, hour 16 gives afternoon and hour 17 gives night.
            var hour = DateTime.Now.Hour;
            var track = hour < 12 ? "morning" : hour < 17 ? "afternoon" : "night";
            // The restart's output must begin with the music line, ahead of anything printed by
            // the show command given as input.
            var restart = s.RunProgram("show MenuStart\n");
            Assert.StartsWith("sound: " + track, restart);
            Assert.Contains("MenuStart/PlayerLevel: \"Tập Chơi\"", restart);
            Assert.Contains("MenuStart/Version: \"version 1.0.0\"", restart);
        }

        [Fact]
        public void J2_FirstRunProfileNeedsANameAndAnAvatarThenGives600Chips()
        {
            using var s = new Session();
            // Agreeing replaces the policy board with the profile popup, whose Start label is in
            // the current language.
            s.Do("click ButtonAgree");
            Assert.Contains("ProfilePopup/ButtonStart/Label: \"" + T("START") + "\"", s.Show());
            Assert.DoesNotContain("PolicyBoard", s.Show());

            // With an empty name, Start only shows the NAME_EMPTY fading text. With a name but no
            // avatar it shows SELECT_AVATAR and the popup stays open.
            s.Do("click ButtonStart");
            Assert.Contains("FadeText(Clone): \"" + T("NAME_EMPTY") + "\"", s.Show());
            s.Do("type InputName Lan");
            s.Do("click ButtonStart");
            Assert.Contains("FadeText(Clone): \"" + T("SELECT_AVATAR") + "\"", s.Show());
            Assert.Contains("ProfilePopup/InputName", s.Show());

            s.Do("click AvatarChoice 3");
            s.Do("click AvatarChoice 5"); // a change of mind: the last one counts
            s.Do("click ButtonStart");
            var shown = s.Show();
            // The gift notice appears while the menu still reads 0 chips.
            Assert.Contains("BoardNoti/Message: \"" + T("FIRST_TIME") + " 600 Chip\"", shown);
            Assert.DoesNotContain("ProfilePopup", shown);
            Assert.Contains("MenuStart/PlayerChips: \"0\"", shown);

            // The 600 chips, the name and the avatar reach the menu only after ButtonOk closes the
            // notice. Choice 5 is the one shown as image 04_nu.
            s.Do("click ButtonOk");
            shown = s.Show();
            Assert.Contains("MenuStart/PlayerName: \"Lan\"", shown);
            Assert.Contains("MenuStart/PlayerAvatar: image 04_nu", shown);
            Assert.Contains("MenuStart/PlayerChips: \"600\"", shown);
            Assert.False(Switcher.Get("first_run"));
        }

        [Fact]
        public void J4_LanguageButtonsSwitchTheTextsAndTheChoiceIsKept()
        {
            using var s = new Session();
            s.Do("click ButtonAgree");
            s.Do("click ButtonStart");
            // The NAME_EMPTY fading text serves as a probe of the current language. The literal
            // Vietnamese and English texts check each side.
            Assert.Contains("\"Tên không được để trống\"", s.Show());
            OnlyTitle(s.Show(), "TitleVietnamese");
            // A misspelled button name finds no object, so nothing is switched.
            Assert.StartsWith("no active object", s.Do("click Englsh"));

            s.Do("click English");
            s.Do("click ButtonStart");
            Assert.Contains("\"You must fill in nickname\"", s.Show());
            OnlyTitle(s.Show(), "TitleEnglish");
            // The restart still has no profile, so its input agrees to the policy again to reach
            // the profile popup and check its Start label in the kept language.
            var restart = s.RunProgram("click ButtonAgree\nshow\n");
            Assert.Contains("MenuStart/PlayerLevel: \"Basic\"", restart);
            Assert.Contains("ProfilePopup/ButtonStart/Label: \"Start\"", restart);
            OnlyTitle(restart, "TitleEnglish");

            // Switching back to Vietnamese is kept as well, so the next restart shows the
            // Vietnamese level name and Start label.
            s.Do("click VietNam");
            s.Do("click ButtonStart");
            Assert.Contains("\"Tên không được để trống\"", s.Show());
            OnlyTitle(s.Show(), "TitleVietnamese");
            restart = s.RunProgram("click ButtonAgree\nshow\n");
            Assert.Contains("MenuStart/PlayerLevel: \"Tập Chơi\"", restart);
            Assert.Contains("ProfilePopup/ButtonStart/Label: \"Bắt đầu\"", restart);
        }

        // The menu shows exactly one title, the current language's.
        private static void OnlyTitle(string shown, string title)
        {
            // Collects every MenuStart title name in order of appearance. The assertion fails on
            // none, on two, or on a different title.
            Assert.Equal(new[] { title }, Regex.Matches(shown, @"MenuStart/(Title\w+):").Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void J5_SoundAndVoiceSwitchesAreKeptAndSoundOffIsSilent()
        {
            using var s = new Session();
            try
            {
                s.NewPlayer("An", 2); // switches are restored only once the first run is over
                Switcher.Set("sound", true); // the static table may hold another test's choice
                Switcher.Set("giong_noi", true);
                // Opening settings shows both toggles on, because the two switches were set just
                // above.
                s.Do("click ButtonSettings");
                Assert.Contains("SoundToggle: switch on", s.Do("show Settings"));
                // A value other than on or off is answered with the usage text.
                Assert.StartsWith("usage", s.Do("toggle SoundToggle of"));
                s.Do("toggle SoundToggle off");
                s.Do("toggle VoiceToggle off");
                // The policy and report buttons only print open-url lines; the report one uses the
                // REPORT_LINK phrase of the current language.
                s.Do("click ButtonPolicy");
                s.Do("click ButtonReport");
                Assert.Contains("open url: http://gamestudio.example/privacy-policy", s.Printed);
                Assert.Contains("open url: " + LeanLocalization.GetTranslationText("REPORT_LINK"), s.Printed);

                // The restart reads the kept toggles, then opens the dealer and swipes the deck to
                // deal one card. This checks silence for both the start-up music and a game sound.
                var restart = s.RunProgram("click ButtonSettings\nshow Settings\nclick ButtonDealer\nswipe Deck -100 -100\nshow CardsLeft\n");
                Assert.Contains("SoundToggle: switch off", restart);
                Assert.Contains("VoiceToggle: switch off", restart);
                Assert.Contains("CardsLeft: \"11\"", restart); // a card was dealt
                Assert.DoesNotContain("sound:", restart); // neither the music nor the dealt card

                // With sound on again in this process, the next deal prints the Div sound.
                s.Do("toggle SoundToggle on");
                s.Do("click ButtonDealer");
                s.Do("swipe Deck -100 -100");
                Assert.Contains("sound: Div", s.Printed);
                // Only sound was turned back on, so the restart keeps voice off and plays its
                // music again.
                restart = s.RunProgram("click ButtonSettings\nshow Settings\n");
                Assert.Contains("SoundToggle: switch on", restart);
                Assert.Contains("VoiceToggle: switch off", restart);
                Assert.StartsWith("sound: ", restart);
            }
            finally
            {
                // The switch table is static and shared with other tests, so both switches are put
                // back on whatever the outcome.
                Switcher.Set("sound", true);
                Switcher.Set("giong_noi", true);
            }
        }

        // The sound player's object gone (a scene change, a duplicate removed): the next use
        // makes another.
        [Fact]
        public void J5_ADestroyedSoundPlayerIsMadeAgain()
        {
            using var s = new Session();
            var audio = Singleton<Manager.Audio>.Instance;
            // Unity destroys the object at the end of the frame, so one Host step runs before
            // Instance is asked again.
            UnityEngine.Object.Destroy(audio.gameObject);
            Host.Step();
            var again = Singleton<Manager.Audio>.Instance;
            // This is a comparison with != null rather than Assert.NotNull, because Unity's ==
            // treats a destroyed object as null.
            Assert.True(again != null);
            Assert.NotSame(audio, again);
        }

        [Fact]
        public void J6_CreateTableShowsBetAndCount_PlayNeedsTheChips()
        {
            using var s = new Session();
            s.Do("click ButtonCreateTable");
            Assert.Contains("PopupTaoBan/BetText: \"5\"", s.Show()); // level 0 bets 2 / 5 / 10
            s.Do("click ButtonPlay");                                // 0 chips
            Assert.Contains("BoardNoti/Message: \"" + T("DONT_ENOUGH_CHIP") + "\"", s.Show());
            // Closing the not-enough notice opens the add-chips popup, which is closed before the
            // player is made.
            s.Do("click ButtonOk");
            Assert.Contains("PopupThemXu/ButtonWatchVideo", s.Show());
            s.Do("click CloseThemXu");

            // With a player made, the bets stay at level 0's 2, 5 and 10, and slider position 0
            // picks 2.
            s.NewPlayer("Lan", 1);
            s.Do("slide BetSlider 0");
            Assert.Contains("PopupTaoBan/BetText: \"2\"", s.Show());
            s.Do("choose PlayerCount 6");
            Assert.Contains("PopupTaoBan/PlayerCount: dropdown 6 \"2\"", s.Show());
            s.Do("slide BetSlider 7"); // past the end: the last bet
            s.Do("choose PlayerCount 4");
            var shown = s.Do("show PopupTaoBan");
            Assert.Contains("BetText: \"10\"", shown);
            Assert.Contains("PlayerCount: dropdown 4 \"4\"", shown);

            // Two seconds of waiting let the Play scene load. The player takes seat 1 of the
            // four-seat layout, and the chosen bet of 10 is saved as moneyBet.
            s.Do("click ButtonPlay");
            s.Do("wait 2");
            Assert.Equal("Play", SceneManager.GetActiveScene().name);
            shown = s.Show();
            Assert.Contains("Seats4/Player1/TenText: \"Lan\"", shown);
            Assert.Contains("Seats4/Player4/TenText", shown);
            Assert.Equal(10L, ObscuredPrefs.GetLong("moneyBet"));
        }

        [Fact]
        public void J14_ExitAsksThenEndsTheProgram()
        {
            using var s = new Session();
            ObscuredPrefs.SetInt("SoVanDaChoi", 29); // one game short of the rate-us prompt
            // With rate_us on but 29 games played, Exit goes straight to the exit question.
            Switcher.Set("rate_us", true);
            s.Do("click ButtonExit");
            Assert.Contains("BoardNoti2/Message: \"" + T("EXIT") + "\"", s.Show());
            // No closes the question without asking to quit.
            s.Do("click ButtonNo");
            Assert.DoesNotContain("BoardNoti2", s.Show());
            Assert.False(Host.QuitRequested);

            // Yes in the restart ends the program, so the following show command is never echoed.
            var output = s.RunProgram("click ButtonExit\nclick ButtonYes\nshow\n");
            Assert.Contains("(the game quit)", output);
            Assert.DoesNotContain("> show", output);
        }

        [Theory]
        [InlineData("ButtonYes")]   // Ok
        [InlineData("ButtonNo")]
        [InlineData("ButtonLater")]
        public void J14_AfterThirtyGamesRateUsComesBeforeExit(string answer)
        {
            using var s = new Session();
            // With 30 games played and rate_us on, Exit first shows the rate-us board, whose Yes
            // reads Ok.
            ObscuredPrefs.SetInt("SoVanDaChoi", 30);
            Switcher.Set("rate_us", true);
            s.Do("click ButtonExit");
            var shown = s.Do("show NotiBoard");
            Assert.Contains("BoardNoti3/Message: \"" + T("RATE_US") + "\"", shown);
            Assert.Contains("BoardNoti3/ButtonYes/Label: \"Ok\"", shown);

            // No leads to a report question whose Yes opens the report link, and Exit has to be
            // clicked again. Yes opens the store page for this app id.
            s.Do("click " + answer);
            if (answer == "ButtonNo")
            {
                Assert.Contains("BoardNoti2/Message: \"" + T("REPORT_US") + "\"", s.Show());
                s.Do("click ButtonYes");
                Assert.Contains("open url: " + LeanLocalization.GetTranslationText("REPORT_LINK"), s.Printed);
                s.Do("click ButtonExit");
            }
            if (answer == "ButtonYes")
                Assert.Contains("open url: market://details?id=" + Application.identifier, s.Printed);
            // Only Later leaves rate_us on; Yes and No both turn the prompt off.
            Assert.Equal(answer == "ButtonLater", Switcher.Get("rate_us"));

            // Every answer ends at the exit question with the rate-us board gone, and its Yes asks
            // the host to quit.
            Assert.Contains("BoardNoti2/Message: \"" + T("EXIT") + "\"", s.Show());
            Assert.DoesNotContain("BoardNoti3", s.Show());
            s.Do("click ButtonYes");
            Assert.True(Host.QuitRequested);
        }
    }
}
