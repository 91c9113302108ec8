using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using Lean.Localization;
using UnityEngine;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>
    /// Levels and bets by chips, the level-change message, chip amounts as text, the saved
    /// switches and the device-keyed prefs.
    /// </summary>
    public class RulesProgressTests
    {
        [Theory]
        [InlineData(0L, 0, 2L, 5L, 10L)]
        [InlineData(5_999L, 0, 2L, 5L, 10L)]
        [InlineData(6_000L, 1, 5L, 10L, 20L)]
        [InlineData(23_200L, 2, 10L, 20L, 50L)]
        [InlineData(3_098_599_999L, 9, 2_000L, 5_000L, 10_000L)]
        [InlineData(50_000_000_000L, 9, 2_000L, 5_000L, 10_000L)] // past the last threshold
        public void LevelAndBetsFollowTheChips(long chips, int level, long bet0, long bet1, long bet2)
        {
            Assert.Equal(level, LevelManager.MoneyToLevel(chips));
            var bets = LevelManager.GetMoneyBet(chips);
            Assert.Equal(new[] { bet0, bet1, bet2 }, new[] { (long)bets[0], (long)bets[1], (long)bets[2] });
        }

        [Fact]
        public void LevelChangeNamesTheNewLevel()
        {
            using var world = new TestWorld();
            LeanLocalization.CurrentLanguage = "english";

            Assert.Equal("+Beginner", LevelManager.CheckLevelUp(6_000L, 0));
            Assert.Equal("-Basic", LevelManager.CheckLevelUp(5_999L, 1));
            Assert.Equal(string.Empty, LevelManager.CheckLevelUp(23_199L, 1));
        }

        [Theory]
        [InlineData(999f, "999")]
        [InlineData(12_345_678f, "12,345,678")]
        [InlineData(100_000_000f, "100Mi")]
        [InlineData(250_000_000f, "250Mi")]
        [InlineData(2_000_000_000f, "2Bi")]
        [InlineData(2_500_000_000f, "2Bi")]
        public void MoneyToStringUnits(float money, string expected)
        {
            using var world = new TestWorld();
            LeanLocalization.CurrentLanguage = "english";
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal(expected, Util.MoneyToString(money));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        // Switcher keeps its tables across tests (as across scenes), so this only relies on what
        // every start does: first_run is worked out from the prefs, a saved switch is stored
        // inverted (true = 0).
        [Fact]
        public void SwitcherFirstRunAndInvertedStorage()
        {
            using var world = new TestWorld();
            new GameObject("Switcher").AddComponent<Switcher>();
            Assert.True(Switcher.Get("first_run"));
            ObscuredPrefs.SetLong("playerXu", 600);
            Assert.False(Switcher.Get("first_run"));
            ObscuredPrefs.SetLong("playerXu", 0);

            try
            {
                Switcher.Set("sound", false);
                Assert.Equal(1, PlayerPrefs.GetInt("sound"));
                Assert.False(Switcher.Get("sound"));
                Switcher.Set("sound", true);
                Assert.Equal(0, PlayerPrefs.GetInt("sound"));

                Switcher.Set("first_run", false);
                Assert.Equal(1, PlayerPrefs.GetInt("first_run"));
                Assert.False(Switcher.Get("first_run"));
            }
            finally
            {
                // Leave the shared table as a fresh start has it.
                Switcher.Set("first_run", true);
                Switcher.Set("sound", true);
            }
        }

        // Values are kept under the device-derived key; under the fixed start-up key they are not
        // there, and the next start finds them again.
        [Fact]
        public void PrefsAreKeyedByDevice()
        {
            using var world = new TestWorld();
            DeviceUniqueIdentifier.PrefsInit();
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, DeviceUniqueIdentifier.Id);
            ObscuredPrefs.SetLong("playerXu", 1234);

            ObscuredPrefs.CryptoKey = "YOUR_CRYPTO_KEY";
            Assert.Equal(0, ObscuredPrefs.GetLong("playerXu"));

            DeviceUniqueIdentifier.PrefsInit();
            Assert.Equal(1234, ObscuredPrefs.GetLong("playerXu"));
        }
    }
}
