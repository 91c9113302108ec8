using Xunit;

namespace Lieng.Tests
{
    /// <summary>TurnManager's turn order, skipped seats and the opener of a new round.</summary>
    public class LogicTurnManagerTests
    {
        // The next seat clockwise that is still in the round and has not finished; wraps to 0.
        [Fact]
        public void NextTurnSkipsPassedAndFinishedSeatsAndWraps()
        {
            var turns = new TurnManager(4, 2);
            turns.SetFalseRound(3);
            turns.SetHadWin(0);

            turns.NextTurn();

            Assert.Equal(1, turns.GetCurrentTurn());
            Assert.False(turns.NeedReset);
            Assert.Equal(3, turns.GetSoNguoiChoiConDanh);
        }

        // Everyone else passed: the last seat in the round keeps the turn, a new round is due,
        // it opens that round and the seats that passed come back in.
        [Fact]
        public void LastSeatInTheRoundOpensTheNext()
        {
            var turns = new TurnManager(4, 3);
            turns.SetFalseRound(0);
            turns.SetFalseRound(1);
            turns.SetFalseRound(3);

            turns.NextTurn();
            Assert.Equal(2, turns.GetCurrentTurn());
            Assert.True(turns.NeedReset);

            turns.ResetNewRound();
            Assert.Equal(2, turns.GetCurrentTurn());
            Assert.False(turns.NeedReset);
            turns.NextTurn();
            Assert.Equal(3, turns.GetCurrentTurn());
        }

        // Everyone passed and no seat has finished yet: the first seat opens the new round.
        [Fact]
        public void EmptyRoundWithNoFinisherOpensAtTheFirstSeat()
        {
            var turns = new TurnManager(4, 2);
            for (var seat = 0; seat < 4; seat++)
                turns.SetFalseRound(seat);

            turns.NextTurn();
            Assert.True(turns.NeedReset);

            turns.ResetNewRound();
            Assert.Equal(0, turns.GetCurrentTurn());
        }

        // The seat that played last finished its cards and everyone else passed: the turn is
        // lost, the seat after the finisher opens, and the finisher is skipped from then on.
        [Fact]
        public void SeatAfterTheFinisherOpensWhenTheFinisherWasLast()
        {
            var turns = new TurnManager(4, 0);
            turns.SetHadWin(2);
            turns.SetFalseRound(0);
            turns.SetFalseRound(1);
            turns.SetFalseRound(3);

            turns.NextTurn();
            Assert.True(turns.NeedReset);

            turns.ResetNewRound();
            Assert.Equal(3, turns.GetCurrentTurn());
            turns.NextTurn();
            Assert.Equal(0, turns.GetCurrentTurn());
            turns.NextTurn();
            Assert.Equal(1, turns.GetCurrentTurn());
            turns.NextTurn();
            Assert.Equal(3, turns.GetCurrentTurn());
        }
    }
}
