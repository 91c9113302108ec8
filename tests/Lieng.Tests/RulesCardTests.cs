using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>
    /// Card-combination checks and the hand rules the table rests on: GameRules.GetScore
    /// categories and GameRules.SoSanh with its tie breaks. Card = rank * 4 + suit, rank 0 = A.
    /// </summary>
    public class RulesCardTests
    {
        // Check.checkValid codes. It does not sort, so a run given high-to-low is invalid.
        [Theory]
        [InlineData(new[] { 7 }, 1)]
        [InlineData(new[] { 8, 9 }, 2)]
        [InlineData(new[] { 8, 12 }, 0)]
        [InlineData(new[] { 0, 1, 2 }, 3)]
        [InlineData(new[] { 4, 5, 6, 7 }, 4)]
        [InlineData(new[] { 0, 4, 8 }, 5)]
        [InlineData(new[] { 8, 4, 0 }, 0)]
        [InlineData(new[] { 40, 44, 48 }, 0)]
        [InlineData(new[] { 0, 1, 4, 5, 8, 9 }, 15)]
        public void CheckValidCodesASelection(int[] cards, int expected)
        {
            Assert.Equal(expected, new Check().checkValid(new ArrayList(cards), cards.Length));
        }

        // KiemTraBaiHopLe on slices of the Testing hands (it sorts its input first).
        [Theory]
        [InlineData(nameof(Testing.TestRongCuon), 0, 13, 0)]   // holds K (48): no sequence
        [InlineData(nameof(Testing.TestRongCuon), 0, 12, 14)]  // run of 12
        [InlineData(nameof(Testing.Test5DoiThong), 0, 10, 17)] // five consecutive pairs
        [InlineData(nameof(Testing.TestLucPheBon), 0, 12, 0)]  // pairs, not adjacent
        [InlineData(nameof(Testing.TestTuQuy3), 0, 4, 4)]
        [InlineData(nameof(Testing.TestTuQuy3), 0, 3, 3)]
        [InlineData(nameof(Testing.TestTuQuy3), 0, 2, 2)]
        [InlineData(nameof(Testing.Test2Sanh), 0, 2, 0)]       // 25, 6: not a pair
        [InlineData(nameof(Testing.Test2Sanh), 0, 1, 1)]
        [InlineData(nameof(Testing.TestSanhAt_L), 3, 3, 5)]    // 9, 16, 12 sorts into a run
        public void KiemTraBaiHopLeOnTestingHands(string hand, int skip, int take, int expected)
        {
            var all = (List<int>)typeof(Testing).GetMethod(hand).Invoke(null, null);
            Assert.Equal(expected, GameRules.KiemTraBaiHopLe(all.GetRange(skip, take)));
        }

        // XepBaiTangDan sorts a copy; XepBai answers an empty list; GetName spells a card.
        [Fact]
        public void SortingAndNamingCards()
        {
            var hand = Testing.Test2Sanh();
            var sorted = GameRules.XepBaiTangDan(hand);
            Assert.Equal(new[] { 6, 10, 13, 14, 16, 18, 20, 23, 25, 26, 30, 32, 36 }, sorted);
            Assert.Equal(25, hand[0]);
            Assert.Empty(GameRules.XepBai(hand));

            Assert.Equal("A ro ", GameRules.GetName(0));
            Assert.Equal("10 co ", GameRules.GetName(37));
            Assert.Equal("J bich ", GameRules.GetName(43));
            Assert.Equal("Q co ", GameRules.GetName(45));
            Assert.Equal("K chuong ", GameRules.GetName(50));
        }

        // Categories in order: points (mod 10, 0 = ZERO), three faces (11), straight (12),
        // triple (13). GetScore (used by the AIs) and HitCard.Score (used by SoSanh) agree.
        [Theory]
        [InlineData(0, 4, 24, 0)]    // A 2 7 = 10 -> ZERO
        [InlineData(36, 37, 40, 0)]  // 10 10 J: a 10 is no face
        [InlineData(0, 4, 48, 3)]    // K-A-2 is no straight: 1 + 2 + 10
        [InlineData(24, 29, 50, 5)]  // 7 + 8 + 10 = 25
        [InlineData(0, 4, 20, 9)]
        [InlineData(40, 41, 44, 11)] // J J Q
        [InlineData(40, 44, 48, 12)] // J Q K is a straight, not three faces
        [InlineData(0, 44, 48, 12)]  // A Q K wraps
        [InlineData(40, 41, 42, 13)] // three J is a triple, not three faces
        [InlineData(0, 1, 2, 13)]
        public void ScoreCategories(int x, int y, int z, int expected)
        {
            Assert.Equal(expected, (int)GameRules.GetScore(new Vector3(x, y, z)));
            Assert.Equal(expected, new HitCard(0, new Vector3(x, y, z)).Score);
        }

        // SoSanh: 1 = first hand wins, 2 = second. Higher category first, then per-category ties.
        [Theory]
        [InlineData(40, 41, 44, 0, 4, 20, 1)]   // three faces beat 9 points
        [InlineData(0, 4, 20, 40, 41, 44, 2)]
        [InlineData(0, 1, 2, 48, 49, 50, 1)]    // triple A beats triple K
        [InlineData(4, 5, 6, 8, 9, 10, 2)]      // triple 2 is the lowest
        [InlineData(0, 44, 48, 41, 45, 49, 1)]  // A-Q-K: the A is the top card
        [InlineData(1, 44, 49, 40, 45, 48, 1)]  // an A of any suit is the top card
        [InlineData(0, 4, 8, 40, 44, 48, 1)]    // A-2-3 beats J-Q-K
        [InlineData(33, 37, 41, 32, 36, 40, 2)] // same top rank: the lower suit wins
        [InlineData(1, 5, 13, 4, 17, 38, 2)]    // 7 v 7: only the second holds suit 0
        [InlineData(0, 5, 13, 4, 17, 38, 1)]    // both hold suit 0: the A outranks the 2
        public void SoSanhRanksAndBreaksTies(int a1, int a2, int a3, int b1, int b2, int b3, int expected)
        {
            var h1 = new HitCard(0, new Vector3(a1, a2, a3));
            var h2 = new HitCard(1, new Vector3(b1, b2, b3));
            Assert.Equal(expected, GameRules.SoSanh(h1, h2));
        }
    }
}
