/*
 * Checks that NgonNguFactory takes its texts from the saved "language" pref once ResetNgonNgu is
 * called. An unknown value such as "klingon" gives the same Vietnamese tables as "vietnamese". The
 * chat and name counts are the same in every language.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Lieng.NgonNgu;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>The text tables follow the saved language after ResetNgonNgu.</summary>
    public class LogicNgonNguTests
    {
        [Theory]
        [InlineData("english", "Chip", "Basic", "Noah", "Bi", "Have 100 Billion Chip")]
        [InlineData("vietnamese", "Xu", "Tập Chơi", "Toàn", "Tỷ", "Đạt được 100 tỷ Xu")]
        [InlineData("klingon", "Xu", "Tập Chơi", "Toàn", "Tỷ", "Đạt được 100 tỷ Xu")]
        public void FactoryFollowsTheSavedLanguage(string saved, string currency, string level0,
            string name0, string billion, string achievement20)
        {
            using var world = new TestWorld();
            // As at start-up: the prefs key comes from the device id, then InputLanguage saves.
            DeviceUniqueIdentifier.PrefsInit();
            ObscuredPrefs.SetString("language", saved);
            ObscuredPrefs.Save();

            // Without the reset, Instance could still hold the tables built by an earlier test.
            NgonNguFactory.ResetNgonNgu();
            var texts = NgonNguFactory.Instance;

            Assert.Equal(currency, texts.Currency);
            Assert.Equal(level0, texts.Level(0));
            Assert.Equal(name0, texts.Name(0));
            Assert.Equal(billion, texts.TyShort);
            Assert.Equal(achievement20, texts.AchievementDescription(20));
            // These counts are asserted as equal for all three saved values.
            Assert.Equal(11, NgonNguFactory.GuideChatCount);
            Assert.Equal(2, NgonNguFactory.GuideChatSexCount);
            Assert.Equal(81, NgonNguFactory.NameCount);
        }
    }
}
