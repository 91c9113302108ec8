/*
 * Builds fixed 13-card hands as lists of card values, each rank index * 4 + suit as GameRules
 * reads them. These lists are used to exercise the play checks, and each method returns a new
 * list. Some values are out of order, and KiemTraBaiHopLe sorts its input before checking.
 */
using System.Collections.Generic;

public class Testing
{
    public static List<int> TestRongCuon()
    {
        // One card of every rank index from 0 to 12, all in suit 0.
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(4);
        temp.Add(8);
        temp.Add(12);
        temp.Add(16);
        temp.Add(20);
        temp.Add(24);
        temp.Add(28);
        temp.Add(32);
        temp.Add(36);
        temp.Add(40);
        temp.Add(44);
        temp.Add(48);
        return temp;
    }
    public static List<int> TestSanhRong()
    {
        // Like TestRongCuon, but the rank-1 card is 6 (suit 2).
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(6);
        temp.Add(8);
        temp.Add(12);
        temp.Add(16);
        temp.Add(20);
        temp.Add(24);
        temp.Add(28);
        temp.Add(32);
        temp.Add(36);
        temp.Add(40);
        temp.Add(44);
        temp.Add(48);
        return temp;
    }
    public static List<int> TestSanhToiGia_Doi2()
    {
        // Like TestSanhRong, but 51 (rank 12, suit 3) replaces the rank-11 card and is added
        // before 48, so rank 11 is missing and rank 12 appears twice.
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(6);
        temp.Add(8);
        temp.Add(12);
        temp.Add(16);
        temp.Add(20);
        temp.Add(24);
        temp.Add(28);
        temp.Add(32);
        temp.Add(36);
        temp.Add(40);
        temp.Add(51);
        temp.Add(48);
        return temp;
    }
    public static List<int> TestLucPheBon()
    {
        // Pairs at rank indices 0, 2, 4, 6, 8 and 10 (the 40 and 42 cards), plus one card of rank
        // 11.
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(2);
        temp.Add(8);
        temp.Add(9);
        temp.Add(16);
        temp.Add(19);
        temp.Add(24);
        temp.Add(26);
        temp.Add(32);
        temp.Add(35);
        temp.Add(40);
        temp.Add(44);
        temp.Add(42);
        return temp;
    }
    public static List<int> Test5DoiThong()
    {
        // Pairs of rank indices 0 to 4 in suits 0 and 1, then single cards of ranks 10, 11 and 12.
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(1);
        temp.Add(4);
        temp.Add(5);
        temp.Add(8);
        temp.Add(9);
        temp.Add(12);
        temp.Add(13);
        temp.Add(16);
        temp.Add(17);
        temp.Add(40);
        temp.Add(44);
        temp.Add(48);
        return temp;
    }
    public static List<int> TestTuQuy3()
    {
        // All four cards of rank 0 (values 0 to 3), three of rank 4, a pair of rank 8 and four
        // single cards.
        List<int> temp = new List<int>();

        temp.Add(0);
        temp.Add(1);
        temp.Add(2);
        temp.Add(3);
        temp.Add(16);
        temp.Add(17);
        temp.Add(18);
        temp.Add(26);
        temp.Add(32);
        temp.Add(35);
        temp.Add(40);
        temp.Add(44);
        temp.Add(51);
        return temp;
    }
    public static List<int> TestTuQuy4()
    {
        // Card 0, all four cards of rank 1 (values 4 to 7), then the last eight values of
        // TestTuQuy3, from 17 on.
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(4);
        temp.Add(5);
        temp.Add(6);
        temp.Add(7);
        temp.Add(17);
        temp.Add(18);
        temp.Add(26);
        temp.Add(32);
        temp.Add(35);
        temp.Add(40);
        temp.Add(44);
        temp.Add(51);
        return temp;
    }
    public static List<int> Test3Thung()
    {
        // Only suits 0 and 1 appear: eight cards of suit 0 and five of suit 1.
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(5);
        temp.Add(8);
        temp.Add(9);
        temp.Add(12);
        temp.Add(17);
        temp.Add(16);
        temp.Add(25);
        temp.Add(20);
        temp.Add(33);
        temp.Add(40);
        temp.Add(44);
        temp.Add(48);
        return temp;
    }
    public static List<int> Test3Sanh()
    {
        // Ranks 0 to 7 with ranks 3 and 4 twice, followed by one card each of ranks 10, 11 and 12.
        List<int> temp = new List<int>();
        temp.Add(0);
        temp.Add(5);
        temp.Add(10);
        temp.Add(13);
        temp.Add(16);
        temp.Add(14);
        temp.Add(18);
        temp.Add(20);
        temp.Add(25);
        temp.Add(30);
        temp.Add(40);
        temp.Add(44);
        temp.Add(48);
        return temp;
    }
    public static List<int> Test2Sanh()
    {
        // Ranks 1 to 9 with ranks 3, 4, 5 and 6 twice; there is no rank 0 and nothing above 9.
        List<int> temp = new List<int>();
        temp.Add(25);
        temp.Add(6);
        temp.Add(10);
        temp.Add(13);
        temp.Add(16);
        temp.Add(14);
        temp.Add(18);
        temp.Add(20);
        temp.Add(23);
        temp.Add(26);
        temp.Add(30);
        temp.Add(32);
        temp.Add(36);
        return temp;
    }
    public static List<int> TestSanhAt_H()
    {
        // The same first eight values as Test2Sanh, then one card each of ranks 8 to 12.
        List<int> temp = new List<int>();
        temp.Add(25);
        temp.Add(6);
        temp.Add(10);
        temp.Add(13);
        temp.Add(16);
        temp.Add(14);
        temp.Add(18);
        temp.Add(20);
        temp.Add(35);
        temp.Add(38);
        temp.Add(42);
        temp.Add(44);
        temp.Add(48);
        return temp;
    }
    public static List<int> TestSanhAt_L()
    {
        // Card 48 (rank 12) placed first, then ranks 0 to 9 with ranks 4 and 5 twice.
        List<int> temp = new List<int>();
        temp.Add(48);
        temp.Add(2);
        temp.Add(6);
        temp.Add(9);
        temp.Add(16);
        temp.Add(12);
        temp.Add(18);
        temp.Add(20);
        temp.Add(23);
        temp.Add(26);
        temp.Add(30);
        temp.Add(32);
        temp.Add(36);
        return temp;
    }
}
