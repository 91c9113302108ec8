/*
 * Chooses a betting action for a three-card hand, where a card index runs 0 to 51 and index / 4 is
 * its rank. Hit scores the hand with GameRules.GetScore and gets win and loss counts from
 * tiLeThangThua, which works from fixed count tables. For scores 11 to 13 it calls a dedicated
 * method; for any other score it uses the loss share, as a percentage, to pick one of five
 * methods. Each method rolls randomInt and returns an UP with -1, a TO with 0 or 1, or a TO of 5,
 * 20 or 100 times soTienCuoc. createDictionary stands apart: it enumerates combinations into
 * lieng, anh and per-score lists and only logs their sizes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

namespace Lieng
{
    /// <summary>
    /// All decision logic is static. Only the constructor ties an instance to its environment and
    /// seat index through AIBase.
    /// </summary>
    public class AIPhi : AIBase
    {
        /// <summary>
        /// Category sizes used by tiLeThangThua. createDictionary builds 11 × 64 + 64 = 768 lieng
        /// entries and 4 × 4 × 4 = 64 anh entries, and logs 13 as the trips count.
        /// </summary>
        protected static int soLuongSap = 13;
        protected static int soLuongLieng = 768;
        protected static int soLuongAnh = 64;
        /// <summary>
        /// Indexed by score 0 to 9. The default branch of tiLeThangThua sums every entry below the
        /// hand's score to count the hands it beats.
        /// </summary>
        protected static int[] soLuongBaiCoDiemSo = new int[] { 2304, 2144, 2096, 2144, 2096, 2144, 2096, 2144, 2096, 2080 };
        /// <summary>
        /// Equals the sum of soLuongBaiCoDiemSo: 2304 + 2144 + … + 2080 = 21344.
        /// </summary>
        protected static int tongSoTruongHopDiem = 21344;
        /// <summary>
        /// Converts the environment's bet amount to long so toTatTay can multiply it by 5, 20 or
        /// 100 without int overflow.
        /// </summary>
        protected static long soTienCuoc
        {
            get
            {
                return (long)_env.GetThongSoVanBai.SoTienCuoc;
            }
        }

        public AIPhi(Enviroment env, int index) : base(env, index)
        {

        }
        public static void tinhTiLeThang(HitCard bais)
        {
        }


        /// <summary>
        /// The pipeline is tiLeThangThua first, then score dispatch. The special hands ignore the
        /// loss share, and the other scores are routed only by it.
        /// </summary>
        public override HitType Hit(ObscuredVector3 bais)
        {
            int diemSo = 0;
            int SoLuongBaiThang;
            int SoLuongBaiThua;
            tiLeThangThua(bais, out SoLuongBaiThang, out SoLuongBaiThua);
            diemSo = (int)GameRules.GetScore(bais);
            // This is the fraction of counted hands that beat or tie this one. For score 3, the
            // wins are 2304 + 2144 + 2096 = 6544 and the losses 15645, so tile ≈ 0.705, tileInt =
            // 70, and henXuiThua is chosen.
            float tile = (float)SoLuongBaiThua / (float)(SoLuongBaiThang + SoLuongBaiThua);
            int tileInt = (int)(tile * 100);
            Debug.LogError("_Score = " + diemSo + " Tile = " + tile + " TileInt = " + tileInt + " thang = " + SoLuongBaiThang + " thua = " + SoLuongBaiThua);
            switch (diemSo)
            {
                case 13:
                    Debug.LogError("Sap!");
                    return sap(tileInt);
                case 12:
                    Debug.LogError("Lieng!");
                    return lieng(tileInt);
                case 11:
                    Debug.LogError("Anh!");
                    return anh(tileInt);
                default:
                    // The thresholds are checked in ascending order, so each branch covers a
                    // half-open band. For score 9, tile = 2925 / 22189 ≈ 0.132, which lands in
                    // chacThang with tileInt 13.
                    if (tile < 0.15f)
                    {
                        Debug.LogError("Chac Thang!");
                        return chacThang(tileInt);
                    }

                    else if (tile < 0.3f)
                    {
                        Debug.LogError("Bai co the thang!");
                        return baiCoTheThang(tileInt);
                    }
                    else if (tile < 0.5f)
                    {
                        Debug.LogError("Hen Xui thang!");
                        return henXuiThang(tileInt);
                    }
                    else if (tile < 0.75f)
                    {
                        Debug.LogError("Hen Xui Thua!");
                        return henXuiThua(tileInt);
                    }
                    else
                    {
                        Debug.LogError("Chac Thua!");
                        return chacThua(tileInt);
                    }
            }
        }

        /// <summary>
        /// With chance tile% twice in a row, it returns a TO of 1. Otherwise a fresh roll sizes the
        /// raise: below to1 gives 5×, below to2 gives 20×, and anything else 100× soTienCuoc. With
        /// tile = 0 the first roll never passes, so toTatTay(0, 85, 95) gives 85% 5×, 10% 20× and
        /// 5% 100×.
        /// </summary>
        public static HitType toTatTay(int tile, int to1 = 40, int to2 = 70)
        {
            if (randomInt() < tile)
            {
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 1);
                }
                else
                {
                    int ra = randomInt();
                    if (ra < to1)
                        return new HitType(ActionHit.TO, 5 * soTienCuoc);
                    else if (ra < to2)
                        return new HitType(ActionHit.TO, 20 * soTienCuoc);
                    else return new HitType(ActionHit.TO, 100 * soTienCuoc);
                }
            }
            else
            {
                int ra = randomInt();
                if (ra < to1)
                    return new HitType(ActionHit.TO, 5 * soTienCuoc);
                else if (ra < to2)
                    return new HitType(ActionHit.TO, 20 * soTienCuoc);
                else return new HitType(ActionHit.TO, 100 * soTienCuoc);
            }
        }

        /// <summary>
        /// tile is the loss percentage, so a low value makes UP rare. For tile 13, UP needs three
        /// passing rolls (≈0.22%). Otherwise a TO of 0 comes with 26% chance, and the rest goes to
        /// toTatTay(4, 60, 80).
        /// </summary>
        public static HitType chacThang(int tile)
        {
            if (randomInt() < tile)
            {
                if (randomInt() < tile)
                {
                    if (randomInt() < tile)
                    {
                        return new HitType(ActionHit.UP, -1);
                    }
                    return new HitType(ActionHit.TO, 0);
                }
                else if (randomInt() < tile * 2)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                else return toTatTay(4, 60, 80);
            }
            else
            {
                if (randomInt() < tile * 2)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(4, 60, 80);
            }
        }

        public static HitType baiCoTheThang(int tile)
        {
            // Integer halving, e.g. 25 → 12. The 3× check below then tests against 36.
            tile = tile / 2;
            if (randomInt() < tile)
            {
                if (randomInt() < tile)
                {
                    if (randomInt() < tile)
                    {
                        return new HitType(ActionHit.UP, -1);
                    }
                    return new HitType(ActionHit.TO, 0);
                }
                else if (randomInt() < tile * 3)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                else return toTatTay(2, 70, 90);
            }
            else
            {
                if (randomInt() < tile * 3)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(2, 40, 70);
            }

        }

        /// <summary>
        /// For tile 40: UP 40%, first TO 0 check 0.6 × 0.4 = 24%, second 0.6 × 0.6 × 0.4 = 14.4%,
        /// and the remaining 21.6% goes to toTatTay(1, 80, 95).
        /// </summary>
        public static HitType henXuiThang(int tile)
        {
            if (randomInt() < tile)
            {
                return new HitType(ActionHit.UP, -1);
            }
            else
            {
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(1, 80, 95);
            }
        }

        /// <summary>
        /// Two UP rolls come before two TO 0 rolls. For tile 70, UP is returned 70% + 0.3 × 70% =
        /// 91% of the time, and only 0.3⁴ ≈ 0.81% reaches toTatTay.
        /// </summary>
        public static HitType henXuiThua(int tile)
        {
            if (randomInt() < tile)
            {
                return new HitType(ActionHit.UP, -1);
            }
            else
            {
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.UP, -1);
                }
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(0, 85, 95);
            }
        }

        /// <summary>
        /// Three UP rolls, so for tile 80 the chance of UP is 1 − 0.2³ = 99.2%. The final
        /// toTatTay(0, 90, 98) never returns amount 1.
        /// </summary>
        public static HitType chacThua(int tile)
        {
            if (randomInt() < tile)
            {
                return new HitType(ActionHit.UP, -1);
            }
            else
            {
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.UP, -1);
                }
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.UP, -1);
                }
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(0, 90, 98);
            }
        }

        /// <summary>
        /// Uses fixed percentages: a TO of 0 with 10% chance, otherwise a raise from toTatTay(15,
        /// 40, 80). It has no UP path.
        /// </summary>
        public static HitType sap(int tile)
        {
            if (randomInt() < 10)
            {
                return new HitType(ActionHit.TO, 0);
            }
            else
            {
                return toTatTay(15, 40, 80);
            }
        }
        /// <summary>
        /// UP needs two 1% rolls (0.01%). Otherwise both paths split between a TO of 0 (10% inner,
        /// 15% outer) and toTatTay(10, 60, 85).
        /// </summary>
        public static HitType lieng(int tile)
        {
            if (randomInt() < 1)
            {
                if (randomInt() < 1)
                {
                    return new HitType(ActionHit.UP, -1);
                }
                else
                {
                    if (randomInt() < 10)
                    {
                        return new HitType(ActionHit.TO, 0);
                    }
                    else return toTatTay(10, 60, 85);
                }
            }
            else
            {
                if (randomInt() < 15)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(10, 60, 85);
            }
        }
        /// <summary>
        /// Mirrors lieng with looser odds: UP needs two 2% rolls (0.04%). A TO of 0 has 20% chance,
        /// and everything else goes to toTatTay(5, 60, 95).
        /// </summary>
        public static HitType anh(int tile)
        {
            if (randomInt() < 2)
            {
                if (randomInt() < 2)
                {
                    return new HitType(ActionHit.UP, -1);
                }
                else
                {
                    if (randomInt() < 20)
                    {
                        return new HitType(ActionHit.TO, 0);
                    }
                    return toTatTay(5, 60, 95);
                }
            }
            else
            {
                if (randomInt() < 20)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(5, 60, 95);
            }
        }

        /// <summary>
        /// Callers read the result as a roll from 0 to 99, so "randomInt() &lt; p" is treated as a
        /// p-percent chance; p = 0 never passes.
        /// </summary>
        public static int randomInt()
        {
            return rd.Next(0, 100);
        }


        public static void tiLeThangThua(ObscuredVector3 baiTinh, out int soLuongBaiThang, out int soLuongBaiThua)
        {
            // Both counts are reset before the switch, so each out value is assigned on every path
            // through the switch.
            soLuongBaiThang = 0;
            soLuongBaiThua = 0;
            // Highest card index of the three; maLon / 4 is its rank.
            int maLon = ((int)baiTinh.x > (int)baiTinh.y) ? (int)baiTinh.x : (int)baiTinh.y;
            maLon = (maLon > (int)baiTinh.z) ? maLon : (int)baiTinh.z;
            int diemSo = (int)GameRules.GetScore(baiTinh);
            switch (diemSo)
            {
                case 13:
                    {
                        Debug.LogError("Sap " + maLon);
                        // This is the number of ranks above the trips rank. For maLon 20 (rank 5)
                        // there are 7 losses and 12 − 7 + 21344 + 64 + 768 = 22181 wins.
                        soLuongBaiThua = 12 - (maLon / 4);
                        soLuongBaiThang = 12 - soLuongBaiThua + tongSoTruongHopDiem + soLuongAnh + soLuongLieng;
                        break;
                    }
                case 12:
                    {
                        Debug.LogError("Lieng" + maLon);
                        // Counts indices above the top card, i.e. 51 - maLon, weighted 16 each. For
                        // maLon=30: 21 × 16 = 336 losses, 768 - 336 + 21344 + 64 wins, and then +13
                        // trips.
                        for (int j = 0; j < 52; j++)
                        {
                            if (j > maLon)
                            {
                                soLuongBaiThua = soLuongBaiThua + 1;
                            }
                        }
                        soLuongBaiThua = soLuongBaiThua * 16;
                        soLuongBaiThang = soLuongLieng - soLuongBaiThua + tongSoTruongHopDiem + soLuongAnh;
                        soLuongBaiThua = soLuongBaiThua + soLuongSap;
                        break;
                    }
                case 11:
                    {
                        Debug.LogError("Anh" + maLon);
                        for (int i = 0; i < 52; i++)
                        {
                            if (i > maLon)
                            {
                                soLuongBaiThua = soLuongBaiThua + 1;
                            }
                        }
                        // For maLon=49: 2 × 16 = 32 losses within the 64, and all lieng and trips
                        // are added as losses.
                        soLuongBaiThua = soLuongBaiThua * 16;
                        // Continuing maLon=49: 64 − 32 + 21344 = 21376 wins, and 32 + 768 + 13 =
                        // 813 losses.
                        soLuongBaiThang = soLuongAnh - soLuongBaiThua + tongSoTruongHopDiem;
                        soLuongBaiThua = soLuongBaiThua + soLuongLieng + soLuongSap;
                        break;
                    }
                default:
                    {
                        Debug.LogError("Diem = " + diemSo);
                        // Only scores below diemSo count as wins, so equal scores go to losses.
                        // For diemSo 0 the loop does nothing and every hand counts as a loss.
                        for (int i = 0; i < diemSo; i++)
                        {
                            soLuongBaiThang += soLuongBaiCoDiemSo[i];
                        }
                        // For diemSo 3: 21344 − 6544 + 64 + 768 + 13 = 15645.
                        soLuongBaiThua = tongSoTruongHopDiem - soLuongBaiThang + soLuongAnh + soLuongLieng + soLuongSap;
                        break;
                    }

            }
        }

        public static void createDictionary()
        {
            Debug.LogError("Sap Count = " + 13);
            // The start time is captured once and logged in place of an elapsed time.
            float tgBat_Dau = Time.time;
            Debug.LogError(Time.time);
            List<Vector3> doliengs = new List<Vector3>();
            // Enumerates runs of three consecutive ranks from i to i + 2, for i = 0 to 10, with 4
            // suits per card: 11 × 64 = 704 triples. Each is stored lowest index first.
            for (int i = 0; i < 11; ++i)
            {
                for (int j = 0; j < 4; ++j)
                {
                    for (int k = (i + 1) * 4; k < (i + 2) * 4; ++k)
                    {
                        for (int l = (i + 2) * 4; l < (i + 3) * 4; ++l)
                        {
                            doliengs.Add(new Vector3(i * 4 + j, k, l));
                        }
                    }
                }
            }
            Vector3 temVec = new Vector3(0, 4, 8);
            // (0, 4, 8) is the first entry added, with i = 0, j = 0, k = 4 and l = 8.
            Debug.LogError("Test has: " + doliengs.Contains(temVec));
            // Adds the rank 11-12-0 combinations, stored lowest card first.
            for (int i = 44; i < 48; ++i)
            {
                for (int j = 48; j < 52; ++j)
                {
                    for (int k = 0; k < 4; ++k)
                    {
                        doliengs.Add(new Vector3(k, i, j));
                    }
                }
            }
            Debug.LogError("Lieng Count = " + doliengs.Count + " Time Tính = " + tgBat_Dau);
            List<Vector3> anhs = new List<Vector3>();
            // Takes one card from each of ranks 10, 11 and 12, giving 64 triples in ascending
            // index order.
            for (int i = 40; i < 44; ++i)
            {
                for (int j = 44; j < 48; ++j)
                {
                    for (int k = 48; k < 52; ++k)
                    {
                        anhs.Add(new Vector3(i, j, k));
                    }
                }
            }
            Debug.LogError("Lieng Count = " + anhs.Count + " Time Tính = " + tgBat_Dau);
            Debug.LogError("Tong truong hop: " + (anhs.Count + doliengs.Count + 13));
            // One bucket per score 0 to 9, filled by the loop below.
            List<List<Vector3>> bais = new List<List<Vector3>>()
        {
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>(),
            new List<Vector3>()
        };
            {

                int tongDiemSo = 0;

                Vector3 temp = Vector3.zero;
                // Because i < j < k, each unordered triple is visited once, in the same ascending
                // order as the stored lieng and anh entries. That is what makes the Contains
                // checks match.
                for (int i = 0; i < 52; ++i)
                {
                    for (int j = i + 1; j < 52; ++j)
                    {
                        for (int k = j + 1; k < 52; ++k)
                        {
                            // Skips triples where all three cards share a rank. Those are the
                            // trips counted separately.
                            if ((i / 4 == j / 4) && (j / 4 == k / 4))
                            {
                                continue;
                            }
                            // temp is reused, but Vector3 is a struct, so Add stores a copy and
                            // later writes don't alter entries already added.
                            temp.x = i;
                            temp.y = j;
                            temp.z = k;
                            if (anhs.Contains(temp) || doliengs.Contains(temp))
                            {
                                continue;
                            }
                            // Indices 40 and above count 0, and the rest count index / 4. For
                            // example, (5, 17, 41) gives 1 + 4 + 0 = 5, which goes to bucket 5.
                            tongDiemSo = ((i >= 40 ? 0 : i / 4) + (j >= 40 ? 0 : j / 4) + (k >= 40 ? 0 : k / 4)) % 10;
                            bais[tongDiemSo].Add(temp);
                        }
                    }

                }
                // Logs each bucket's size. These are the sizes the soLuongBaiCoDiemSo table is
                // compared against by reading the log.
                for (int i = 0; i < bais.Count; ++i)
                {
                    Debug.LogError("So luong so " + i + " = " + bais[i].Count);
                }
            }
        }
    }
}
