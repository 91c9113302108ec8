using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>
    /// The pot split (TinhXu) and one seat's action on the table (Enviroment.XuLyHitType), built
    /// as Enviroment builds them: ThongSoVanBai from the saved bet, dictionaries keyed by seat.
    /// </summary>
    public class RulesBettingTests
    {
        // Ranks: 1 = winner. The result is what each seat gets back from the pot.
        [Theory]
        [InlineData(new[] { 1, -1, -1 }, new long[] { 100, 100, 100 }, new long[] { 300, 0, 0 })]
        [InlineData(new[] { 1, -1, -1 }, new long[] { 100, 300, 100 }, new long[] { 300, 200, 0 })] // winner all-in short: excess refunded
        [InlineData(new[] { 1, 1, -1 }, new long[] { 100, 100, 100 }, new long[] { 150, 150, 0 })]  // equal ranks split
        [InlineData(new[] { 1, 1, -1 }, new long[] { 50, 100, 300 }, new long[] { 125, 175, 150 })] // each winner refunds only its own excess
        [InlineData(new[] { -1, -1 }, new long[] { 100, 100 }, new long[] { 0, 0 })]                // nobody ranked
        [InlineData(new[] { 1 }, new long[] { 100 }, new long[] { 0 })]                             // under two seats
        public void TinhXuSplitsThePotWithRefunds(int[] ranks, long[] bets, long[] expected)
        {
            using var world = new TestWorld();
            ObscuredPrefs.SetLong("moneyBet", 100);
            var table = new ThongSoVanBai(ranks.Length);
            var players = ranks.Select((r, i) => new ThongTinNguoiChoi(1000, "P" + i, i)).ToList();
            var rankBySeat = new Dictionary<int, int>();
            var betBySeat = new Dictionary<int, long>();
            for (var i = 0; i < ranks.Length; i++)
            {
                rankBySeat[i] = ranks[i];
                betBySeat[i] = bets[i];
            }

            var won = new TinhXu(table, players, rankBySeat, betBySeat).TinhXuFinish();

            Assert.Equal(expected, won.Select(x => (long)x));
        }

        /// <summary>Reaches Enviroment's protected table state the way its subclasses do.</summary>
        private sealed class Table : EnviromentTest
        {
            public Table(ThongSoVanBai t, List<ThongTinNguoiChoi> p) : base(t, p, null)
            {
                Init();
            }

            public HitType Act(int seat, long staked, long tableStake, ActionHit action, long amount)
            {
                _currentTurn = seat;
                _lastPlayerBet = -1;
                _soTienCuoc[seat] = staked;
                _currentCuoc = tableStake;
                _hanhDongNguoiChoi = new HitType(action, amount);
                XuLyHitType();
                return _hanhDongNguoiChoi;
            }

            public long Staked(int seat) => _soTienCuoc[seat];
            public long TableStake => _currentCuoc;
            public bool CanAct(int seat) => _danhSachCheck[seat];
            public bool InHand(int seat) => _danhSachTheo[seat];
            public int LastRaiser => _lastPlayerBet;
        }

        // A second turn whose watched rival (seat 0) has folded: the bot plays its hand, and
        // three aces raise 5 to 9 antes.
        [Fact]
        public void AiWhoseRivalFoldedPlaysItsHand()
        {
            using var world = new TestWorld();
            ObscuredPrefs.SetLong("moneyBet", 10);
            var players = new List<ThongTinNguoiChoi> { new ThongTinNguoiChoi(1000, "A", 0), new ThongTinNguoiChoi(1000, "B", 1) };
            var table = new Table(new ThongSoVanBai(2), players);
            table.PlayerHitType.Add(new HitType(ActionHit.UP, -1));
            table.PlayerHitType.Add(new HitType(ActionHit.TO, 0));

            var hit = new AIQuyPhi(table, 1).Hit(new UnityEngine.Vector3(0, 1, 2));

            Assert.Equal(ActionHit.TO, hit.action);
            Assert.InRange(hit.xuCuoc, 50, 90);
        }

        // Ante 10 and Max_AllIn 10: one payment is at most 100, a seat's stake at most 110.
        // Seat 1 acts holding `chips`, having staked `staked`, with the table at `tableStake`.
        [Theory]
        [InlineData(1000, 10, 40, ActionHit.TO, 30, ActionHit.TO, 60, 70, true, true, true)]         // raise = call 30 + 30
        [InlineData(1000, 10, 40, ActionHit.TO, 0, ActionHit.THEO, 30, 40, true, true, false)]       // raise of 0 is a call
        [InlineData(1000, 10, 10, ActionHit.TO, 100, ActionHit.TAT_TAY, 100, 110, false, true, true)] // raise reaching the cap
        [InlineData(1000, 60, 110, ActionHit.TO, 5, ActionHit.TAT_TAY, 50, 110, false, true, false)]  // table already capped
        [InlineData(50, 10, 10, ActionHit.TO, 60, ActionHit.TAT_TAY, 50, 60, false, true, true)]      // raise over the chips
        [InlineData(1000, 10, 40, ActionHit.UP, 0, ActionHit.UP, 0, 40, false, false, false)]         // fold
        public void XuLyHitTypeCapsAndAllIn(long chips, long staked, long tableStake, ActionHit action, long amount,
            ActionHit expectedAction, long expectedPaid, long expectedTableStake, bool canAct, bool inHand, bool raised)
        {
            using var world = new TestWorld();
            ObscuredPrefs.SetLong("moneyBet", 10);
            var players = new List<ThongTinNguoiChoi>
            {
                new ThongTinNguoiChoi(1000, "A", 0),
                new ThongTinNguoiChoi(chips, "B", 1),
                new ThongTinNguoiChoi(1000, "C", 2),
            };
            var table = new Table(new ThongSoVanBai(3), players);

            var hit = table.Act(1, staked, tableStake, action, amount);

            Assert.Equal(expectedAction, hit.action);
            Assert.Equal(chips - expectedPaid, players[1].SoXu);
            Assert.Equal(staked + expectedPaid, table.Staked(1));
            Assert.Equal(expectedTableStake, table.TableStake);
            Assert.Equal(canAct, table.CanAct(1));
            Assert.Equal(inHand, table.InHand(1));
            Assert.Equal(raised ? 1 : -1, table.LastRaiser);
        }
    }
}
