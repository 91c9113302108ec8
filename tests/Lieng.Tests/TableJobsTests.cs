using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>
    /// The table jobs (a round, the next round, leaving, the calls no screen uses) on the table
    /// the host builds, reached the user's way: first-run profile, create table, Play.
    /// </summary>
    public class TableJobsTests
    {
        /// <summary>Menu -> profile (Ann, 600 chips) -> the table, the user's way.</summary>
        private static void ToTable(Session s, int playerIndex, int bet)
        {
            s.NewPlayer();
            s.ToTable(playerIndex, bet);
        }

        private static List<ThongTinNguoiChoi> Seats() => (List<ThongTinNguoiChoi>)typeof(RealPlay)
            .GetField("_playerInfos", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        private static EnviromentReal Env() => (EnviromentReal)typeof(RealPlay)
            .GetField("_enviroment", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(Object.FindObjectOfType<RealPlay>());

        private static string Text(string name, int n = 1) => Commands.Find(name, n).GetComponent<Text>().text;
        private static string Tr(string key) => LeanLocalization.GetTranslationText(key);
        private static long Chips() => ObscuredPrefs.GetLong("playerXu");

        /// <summary>Every reaction roll of RealPlay passes, so the AI reactions are certain.</summary>
        private sealed class AlwaysLow : System.Random
        {
            public override int Next(int minValue, int maxValue) => minValue;
        }

        [Fact]
        public void J7_CallToTheShowdownRanksHandsAndSplitsThePot()
        {
            using var s = new Session();
            RealPlay.rd = new AlwaysLow();
            try
            {
                ToTable(s, 6, 0); // 2 players, bet 2
                var bet = ObscuredPrefs.GetLong("moneyBet");
                var total = Seats().Sum(p => p.SoXu) + 2 * bet; // the antes are in the pot
                Assert.Equal(Chips().ToString("N0"), Text("ChipText"));

                string RaiseLabel() => Commands.Find("Raise").GetComponentInChildren<Text>().text;
                Assert.Equal("Canvas/TurnPanel/BetSlider = 2", s.Do("slide BetSlider 2"));
                Assert.Equal("4", Text("BetAmount"));
                Assert.Equal(Tr("RAISE").ToUpper(), RaiseLabel());
                s.Do("slide BetSlider 0");
                Assert.Equal(Tr("CALL").ToUpper(), RaiseLabel()); // at 0 Raise would call
                // Taken at once, carried out after the pause that follows the deal.
                Assert.Equal("clicked Canvas/TurnPanel/Call", s.Do("click Call"));
                Assert.True(Host.RunUntil(() => Commands.Find("Chat") != null, 3f));
                Assert.Equal(Tr("CALL").ToUpper(), Text("Chat"));
                Assert.Equal(600 - bet, Chips()); // calling the equal ante costs nothing
                Assert.Equal(3, Commands.Show("Player1").Split("LaBai(Clone): image").Length - 1); // still in

                string win = Tr("WIN").ToUpper(), lose = Tr("LOSE").ToUpper();
                bool Ended() => Commands.Show("Player1").Contains("\"" + win + "\"") || Commands.Show("Player1").Contains("\"" + lose + "\"");
                while (!Ended())
                {
                    Assert.True(Host.RunUntil(() => Ended() || Commands.Find("TurnPanel") != null, 30f));
                    if (Ended())
                        break;
                    Assert.StartsWith("clicked", s.Do("click Call"));
                    Assert.True(Host.RunUntil(() => Commands.Find("TurnPanel") == null, 5f));
                }
                Host.Run(0.2f);
                Assert.Contains("Emotion: image", Commands.Show("Player2")); // the AI reacts to the result

                // Both hands shown and ranked, unless the AI folded.
                var shown = Commands.Find("Cards").transform.childCount;
                var annWins = true;
                if (shown == 6)
                {
                    var env = Env();
                    var h = new[] { 0, 1 }.Select(p => env.GetDsBaiHienTai(p)).ToArray();
                    annWins = GameRules.SoSanh(new HitCard(0, new Vector3(h[0][0], h[0][1], h[0][2])),
                        new HitCard(1, new Vector3(h[1][0], h[1][1], h[1][2]))) != 2;
                }
                else
                    Assert.Equal(0, shown);
                Assert.Contains("\"" + (annWins ? win : lose) + "\"", Commands.Show("Player1"));

                Assert.True(Host.RunUntil(() => Commands.Find("ButtonReplay") != null, 30f));
                Assert.Equal(Chips().ToString("N0"), Text("ChipText"));
                Assert.Equal(Chips(), Seats()[0].SoXu);
                Assert.Equal(total, Seats().Sum(p => p.SoXu)); // a two-seat pot splits without remainder
                Assert.Equal(annWins, Chips() >= 600);
            }
            finally
            {
                RealPlay.rd = new System.Random();
            }
        }

        [Fact]
        public void J7_FoldDrawsATauntAndPauseHoldsTheTurns()
        {
            using var s = new Session();
            Switcher.Set("sound", true);
            Switcher.Set("giong_noi", true);
            Singleton<Manager.Audio>.Instance.ResetSound();
            RealPlay.rd = new AlwaysLow();
            try
            {
                Assert.Equal("no active object named Raise", s.Do("click Raise")); // not at a table yet
                ToTable(s, 3, 1); // 5 players, bet 5
                Commands.Execute("click Fold");
                Commands.Execute("click Pause");
                Assert.True(Host.RunUntil(() => Commands.Find("Chat") != null, 3f));
                Host.Run(0.2f);
                Assert.Contains("sound: fold_enemy", s.Printed);
                Assert.Contains("Emotion: image", s.Show());

                s.Do("wait 20");
                Assert.Null(Commands.Find("Chat", 2)); // only Ann's FOLD: no AI has acted
                Assert.Equal(Tr("FOLD").ToUpper(), Text("Chat"));

                s.Do("click Pause");
                Assert.True(Host.RunUntil(() => Commands.Find("ButtonReplay") != null, 60f));
                Assert.Contains("\"" + Tr("LOSE").ToUpper() + "\"", Commands.Show("Player1"));
                Assert.Equal(595, Chips());
                Assert.Equal("595", Text("ChipText"));
                GameObject backCard = ((GameObject[])typeof(GameObjectManager).GetField("_backCards", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(Object.FindObjectOfType<GameObjectManager>()))[0];
                Assert.True(backCard != null); // Ann's seat keeps its back card after the fold
            }
            finally
            {
                RealPlay.rd = new System.Random();
            }
        }

        [Fact]
        public void J8_ReplayKeepsOpponentsReplacesTheBrokeOneAndNeedsChips()
        {
            using var s = new Session();
            ToTable(s, 5, 0); // 3 players, bet 2
            Assert.Equal("no active object named ButtonReplay", s.Do("click ButtonReplay")); // mid-round
            s.Do("click Fold");
            Assert.True(Host.RunUntil(() => Commands.Find("ButtonReplay") != null, 60f));
            var seats = Seats();
            string broke = seats[1].Ten, kept = seats[2].Ten;
            var table = Object.FindObjectOfType<GameObjectManager>();

            // Not enough chips for the bet: notice, then the add-chips popup, same table.
            ObscuredPrefs.SetLong("playerXu", 1);
            s.Do("click ButtonReplay");
            Assert.Equal(Tr("DONT_ENOUGH_CHIP"), Text("Message"));
            s.Do("click ButtonOk");
            Assert.NotNull(Commands.Find("PopupThemXu"));
            Assert.Same(table, Object.FindObjectOfType<GameObjectManager>());

            // Enough chips again, and seat 2 broke: it is replaced, seat 3 stays.
            ObscuredPrefs.SetLong("playerXu", 600);
            seats[1].ThemXu(-seats[1].SoXu);
            s.Do("click CloseThemXu");
            s.Do("click ButtonReplay");
            Assert.True(Host.RunUntil(() => Object.FindObjectOfType<GameObjectManager>() != table, 5f));
            Assert.Same(seats, Seats());
            Assert.NotEqual(broke, seats[1].Ten);
            Assert.Equal(broke + " " + Tr("BANKRUPT") + ", " + seats[1].Ten + " " + Tr("REPLACED"), Text("Message"));
            Assert.True(seats[1].SoXu >= ObscuredPrefs.GetLong("moneyBet"));
            Assert.Equal(kept, seats[2].Ten);
            Assert.Equal(seats[1].Ten, Text("TenText", 2));
            Assert.Equal(kept, Text("TenText", 3));
            Assert.Equal(598, Chips()); // 600 less the new ante
        }

        [Fact]
        public void J9_HomeAsksThenGoesBackToTheMenu()
        {
            using var s = new Session();
            ToTable(s, 0, 2); // 8 players, bet 10
            s.Do("click Home");
            Assert.Equal(Tr("HOME_NOTI"), Text("Message"));
            s.Do("click ButtonNo"); // changed mind: still at the table
            Assert.NotNull(Object.FindObjectOfType<GameObjectManager>());
            Assert.NotNull(Commands.Find("TurnPanel"));

            s.Do("click Home");
            s.Do("click ButtonYes");
            Assert.True(Host.RunUntil(() => Commands.Find("MenuStart") != null, 5f));
            Assert.Null(Object.FindObjectOfType<GameObjectManager>());
            Assert.Equal(590, Chips());
            Assert.Equal("590", Text("PlayerChips"));
        }

        [Fact]
        public void J21_TableCallsNoScreenUses()
        {
            using var s = new Session();
            ToTable(s, 6, 0);
            var env = Env();
            var objects = Object.FindObjectOfType<GameObjectManager>();
            GameObject Card(int id) => Object.FindObjectsOfType<Image>()
                .First(i => i.name == "LaBai(Clone)" && i.sprite.name == id.ToString("00")).gameObject;

            var hand = env.GetDsBaiHienTai(0);
            Assert.Equal(3, env.GetSoBaiHienTai(0));
            Assert.Equal(hand.OrderBy(c => c), hand);
            hand.Clear(); // a copy
            hand = env.GetDsBaiHienTai(0);
            Assert.Equal(3, hand.Count);
            Assert.True(env.KiemTraLaBaiNhoNhat(hand[0]));
            Assert.False(env.KiemTraLaBaiNhoNhat(hand[1]));
            Assert.All(hand, c => Assert.Equal("Player1", Card(c).transform.parent.name));

            env.BatTatAuto(false);
            Assert.False((ObscuredBool)typeof(EnviromentReal).GetField("_autoFlip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(env));

            // The other seat's hand laid out on its seat, its back card hidden.
            var other = env.GetDsBaiHienTai(1);
            objects.HienThiBaiConLai(1, other);
            Assert.All(other, c => Assert.Equal("Player2", Card(c).transform.parent.name));
            Assert.Null(Commands.Find("BackCard"));

            // A card from the deck to each seat; Ann's is clickable.
            var free = Enumerable.Range(0, 52).Except(hand).Except(other).Take(2).ToArray();
            var left = int.Parse(Text("CardsLeft"));
            int chosen = -1;
            objects.DiChuyenLaBai(0, free[0], 4, c => chosen = c);
            objects.DiChuyenLaBai(1, free[1]);
            Assert.Equal((left - 2).ToString(), Text("CardsLeft"));
            Assert.Equal("Player1", Card(free[0]).transform.parent.name);
            Assert.Equal("Player2", Card(free[1]).transform.parent.name);
            Card(free[0]).GetComponent<Button>().onClick.Invoke();
            Assert.Equal(free[0], chosen);

            // Pointing hands on the deck and on a card; clicking that card eats it, once however
            // often it was pointed at, and not after the hands are cleared.
            var eaten = 0;
            objects.HienBanTay(0, -1);
            objects.HienBanTay(0, hand[2], () => eaten++);
            objects.HienBanTay(0, hand[2], () => eaten++);
            Assert.NotNull(Commands.Find("Deck").transform.Find("HandAnimate(Clone)"));
            Assert.NotNull(Card(hand[2]).transform.Find("HandAnimate(Clone)"));
            Card(hand[2]).GetComponent<Button>().onClick.Invoke();
            Assert.Equal(1, eaten);
            objects.XoaHetBanTay();
            Host.Step();
            Assert.Null(Commands.Find("HandAnimate(Clone)"));
            Card(hand[2]).GetComponent<Button>().onClick.Invoke();
            Assert.Equal(1, eaten);

            // What each seat still owes: nothing after the antes; 4 for seat 2 after Ann raises 4.
            Assert.Equal(0L, (long)EnviromentReal.UserMinimunCuoc(1));
            Commands.Execute("slide BetSlider 2");
            Commands.Execute("click Raise");
            Assert.True(Host.RunUntil(() => EnviromentReal.UserMinimunCuoc(1) != 0, 3f));
            Assert.Equal(0L, (long)EnviromentReal.UserMinimunCuoc(0));
            Assert.Equal(4L, (long)EnviromentReal.UserMinimunCuoc(1));

            // Once a hand is shown the first turn is over, on this table only.
            Assert.True(env.LuotDanhDauTien);
            typeof(EnviromentReal).GetMethod("NguoiChoiDanhBai", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(env, new object[] { new HitCard(1, new Vector3(other[0], other[1], other[2])) });
            Assert.False(env.LuotDanhDauTien);
            Assert.True(new EnviromentReal().LuotDanhDauTien);
        }
    }
}
