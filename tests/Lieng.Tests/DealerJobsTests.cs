/*
 * Plays the dealer mini-game through a Session. ButtonDealer opens DealerPanel with 12 cards and
 * four named seats that show chips. Each swipe from Deck in the current seat's direction deals one
 * card and switches the hand clip from hand_div0 to hand_div1. A swipe in any other direction, or
 * one that does not start on the deck, deals nothing. After the twelfth card the DealerSalary is
 * saved and shown, and a Yes/No prompt appears: Yes starts again with 12 cards, No closes the
 * panel.
 */
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>
    /// The dealer mini-game: swipes from the deck toward the four seats in turn.
    /// </summary>
    public class DealerJobsTests
    {
        // WaiterDiv's seat directions, in turn order: down-left, right, up, left.
        private static readonly string[] Swipes = { "-100 -100", "100 0", "0 100", "-100 0" };

        private static string HandClip()
        {
            // The hand animation must be playing. Its clip is told apart by comparing it with the
            // named clips; any other clip gives "other".
            var hand = Object.FindObjectOfType<WaiterDiv>().handAnimation;
            Assert.True(hand.isPlaying);
            return hand.clip == hand.GetClip("hand_div0") ? "hand_div0"
                : hand.clip == hand.GetClip("hand_div1") ? "hand_div1" : "other";
        }

        private static void DealAll(Session s)
        {
            // i % 4 walks the seat order, so 12 swipes go around the four seats three times.
            for (var i = 0; i < 12; i++)
                s.Do("swipe Deck " + Swipes[i % 4]);
            Assert.Contains("CardsLeft: \"0\"", s.Show());
            // One more second lets the end of the deal bring up the prompt.
            s.Do("wait 1");
        }

        [Fact]
        public void J12_TwelveCardsDealtPayTheSalary_YesRestarts_NoCloses()
        {
            using var s = new Session();
            long salary = new Config.Parameters().DealerSalary;
            long before = ObscuredPrefs.GetLong("playerXu");
            s.Do("click ButtonDealer");
            var shown = s.Show();
            Assert.Contains("CardsLeft: \"12\"", shown);
            // Each of the four seats shows a non-empty name and a chip count.
            Assert.Equal(4, Regex.Matches(shown, "DealerPanel/Seat\\d/Name: \"[^\"]+\"").Count);
            Assert.Equal(4, Regex.Matches(shown, "DealerPanel/Seat\\d/Chips: \"[^\"]+\"").Count);
            Assert.Equal("hand_div0", HandClip());

            s.Do("swipe Deck -100 -100");
            Assert.Contains("CardsLeft: \"11\"", s.Show());
            Assert.Equal("hand_div1", HandClip());
            // Starts at index 1 because the first seat's card has already been dealt.
            for (var i = 1; i < 12; i++)
                s.Do("swipe Deck " + Swipes[i % 4]);
            s.Do("wait 1");

            s.Do("swipe Deck -100 0"); // over the deck behind the "again?" prompt: nothing dealt
            Assert.Contains("CardsLeft: \"12\"", s.Show());
            // One full deal adds exactly one DealerSalary to the saved chips.
            Assert.Equal(before + salary, ObscuredPrefs.GetLong("playerXu"));
            shown = s.Show();
            Assert.Contains("MenuStart/PlayerChips: \"" + Util.MoneyToString(before + salary) + "\"", shown);
            Assert.Contains("ButtonYes", shown);

            // Yes restarts with a full deck and the first hand clip.
            s.Do("click ButtonYes");
            Assert.Contains("CardsLeft: \"12\"", s.Show());
            Assert.Equal("hand_div0", HandClip());
            DealAll(s);
            s.Do("click ButtonNo");
            Assert.Equal(before + 2 * salary, ObscuredPrefs.GetLong("playerXu"));
            // No pays nothing more, and the panel is gone from the shown scene.
            Assert.DoesNotContain("DealerPanel", s.Show());
        }

        [Fact]
        public void J12_WrongDirectionOrOffTheDeckDealsNothing()
        {
            using var s = new Session();
            long before = ObscuredPrefs.GetLong("playerXu");
            s.Do("click ButtonDealer");

            s.Do("swipe Deck 100 0");      // the first seat is down-left, not right
            s.Do("swipe Seat1 -100 -100"); // right way, but not from the deck
            Assert.Contains("CardsLeft: \"12\"", s.Show());
            Assert.Equal("hand_div0", HandClip());
            // No deal sound has played, so no card was dealt.
            Assert.DoesNotContain("sound: Div", s.Printed);
            Assert.Equal(before, ObscuredPrefs.GetLong("playerXu"));

            s.Do("swipe Deck -100 -100");  // still the first seat's turn
            Assert.Contains("CardsLeft: \"11\"", s.Show());
            Assert.Equal("hand_div1", HandClip());
            Assert.Contains("sound: Div", s.Printed);
        }
    }
}
