/*
 * Settles each seat's coins after a round from its rank and bet. The seats ranked 1 share the sum
 * of all bets equally. Then any other seat whose bet, divided among the winners, exceeds a
 * winner's own bet gets the excess back from that winner. The constructor keeps the objects passed
 * in, and TinhXuFinish reads seats 0 to SoNguoiChoi − 1, so both dictionaries need every such key.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Lieng
{
    public class TinhXu
    {

        private readonly ThongSoVanBai _thongSoVanBai;
        private readonly List<ThongTinNguoiChoi> _thongTinNguoiChoi = new List<ThongTinNguoiChoi>();
        private readonly Dictionary<int, int> _danhSachXepHang = new Dictionary<int, int>();
        private readonly Dictionary<int, long> _danhSachTienCuoc = new Dictionary<int, long>();
        public TinhXu(ThongSoVanBai tsvb, List<ThongTinNguoiChoi> ttnc, Dictionary<int, int> dsxh, Dictionary<int, long> dstc)
        {
            _thongSoVanBai = tsvb;
            _thongTinNguoiChoi = ttnc;
            _danhSachXepHang = dsxh;
            _danhSachTienCuoc = dstc;
        }
        public List<ObscuredLong> TinhXuFinish()
        {
            ObscuredLong[] dsXuThang = new ObscuredLong[_thongSoVanBai.SoNguoiChoi];
            for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                dsXuThang[i] = 0;
            }
            // With fewer than two players every entry stays 0.
            if (_thongSoVanBai.SoNguoiChoi >= 2) //Kiem tra nguoi choi tu 2 tro len
            {
                ObscuredLong tongSoTienCuoc = 0;
                ObscuredInt soNguoiXepHangMot = 0;
                ObscuredInt phanTramTraLoi = 0;
                //Cong tong so xu dat
                for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                {
                    if (_danhSachXepHang[i] == 1)
                    {
                        soNguoiXepHangMot++;
                    }
                }
                for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                {
                    tongSoTienCuoc += _danhSachTienCuoc[i];
                }
                //end cong tong
                for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                {
                    if (_danhSachXepHang[i] == 1) // Xem nguoi choi nao nhat bai thang
                    {
                        // Integer division drops any remainder; e.g. a 1000 pot and 3 winners give
                        // 333 each. The divisor is at least 1 here, since this seat itself is
                        // ranked 1.
                        dsXuThang[i] = tongSoTienCuoc / soNguoiXepHangMot; //tong thang dau
                        for (var j = 0; j < _thongSoVanBai.SoNguoiChoi; j++)
                        {
                            // Example with one winner: the winner bets 100 and a loser bets 300,
                            // so the pot is 400; the loser gets 300 − 100 = 200 back and the
                            // winner keeps 200.
                            if (_danhSachXepHang[j] != 1 && _danhSachTienCuoc[j] / soNguoiXepHangMot > _danhSachTienCuoc[i])
                            {
                                dsXuThang[j] += _danhSachTienCuoc[j] / soNguoiXepHangMot - _danhSachTienCuoc[i];
                                dsXuThang[i] -= _danhSachTienCuoc[j] / soNguoiXepHangMot - _danhSachTienCuoc[i];
                                Debug.Log("Player -" + i + "- dat it phai hoan lai Player -" + j + "- Xu:" + dsXuThang[j]);
                                //If dat ntn thi tra lại
                            }
                        }
                    }
                }
            }
            else
                dsXuThang[0] = 0;
            return new List<ObscuredLong>(dsXuThang);
        }
    }
}
