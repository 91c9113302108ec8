/*
 * Scores and compares three-card hands and checks multi-card plays, all over one card encoding:
 * value = rank index * 4 + suit, where GetName reads rank index 0 as A, 10 to 12 as J, Q and K,
 * and suits 0 to 3 as ro, co, chuong and bich. GetScore turns a hand's three cards into a category
 * or point score. SoSanh ranks two hands by that score first and their cards second.
 * KiemTraBaiHopLe classifies a list of cards as a single, set, straight or run of pairs, and the
 * turn helpers step seat indices around the table with wraparound.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Lieng
{
    public static class GameRules
    {
        /// <summary>
        /// Hàm so sánh điếm của 2 bài
        /// </summary>
        /// <param name="h1"> Người đầu tiên(lần lượt so tới người thứ 2)</param>
        /// <param name="h2">Người thứ 2(lần lượt so tới người thứ 3)</param>
        /// <returns> 1: người thứ 1 thắng </returns>
        /// <returns> 2: người thứ 2 thắng </returns>
        public static int SoSanh(HitCard h1, HitCard h2)
        {
            // Under Const.ThanhDebug this only logs each hand's category (13, 12, 11 or points)
            // and its three card names; the result does not depend on it.
            if (Const.ThanhDebug)
            {
                switch (h1.Score)
                {
                    case 13:
                        Debug.Log("1. Sap ");
                        break;
                    case 12:
                        Debug.Log("1. Lieng ");
                        break;
                    case 11:
                        Debug.Log("1. Anh ");
                        break;
                    default: Debug.Log("1. Diem "); break;
                }
                Debug.Log("List card: " + GetName((int)h1.ListCard.x) + GetName((int)h1.ListCard.y) + GetName((int)h1.ListCard.z));
                switch (h2.Score)
                {
                    case 13:
                        Debug.Log("2. Sap ");
                        break;
                    case 12:
                        Debug.Log("2. Lieng ");
                        break;
                    case 11:
                        Debug.Log("2. Anh ");
                        break;
                    default: Debug.Log("2. Diem "); break;
                }
                Debug.Log("List card: " + GetName((int)h2.ListCard.x) + GetName((int)h2.ListCard.y) + GetName((int)h2.ListCard.z));
            }
            // A higher Score wins outright: a lower h1 score returns 2 here, and a higher one
            // skips every branch below and reaches the final return 1.
            if (h1.Score < h2.Score)
            {
                return 2;
            }
            if (h1.Score == h2.Score)
            {
                if (h1.Score == 13)
                {
                    // Two sets (Score 13) are ranked by card z; (rank + 12) % 13 makes the ace
                    // highest, e.g. ace index 0 maps to 12 and king 12 to 11, and equal ranks go
                    // to player 1.
                    if ((h1.ListCard.z / 4 + 12) % 13 < (h2.ListCard.z / 4 + 12) % 13)
                    {
                        return 2;
                    }
                    else
                        return 1;
                }
                else
                    if (h1.Score == 12)
                {
                    // For two straights the deciding card is x when x is an ace, because the ace
                    // counts highest under the (rank + 12) % 13 mapping; otherwise it is z, the
                    // top of the ascending ranks GetScore expects.
                    int h1Big = -1;
                    int h2Big = -1;
                    if ((int)h1.ListCard.x / 4 == 0)
                    {
                        h1Big = (int)h1.ListCard.x;
                    }
                    else
                        h1Big = (int)h1.ListCard.z;
                    if ((int)h2.ListCard.x / 4 == 0)
                    {
                        h2Big = (int)h2.ListCard.x;
                    }
                    else
                        h2Big = (int)h2.ListCard.z;
                    if ((h1Big / 4 + 12) % 13 > (h2Big / 4 + 12) % 13)
                    {
                        return 1;
                    }
                    if ((h1Big / 4 + 12) % 13 < (h2Big / 4 + 12) % 13)
                    {
                        return 2;
                    }
                    // Equal top ranks are settled by suit: the top card with the smaller suit
                    // number wins, and equal suits go to player 1.
                    if (h1Big % 4 > h2Big % 4)
                    {
                        return 2;
                    }
                    else
                        return 1;
                }
                else
                {
                    // Other equal scores (11 or the same points) are settled suit by suit from
                    // suit 0 upward: the first suit held by only one hand decides for that hand,
                    // and if both hold it, their highest ace-high rank in that suit decides, with
                    // ties going to player 2; a suit neither holds is skipped. Example: h1 holds a
                    // suit-0 card and h2 has none, so h1 wins at i = 0.
                    for (int i = 0; i < 4; i++)
                    {
                        int h1CoChat = 0;
                        int h2CoChat = 0;
                        int h1Big = -1;
                        int h2Big = -1;
                        if (h1.ListCard.x % 4 == i)
                        {
                            h1CoChat = 1;
                            if (h1Big < (h1.ListCard.x / 4 + 12) % 13)
                            {
                                h1Big = ((int)h1.ListCard.x / 4 + 12) % 13;
                            }
                        }
                        if (h1.ListCard.y % 4 == i)
                        {
                            h1CoChat = 1;
                            if (h1Big < (h1.ListCard.y / 4 + 12) % 13)
                            {
                                h1Big = ((int)h1.ListCard.y / 4 + 12) % 13;
                            }
                        }
                        if (h1.ListCard.z % 4 == i)
                        {
                            h1CoChat = 1;
                            if (h1Big < (h1.ListCard.z / 4 + 12) % 13)
                            {
                                h1Big = ((int)h1.ListCard.z / 4 + 12) % 13;
                            }
                        }

                        if (h2.ListCard.x % 4 == i)
                        {
                            h2CoChat = 1;
                            if (h2Big < (h2.ListCard.x / 4 + 12) % 13)
                            {
                                h2Big = ((int)h2.ListCard.x / 4 + 12) % 13;
                            }
                        }
                        if (h2.ListCard.y % 4 == i)
                        {
                            h2CoChat = 1;
                            if (h2Big < (h2.ListCard.y / 4 + 12) % 13)
                            {
                                h2Big = ((int)h2.ListCard.y / 4 + 12) % 13;
                            }
                        }
                        if (h2.ListCard.z % 4 == i)
                        {
                            h2CoChat = 1;
                            if (h2Big < (h2.ListCard.z / 4 + 12) % 13)
                            {
                                h2Big = ((int)h2.ListCard.z / 4 + 12) % 13;
                            }
                        }
                        if (h1CoChat < h2CoChat)
                            return 2;
                        else if (h1CoChat > h2CoChat)
                            return 1;
                        else
                        if (h1CoChat == 1)
                        {
                            if (h1Big > h2Big)
                            {
                                return 1;
                            }
                            else
                                return 2;
                        }
                    }
                }
            }
            // A higher h1 score ends here, as does any equal-score case the branches above leave
            // undecided.
            return 1;
        }
        /// <summary>
        /// Hàm dùng để lấy điếm của Vector3
        /// </summary>
        /// <param name="vector"> Nhận 1 Vector3</param>
        /// <returns>Trả về điếm của Vector3</returns>
        public static ObscuredInt GetScore(ObscuredVector3 vector)
        {
            // Rules are tried in a fixed order, so a set (13) is checked before a straight (12),
            // which is checked before three face cards (11).
            if ((int)vector.x / 4 == (int)vector.y / 4 && (int)vector.y / 4 == (int)vector.z / 4)
            {
                return 13;
            }
            // Consecutive rank indices in x, y, z order give 12, e.g. cards 8, 12, 17 (ranks 2, 3,
            // 4); the same cards in another order fail this test.
            if ((int)vector.x / 4 + 1 == (int)vector.y / 4 && (int)vector.y / 4 + 1 == (int)vector.z / 4)
            {
                return 12;
            }
            // Ace with Q and K (indices 0, 11, 12) also counts as a straight, with the ace above
            // the king.
            if ((int)vector.x / 4 == 0 && (int)vector.y / 4 == 11 && (int)vector.z / 4 == 12)
            {
                return 12;
            }
            // A value of 40 or more means rank index 10 or above, so all three cards are J, Q or
            // K.
            if (vector.x >= 10 * 4 && vector.y >= 10 * 4 && vector.z >= 10 * 4)
            {
                return 11;
            }
            // Points are rank index + 1, capped at 10, summed mod 10. Example: cards 24, 33 and 50
            // are 7, 9 and K, so 7 + 9 + 10 = 26, which gives 6.
            int point1 = (int)vector.x / 4 + 1;
            int point2 = (int)vector.y / 4 + 1;
            int point3 = (int)vector.z / 4 + 1;
            point1 = (point1 > 10) ? 10 : point1;
            point2 = (point2 > 10) ? 10 : point2;
            point3 = (point3 > 10) ? 10 : point3;
            return (point1 + point2 + point3) % 10;
        }
        /// <summary>
        /// Hàm kiểm tra xem có thể đánh rồng rắn không
        /// </summary>
        /// <param name="danhSachBai">nhận một list Card(int)</param>
        /// <returns>
        /// 0. Không hợp lệ
        /// 1. Bài lẻ
        /// 2. Bài đôi
        /// 3. Bài 3
        /// 4. Bài 4
        /// n + 2. Sảnh n lá
        /// n / 2 + 12. Đôi thông n lá
        /// </returns>
        public static int KiemTraBaiHopLe(List<int> danhSachBai)
        {
            // The working copy holds at most 13 cards; a longer list throws
            // IndexOutOfRangeException in the copy loop.
            int[] list = new int[13];
            // Sort reorders the caller's list in place; every check below relies on ascending
            // order.
            danhSachBai.Sort();
            int n = danhSachBai.Count;
            if (n == 1)
            {
                return 1;
            }
            for (int i = 0; i < n; i++)
            {
                list[i] = danhSachBai[i];
            }
            // Two cards are accepted only as a pair; any other two-card play is rejected here.
            if (n == 2)
            {
                if (list[0] / 4 == list[1] / 4)
                {
                    return 2;
                }
                else
                    return 0;
            }
            // Three or four cards of one rank return their count; otherwise they fall through to
            // the straight test.
            if (n == 3)
            {
                if (list[0] / 4 == list[1] / 4 && list[1] / 4 == list[2] / 4)
                {
                    return 3;
                }
            }
            if (n == 4)
            {
                if (list[0] / 4 == list[1] / 4 && list[1] / 4 == list[2] / 4 && list[2] / 4 == list[3] / 4)
                {
                    return 4;
                }
            }
            // Any card above 47 (rank index 12) rules out every straight and run of pairs, which
            // also keeps a straight at 12 cards or fewer.
            for (int i = 0; i < n; i++)
            {
                if (list[i] > 3 + 11 * 4)
                {
                    return 0;
                }
            }
            // Each card must be exactly one rank above the previous one, so a repeated rank breaks
            // the straight. It returns n + 2: 3 cards give 5 and 12 cards give 14.
            bool laSanh = true;
            for (int i = 1; i < n; i++)
            {
                if (list[i] / 4 - list[i - 1] / 4 != 1)
                {
                    laSanh = false;
                    break;
                }
            }
            if (laSanh)
            {
                return n + 2;
            }

            // A run of pairs needs at least three pairs: cards 0 and 1 must pair, then each even
            // index i must pair with i + 1 and sit one rank above i − 1. It returns n / 2 + 12: 6
            // cards give 15 and 12 cards give 18, above every straight code.
            if (n >= 6 && (n % 2) == 0)
            {
                bool laDoiThong = true;
                if (list[0] / 4 != list[1] / 4)
                {
                    laDoiThong = false;
                }
                else
                {
                    for (int i = 2; i < n; i++)
                    {

                        if ((i % 2) == 0)
                        {
                            if (list[i] / 4 != list[i + 1] / 4 || list[i] / 4 - list[i - 1] / 4 != 1)
                            {
                                laDoiThong = false;
                                break;
                            }
                        }
                    }
                }
                if (laDoiThong)
                {
                    return n / 2 + 12;
                }
            }
            return 0;
        }
        /// <summary>
        /// Hàm xếp một list Card lại so mỗi con tuong ứng với số
        /// </summary>
        /// <param name="ds"> Nhận 1 list Card</param>
        /// <returns> Return :một list Card đã xếp</returns>
        public static List<int> XepBaiTangDan(List<int> ds)
        {
            // Sorts a copy, so the caller's list keeps its order, unlike in KiemTraBaiHopLe.
            List<int> danhSach = new List<int>(ds);
            danhSach.Sort();
            return danhSach;
        }

        /// <summary>
        /// DANH SACH MAU TUONG UNG
        /// 0: RO		anh rô			RO
        /// 1: CO		anh cơ			CO		
        /// 2: CHUONG	anh chuồn		CHUONG
        /// 3: BICH		anh bích		BICH
        /// </summary>
        /// <param name="ds"> Nhận 1 list Card</param>
        /// <returns> Return : List rỗng</returns>
        public static List<int> XepBai(List<int> ds)
        {
            List<int> lstBai = new List<int>();
            if (ds == null || ds.Count <= 0)
            {
                return lstBai;
            }
            List<int> danhSach = new List<int>(ds);
            return lstBai;
        }
        /// <summary>
        /// Hàm tra ve so card, theo ten
        /// </summary>
        /// <param name="laBai"> nhan 1 int: la mot so trong bo bai</param>
        /// <returns>return string: tra ve dang chuoi: "A ro/co/chuong/bich", "so rô/cơ/chuồn/bích " tùy thuộc vào tham số của laBai</returns>
        public static string GetName(int laBai)
        {
            // Suit comes from value % 4 and rank from value / 4 + 1; e.g. 25 gives "7 co ". The
            // trailing space lets names be joined directly, as SoSanh's log does.
            string s = string.Empty;
            string m = string.Empty;
            switch (laBai % 4)
            {
                case 0: m = "ro "; break;
                case 1: m = "co "; break;
                case 2: m = "chuong "; break;
                case 3: m = "bich "; break;
            }
            switch (laBai / 4 + 1)
            {
                case 1:
                    s += 'A' + " " + m;
                    break;
                case 11:
                    s += 'J' + " " + m;
                    break;
                case 12:
                    s += 'Q' + " " + m;
                    break;
                case 13:
                    s += 'K' + " " + m;
                    break;
                default: s = s + (laBai / 4 + 1).ToString() + " " + m; break;
            }
            return s;
        }

        /// <summary>
        /// Get prev turn
        /// </summary>
        private static int GetPrevTurn(int luotHienTai, ThongSoVanBai thongSoVanBai)
        {
            // Adding the player count before subtracting keeps the index non-negative: seat 0 of 4
            // gives (0 + 4 − 1) % 4 = 3. SoNguoiChoi must be non-zero, or the modulo throws
            // DivideByZeroException.
            int demSoNguoiChoi = (int)thongSoVanBai.SoNguoiChoi;
            int actionIndex = (luotHienTai + demSoNguoiChoi - 1) % demSoNguoiChoi;
            return actionIndex;
        }
        /// <summary>
        /// Get next turn
        /// </summary>
        private static int GetNextTurn(int luotHienTai, ThongSoVanBai thongSoVanBai)
        {
            int demSoNguoiChoi = (int)thongSoVanBai.SoNguoiChoi;
            // Wraps past the last seat: seat 3 of 4 gives 0.
            int actionIndex = (luotHienTai + 1) % demSoNguoiChoi;
            return actionIndex;
        }
    }

}
