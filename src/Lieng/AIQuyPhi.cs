/*
 * Chooses a bot's move and keeps hand-count tables for odds. Hit reads each player's last HitType
 * from the shared _env, rolls percentages with randomInt, and returns UP with -1 or TO with an
 * amount in multiples of the round stake; many branches defer to danhNghienTuc, which decides from
 * hand score alone. The static helpers from chacThang to anh are probability ladders that mostly
 * end in toTatTay to size a raise. tiLeThangThua turns a hand into win and loss counts, and
 * createDictionary enumerates three-card combinations and logs counts.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Lieng
{
    public class AIQuyPhi : AIBase
    {
        /// <summary>
        /// Index of the player whose last action steers Hit: 1 for the bot at index 0, otherwise
        /// left at 0.
        /// </summary>
        int _doiThuChinh;
        /// <summary>
        /// A rival bet of at least this many stakes (xuCuoc / soTienCuoc) sends Hit to the
        /// large-bet branch.
        /// </summary>
        int _mucChoiLon = 5;
        /// <summary>
        /// Doubles every divisor in Hit's random raise sizes, roughly halving them.
        /// </summary>
        int _heSoChia = 2;

        /// <summary>
        /// Fixed counts used by tiLeThangThua. soLuongLieng (704 + 64) and soLuongAnh (4 * 4 * 4)
        /// equal the list sizes createDictionary builds, and the ten per-score counts sum to
        /// tongSoTruongHopDiem, 21344.
        /// </summary>
        protected static int soLuongSap = 13;
        protected static int soLuongLieng = 768;
        protected static int soLuongAnh = 64;
        protected static int[] soLuongBaiCoDiemSo = new int[] { 2304, 2144, 2096, 2144, 2096, 2144, 2096, 2144, 2096, 2080 };
        protected static int tongSoTruongHopDiem = 21344;

        public AIQuyPhi(Enviroment env, int index): base(env, index)
        {
            if (index == 0)
            {//Là robot đầu tiên, đánh theo người đánh đầu tiên
                _doiThuChinh = 1;

            }
        }

        /// <summary>
        /// Read from the shared _env on every access, so bet sizes follow the current round's
        /// stake.
        /// </summary>
        protected static long soTienCuoc { get { return _env.GetThongSoVanBai.SoTienCuoc; } }

        public static void tinhTiLeThang(HitCard bais)
        {
            
        }

        public override HitType Hit(ObscuredVector3 bais)
        {
            // Hand score from GameRules; the branches below compare it against thresholds such as
            // 4, 6, 7 and 8.
            int realScore = (int)GameRules.GetScore(bais);
            bool isNguoiTo = false;

            // One pass over all players' last actions counts those still on WAIT and notes whether
            // anyone chose TO; null entries are skipped.
            int soNguoiChuaChoi = 0;
            for (int i = 0; i < _env.PlayerHitType.Count; i++)
            {
                if (_env.PlayerHitType[i] == null) continue;
                if (_env.PlayerHitType[i].action == ActionHit.WAIT) soNguoiChuaChoi++;
                if (_env.PlayerHitType[i].action == ActionHit.TO) isNguoiTo = true;
            }
            // Becomes the player count minus the waiters, so 6 players with 2 waiting gives 4;
            // null entries fall on the non-waiting side.
            soNguoiChuaChoi = _env.GetThongSoVanBai.SoNguoiChoi - soNguoiChuaChoi;

            // The bot's own slot is null until it has acted once, which selects this branch.
            if (_env.PlayerHitType[_index] == null)
            { // lượt đánh đầu tiên
                if (isNguoiTo)
                { //Có người Tố
                    // The UP chance rises as the score falls: score 3 needs a roll below 90, and
                    // score 0 needs one below 120, which every roll meets.
                    if (realScore < 4 && randomInt() < 80 + (4 - realScore) * 10)
                    {
                        if (Const.ThanhDebug) Debug.LogWarning("Null + Score < 5");
                        return new HitType(ActionHit.UP, -1);
                    }
                    // Probe raise: randomInt() / 30 with _heSoChia at 2 gives 0 to 3 stakes, so a
                    // zero amount is possible.
                    if (Const.ThanhDebug) Debug.LogWarning("Null + Tham do");
                    //Tham do
                    return new HitType(ActionHit.TO, (randomInt() / (15 * _heSoChia)) * soTienCuoc);
                }
                else
                { // Chưa ai Tố
                    // A score above 7 raises on 80% of rolls, sized randomInt() / 18, which is 0
                    // to 5 stakes.
                    if (realScore > 7 && randomInt() < 80)
                    { //Là bài đẹp, to
                        if (Const.ThanhDebug) Debug.LogWarning("Null + > 7 => to");
                        return new HitType(ActionHit.TO, (randomInt() / (9 * _heSoChia)) * soTienCuoc);
                    }
                    else if (soNguoiChuaChoi < (_env.GetThongSoVanBai.SoNguoiChoi / 2))
                    {
                        // This branch and the default both return TO with 0, so the player count
                        // only changes the debug message.
                        if (Const.ThanhDebug) Debug.LogWarning("Null + soPlayer < 4 => Theo");
                        return new HitType(ActionHit.TO, 0);
                    }
                    else
                    {
                        if (Const.ThanhDebug) Debug.LogWarning("Null + mat dinh");
                        return new HitType(ActionHit.TO, 0);
                    }
                }
            }
            else
            {  //Lượt đánh thứ 2 trở đi
                // A bot whose last action was a nonzero TO re-raises 0 to 4 stakes on 10% of rolls
                // before looking at the rival.
                if (_env.PlayerHitType[_index].action == ActionHit.TO
                   && _env.PlayerHitType[_index].xuCuoc != 0
                   &&  randomInt() < 10)
                {
                    if (Const.ThanhDebug) Debug.LogWarning("Skill Rung cay doa khi, TO -> To");
                    return new HitType(ActionHit.TO, (randomInt() / (10 * _heSoChia)) * soTienCuoc);
                }

                // The rival has not acted yet. If someone chose TO, a score above 8 raises 0 to 3
                // stakes, and otherwise half of rolls give UP and the rest TO with 0.
                if (_env.PlayerHitType[_doiThuChinh] == null)
                {
                    if (isNguoiTo)
                    { //Là người tố
                        if (realScore > 8) return new HitType(ActionHit.TO, (randomInt() / (15 * _heSoChia)) * soTienCuoc);
                        else if (randomInt() < 50)
                        {
                            return new HitType(ActionHit.UP, -1);
                        }
                        return new HitType(ActionHit.TO, 0);
                    }
                    return new HitType(ActionHit.TO, 0);
                }

                // Against a TAT_TAY rival, 10% of rolls raise 0 to 6 stakes and the rest defer to
                // danhNghienTuc.
                if (_env.PlayerHitType[_doiThuChinh].action == ActionHit.TAT_TAY)
                {
                    if(randomInt() < 10)
                    {
                        return new HitType(ActionHit.TO, (randomInt() / (8 * _heSoChia)) * soTienCuoc);
                    }
                    if (Const.ThanhDebug) Debug.LogWarning("Doi thu chinh Tat Tay");
                    return danhNghienTuc(bais);
                }

                if (_env.PlayerHitType[_doiThuChinh].action == ActionHit.TO)
                {
                    if (randomInt() < 10)
                    {
                        return new HitType(ActionHit.TO, (randomInt() / (8 * _heSoChia)) * soTienCuoc);
                    }
                    // Integer division: with a stake of 100, a rival bet of 500 gives 5 and plays
                    // by hand strength, while 499 gives 4 and takes the smaller branch.
                    if (_env.PlayerHitType[_doiThuChinh].xuCuoc / soTienCuoc >= _mucChoiLon)
                    {
                        if (Const.ThanhDebug) Debug.LogWarning("Doi thu To");
                        return danhNghienTuc(bais);
                    }
                    else
                    {
                        // Below the large-bet mark, a score above 8 raises 0 to 5 stakes;
                        // otherwise a coin flip picks danhNghienTuc or a raise of 0 to 4 stakes.
                        if (realScore > 8) return new HitType(ActionHit.TO, (randomInt() / (9 * _heSoChia)) * soTienCuoc);
                        if (randomInt() < 50) return danhNghienTuc(bais);
                        return new HitType(ActionHit.TO, (randomInt() / (12 * _heSoChia)) * soTienCuoc);
                    }
                }

                // A THEO rival is handled like TO but without the 10% opening raise; only the last
                // divisor differs (11 instead of 12).
                if (_env.PlayerHitType[_doiThuChinh].action == ActionHit.THEO)
                {
                    if (_env.PlayerHitType[_doiThuChinh].xuCuoc / soTienCuoc >= _mucChoiLon)
                    {
                        return danhNghienTuc(bais);
                    }
                    else
                    {
                        if (realScore > 8) return new HitType(ActionHit.TO, (randomInt() / (9 * _heSoChia)) * soTienCuoc);
                        if (randomInt() < 50) return danhNghienTuc(bais);
                        return new HitType(ActionHit.TO, (randomInt() / (11 * _heSoChia)) * soTienCuoc);
                    }
                }

                // The rival is still waiting. With 5 players the cutoff is 5 / 2 = 2. Below it, a
                // score above 6 gives TO with 0 and lower scores flip between UP and TO with 0;
                // otherwise danhNghienTuc decides.
                if (_env.PlayerHitType[_doiThuChinh].action == ActionHit.WAIT)
                {
                    if (soNguoiChuaChoi < _env.GetThongSoVanBai.SoNguoiChoi / 2)
                    {
                        if (realScore > 6)
                        {
                            return new HitType(ActionHit.TO, 0);
                        }
                        else
                        {
                            return (randomInt() >= 50) ? new HitType(ActionHit.UP, -1) : new HitType(ActionHit.TO, 0);
                        }
                    }
                    else
                    {
                        return danhNghienTuc(bais);
                    }

                }
            }

            // Reached only when the rival's action matches none of the cases above (it folded);
            // the bot then plays by hand strength.
            return danhNghienTuc(bais);
        }

        /// <summary>
        /// Decides by score alone: above 10 it raises rd.Next(5, 10) stakes, 9 raises rd.Next(3,
        /// 5), 8 raises rd.Next(1, 3), and 7 returns TO with 0.
        /// </summary>
        HitType danhNghienTuc(ObscuredVector3 bais)
        {
            int realScore = (int)GameRules.GetScore(bais);
            if (realScore > 10)
            {
                return new HitType(ActionHit.TO, rd.Next(5, 10) * soTienCuoc);
            }
            else if (realScore == 9)
            {
                return new HitType(ActionHit.TO, rd.Next(3, 5) * soTienCuoc);
            }
            else if (realScore == 8)
            {
                return new HitType(ActionHit.TO, rd.Next(1, 3) * soTienCuoc);
            }
            else if (realScore == 7)
            {
                return new HitType(ActionHit.TO, 0);
            }
            else
            {
                // Scores 0 to 6 and 10 reach here. A roll below score * 10 gives TO with 0, so
                // score 4 has a 40% chance and score 10 succeeds on every roll; otherwise the
                // result is UP.
                if (randomInt() < realScore * 10)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                else
                {
                    return new HitType(ActionHit.UP, -1);
                }
            }
        }

        /// <summary>
        /// Sizes a raise. Two rolls both below tile return TO with 1. A first pass with a failed
        /// second roll gives randomInt() / 100, / 50 or / 30 stakes (0, 0 to 1, or 0 to 3), picked
        /// by mucTo against to1 and to2.
        /// </summary>
        public static HitType toTatTay(int tile, int to1 =40, int to2 = 70)
        {
            //Theo ti le ban dau
            if (randomInt() < tile)
            {
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 1);
                }
                int mucTo = randomInt();
                if (mucTo < to1)
                {   //Tố nhỏ
                    return new HitType(ActionHit.TO, (randomInt() / 100) * soTienCuoc);
                }
                else if (mucTo < to2)
                {   //Tố vừa
                    return new HitType(ActionHit.TO, (randomInt() / 50) * soTienCuoc);
                }
                else
                {   //Tố Mạnh
                    return new HitType(ActionHit.TO, (randomInt() / 30) * soTienCuoc);
                }
            }
            else
            {
                // When the first roll fails, fixed sizes apply: with to1 60 and to2 85, a mucTo of
                // 70 lands in the middle band and bets 20 stakes.
                int mucTo = randomInt();
                if (mucTo < to1)
                {   //Tố nhỏ
                    return new HitType(ActionHit.TO, 5 * soTienCuoc);
                }
                else if (mucTo < to2)
                {   //Tố vừa
                    return new HitType(ActionHit.TO, 20 * soTienCuoc);
                }
                else
                {   //Tố Mạnh
                    return new HitType(ActionHit.TO, 100 * soTienCuoc);
                }
            }
        }

        /// <summary>
        /// A ladder of rolls against tile. Three passes give UP, and two passes then a fail give TO
        /// with 0. Otherwise a roll below 2 * tile gives TO with 0, and failing that toTatTay(4,
        /// 60, 80) decides. With tile 10, UP comes on about 0.1% of calls.
        /// </summary>
        public static HitType chacThang(int tile)
        {
            //Theo ti le ban dau
            if (randomInt() < tile)
            {
               if (randomInt() < tile)
                {
                    if (randomInt() < tile)
                    {
                        return new HitType(ActionHit.UP, -1);
                    }
                    else
                    {//Theo
                        return new HitType(ActionHit.TO, 0);
                    }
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
            else
            {
               if (randomInt() < tile * 2)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(4, 60, 80);
            }
        }

        /// <summary>
        /// Same ladder, but tile is halved first (integer division, so 5 becomes 2) and the
        /// TO-with-0 check uses 3 * tile. The fallback is toTatTay(2, 70, 90) after one pass and
        /// toTatTay(2, 40, 70) when the first roll fails.
        /// </summary>
        public static HitType baiCoTheThang(int tile)
        {
            tile = tile / 2;
            //Theo ti le ban dau
            if (randomInt() < tile)
            {
                if (randomInt() < tile)
                {
                    if (randomInt() < tile)
                    {
                        return new HitType(ActionHit.UP, -1);
                    }
                    else
                    {//Theo
                        return new HitType(ActionHit.TO, 0);
                    }
                }
                else
                {
                    if (randomInt() < 3 * tile)
                    {
                        return new HitType(ActionHit.TO, 0);
                    }
                    return toTatTay(2, 70, 90);
                }
            }
            else
            {
                if (randomInt() < 3 * tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(2, 40, 70);
            }
        }

        /// <summary>
        /// UP comes on the first passing roll, so tile 20 gives UP on about 20% of calls. Two more
        /// independent rolls can each give TO with 0 before toTatTay(1, 80, 95) decides.
        /// </summary>
        public static HitType henXuiThang(int tile)
        {
            //Theo ti le ban dau
            if (randomInt() < tile)
            {
                return new HitType(ActionHit.UP, -1);
            }
            else if (randomInt() < tile)
            {
                return new HitType(ActionHit.TO, 0);
            }
            else
            {
                if (randomInt() < tile)
                {
                    return new HitType(ActionHit.TO, 0);
                }
                return toTatTay(1, 80, 95);
            }
        }

        /// <summary>
        /// Two independent chances at UP, then two at TO with 0, then toTatTay with tile 0. Since
        /// no roll is below 0, that call always uses fixed sizes with thresholds 85 and 95.
        /// </summary>
        public static HitType henXuiThua(int tile)
        {
            //Theo ti le ban dau
            if (randomInt() < tile)
            {
                return new HitType(ActionHit.UP, -1);
            }
            else if (randomInt() < tile)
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
                return toTatTay(0, 85, 95);
            }
        }

        /// <summary>
        /// Three chances at UP and two at TO with 0, then toTatTay(0, 90, 98): 5 stakes on rolls
        /// below 90, 20 below 98, else 100.
        /// </summary>
        public static HitType chacThua(int tile)
        {
            //Theo ti le ban dau
            if (randomInt() < tile)
            {
                return new HitType(ActionHit.UP, -1);
            }
            else if (randomInt() < tile)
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
                return toTatTay(0, 90, 98);
            }
        }

        /// <summary>
        /// 10% of rolls return TO with 0; the rest go to toTatTay(15, 40, 80).
        /// </summary>
        public static HitType sap(int tile)
        {
            if(randomInt() < 10)
            {
                return new HitType(ActionHit.TO, 0);
            }
            return toTatTay(15, 40, 80);
        }

        /// <summary>
        /// A roll below 1 (1%) opens a branch with a further 1% UP chance; otherwise 15% of rolls
        /// give TO with 0. Both paths mostly end in toTatTay(10, 60, 85).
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
                    if(randomInt() < 10)
                    {
                        return new HitType(ActionHit.TO, 0);
                    }
                    return toTatTay(10, 60, 85);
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
        /// Same shape as lieng with 2% gates, a 20% chance of TO with 0, and toTatTay(5, 60, 95).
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
        /// Roll used by every decision here; thresholds against it are read as percentages.
        /// </summary>
        public static int randomInt()
        {
            return rd.Next(0, 100);
        }

        /// <summary>
        /// Fills win and loss counts for baiTinh from the fixed tables. maLon is the highest card
        /// code of the three.
        /// </summary>
        public static void tiLeThangThua(ObscuredVector3 baiTinh, out int soLuongBaiThang, out int soLuongBaiThua)
        {
            soLuongBaiThang = 0;
            soLuongBaiThua = 0;
            int maLon = (int)(baiTinh.x > baiTinh.y ? baiTinh.x : baiTinh.y);
            maLon = (int)(maLon > baiTinh.z ? maLon : baiTinh.z);
            int diemSo = (int)GameRules.GetScore(baiTinh);
            switch (diemSo)
            {
                case 13:
                    Debug.LogError("Sap " + maLon);
                    // One losing hand per higher rank: maLon 51 gives 12 - 12 = 0 losses and 12 +
                    // 21344 + 64 + 768 = 22188 wins.
                    soLuongBaiThua = 12 - maLon / 4;
                    soLuongBaiThang = 12 - soLuongBaiThua + tongSoTruongHopDiem + soLuongAnh + soLuongLieng;
                    break;
                case 12:
                    Debug.LogError("Lieng" + maLon);
                    // Counts codes above maLon (51 - maLon) and multiplies by 16. maLon 20 gives
                    // 31 * 16 = 496 losses, 768 - 496 + 21344 + 64 = 21680 wins, and 509 losses
                    // once soLuongSap is added.
                    for (int j = 0; j < 52; j++)
                    {
                        if (j > maLon) soLuongBaiThua = soLuongBaiThua + 1;
                    }
                    soLuongBaiThua = soLuongBaiThua * 16;
                    soLuongBaiThang = soLuongLieng - soLuongBaiThua + tongSoTruongHopDiem + soLuongAnh;
                    soLuongBaiThua = soLuongBaiThua + soLuongSap;
                    break;
                case 11:
                    Debug.LogError("Anh" + maLon);
                    // Same counting as the case above, but the wins start from soLuongAnh, and all
                    // lieng and sap hands count as losses.
                    for (int j = 0; j < 52; j++)
                    {
                        if (j > maLon) soLuongBaiThua = soLuongBaiThua + 1;
                    }
                    soLuongBaiThua = soLuongBaiThua * 16;
                    soLuongBaiThang = soLuongAnh - soLuongBaiThua + tongSoTruongHopDiem;
                    soLuongBaiThua = soLuongBaiThua + soLuongLieng + soLuongSap;
                    break;
                default:
                    Debug.LogError("Diem = " + diemSo);
                    // Wins are the counts for scores below diemSo. diemSo 2 gives 2304 + 2144 =
                    // 4448 wins and 21344 - 4448 + 64 + 768 + 13 = 17741 losses.
                    for (int i = 0; i < diemSo; i++)
                    {
                        soLuongBaiThang = soLuongBaiThang + soLuongBaiCoDiemSo[i];
                    }
                    soLuongBaiThua = (tongSoTruongHopDiem - soLuongBaiThang) + soLuongAnh + soLuongLieng + soLuongSap;
                    break;
            }
        }

        /// <summary>
        /// Logs only: builds the lieng and anh lists, buckets every other three-card combination by
        /// score, and logs the bucket sizes; nothing is stored or returned.
        /// </summary>
        public static void createDictionary()
        {
            Debug.LogError("Sap Count = " + 13);

            var tempTimeMark = Time.time;

            Debug.LogError(Time.time);
            List<Vector3> liengs = new List<Vector3>();
            // Card code c has rank c / 4. For each start rank i from 0 to 10, the cards come from
            // ranks i, i+1 and i+2 in any suits, giving 11 * 4 * 4 * 4 = 704 entries in ascending
            // code order.
            for (int i = 0; i < 11; i++)
                for (int j = 0; j < 4; j++)
                    for (int y = (i + 1) * 4; y < (i + 2) * 4; y++)
                        for (int z = (i + 2) * 4; z < (i + 3) * 4; z++)
                        {
                            liengs.Add(new Vector3(i * 4 + j, y, z));
                        }

            // (0, 4, 8) is the first entry the loops add, so the log shows True when matched by
            // value.
            Vector3 testHas = new Vector3(0, 4, 8);
            Debug.LogError("Test has: " + liengs.Contains(testHas));

            // Adds the wrap-around straights made of ranks 11, 12 and 0, lowest card first.
            for (int i = 44; i < 48; i++)
                for (int j = 48; j < 52; j++)
                    for (int k = 0; k < 4; k++)
                    {
                        liengs.Add(new Vector3(k, i, j));
                    }

            Debug.LogError("Lieng Count = " + liengs.Count + " Time Tính = " + tempTimeMark);
            List<Vector3> anhs = new List<Vector3>();
            // One card each of ranks 10, 11 and 12: 4 * 4 * 4 = 64 combinations.
            for (int i = 40; i < 44; i++)
                for (int j = 44; j < 48; j++)
                    for (int k = 48; k < 52; k++)
                    {
                        anhs.Add(new Vector3(i, j, k));
                    }
            Debug.LogError("Lieng Count = " + anhs.Count + " Time Tính = " + tempTimeMark);
            Debug.LogError("Tong truong hop: " + (anhs.Count + liengs.Count + 13));

            List<List<Vector3>> baiTheoDiem = new List<List<Vector3>>()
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
                new List<Vector3>(),
            };
            int tongDiemSo = 0;
            Vector3 a = Vector3.zero;
            // x < y < z visits each unordered combination once, in the same ascending order the
            // lists use, so Contains can match them.
            for (int x = 0; x < 52; x++)
            {
                for (int y = x + 1; y < 52; y++)
                {
                    for (int z = y + 1; z < 52; z++)
                    {
                        if (x / 4 == y / 4 && y / 4 == z / 4) continue;//Loại bài A,A,A
                        a.x = x; a.y = y; a.z = z;
                        if (anhs.Contains(a) || liengs.Contains(a) ) continue;
                        // Codes from 40 up count as 0 and others as their rank. Codes 5, 13 and 30
                        // have ranks 1, 3 and 7, so they land in bucket 11 % 10 = 1.
                        tongDiemSo = ((x >= 40 ? 0 : (x / 4)) + (y >= 40 ? 0: (y / 4)) + (z >= 40 ? 0 : (z / 4))) % 10;
                        baiTheoDiem[tongDiemSo].Add(a);
                    }
                }
            }
            for (int i = 0; i < baiTheoDiem.Count; i++)
            {
                Debug.LogError("So luong so " + i + " = " + baiTheoDiem[i].Count);
            }
        }

    }
}
