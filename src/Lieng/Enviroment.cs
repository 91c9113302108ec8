/*
 * Runs one hand of a three-card betting game among AI-driven seats. DanhBai drives it:
 * TruTienCuocDauGame takes the ante from every seat, BatDauVanBai resets per-seat state, gives
 * each seat an AI and deals, then turns rotate and XuLyHitType applies each AI's HitType until
 * betting closes. TinhXepHang compares the hands still in play, and KetThucVanBai settles coins
 * through TinhXu and logs seats with no coins left. Per-seat state lives in dictionaries keyed by
 * seat index 0..SoNguoiChoi-1, and the static first-player seat carries the last winner into the
 * next hand.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Lieng
{
    public class Enviroment
    {
        #region Vaiables

        protected EnviromentType _enviromentType = EnviromentType.Play;

        protected List<ThongTinNguoiChoi> _thongTinNguoiChoi = new List<ThongTinNguoiChoi>();
        /// <summary>
        /// Seat index to that seat's three card indices, sorted ascending after dealing.
        /// </summary>
        protected readonly Dictionary<int, List<int>> _danhSachBaiHienTai = new Dictionary<int, List<int>>();

        /// <summary>
        /// Seat index to rank: 1 for the winner and any seat tied with it, -1 for everyone else.
        /// </summary>
        protected Dictionary<int, int> _danhSachXepHang = new Dictionary<int, int>();
        /// <summary>
        /// True while the seat has not folded; only these seats show cards and are ranked.
        /// </summary>
        protected Dictionary<int, bool> _danhSachTheo = new Dictionary<int, bool>();
        /// <summary>
        /// True while the seat still gets turns; folding, going all in or running out of coins
        /// clears it.
        /// </summary>
        protected Dictionary<int, bool> _danhSachCheck = new Dictionary<int, bool>();
        /// <summary>
        /// Total each seat has put in this hand, starting at the ante.
        /// </summary>
        protected Dictionary<int, long> _soTienCuoc = new Dictionary<int, long>();
        protected Dictionary<int, HitCard> _danhSachHitCard = new Dictionary<int, HitCard>();

        protected List<AIBase> _AIPlayer = new List<AIBase>();
        protected List<HitType> _playerHitType = new List<HitType>();

        protected VanBaiState _trangThaiVanBai;
        protected ThongSoVanBai _thongSoVanBai;
        protected HitType _hanhDongNguoiChoi;

        /// <summary>
        /// Reset to 1 in Init.
        /// </summary>
        protected int _thuTuXepHang = 1;
        protected int _turnCount = 0;
        /// <summary>
        /// Seat that last raised; the betting round closes when the turn comes back to it.
        /// </summary>
        protected int _lastPlayerBet;
        /// <summary>
        /// Highest total any seat has put in this hand; static, so it is shared by every instance.
        /// </summary>
        protected static long _currentCuoc;
        /// <summary>
        /// Count of seats that have not folded.
        /// </summary>
        protected int _soNguoiTheo;
        /// <summary>
        /// Coin change per seat, first the ante, then the settlement from TinhXu.
        /// </summary>
        protected List<ObscuredLong> soXuThayDoi = new List<ObscuredLong>();
        protected TinhXu _tinhXu;

        protected int _roundIndex = 0;

        protected int _currentTurn = 0;

        /// <summary>
        /// Static so the winner stored by TinhXepHang opens the next hand on any instance.
        /// </summary>
        protected static ObscuredInt _nguoiChoiDauTien = 0;

        /// <summary>
        /// Read from Const.ThanhDebug once, when the class is first used.
        /// </summary>
        public static bool SyvazaDebug = Const.ThanhDebug;

        #region Public Properties

        public ThongSoVanBai GetThongSoVanBai => _thongSoVanBai;
        public List<ThongTinNguoiChoi> GetThongTinNguoiChoi => _thongTinNguoiChoi;
        public List<HitType> PlayerHitType => _playerHitType;

        #endregion

        #endregion
        protected Enviroment()
        {
            _thongSoVanBai = new ThongSoVanBai();
        }
        /// <summary>
        /// Uses the given player list itself rather than a copy, so coin changes show up in the
        /// caller's list.
        /// </summary>
        protected Enviroment(ThongSoVanBai thongSo, List<ThongTinNguoiChoi> nc, List<string> aitype)
        {
            _thongSoVanBai = thongSo;
            _thongTinNguoiChoi = nc;
        }

        #region Game

        protected void BatDauVanBai()
        {
            _trangThaiVanBai = VanBaiState.BatDau;
            Init();
            ChiaBai();
        }

        /// <summary>
        /// Gives each seat a random AI. rnd.Next(0, 100) returns 0..99, so 0-69 picks AIQuyPhi,
        /// 70-89 AIPhi and 90-99 AITan, a 70/20/10 split.
        /// </summary>
        protected void Init()
        {
            System.Random rnd = new System.Random();
            int rand = 0;
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                _danhSachBaiHienTai[i] = new List<int>();
                _danhSachXepHang[i] = -1;
                _danhSachTheo[i] = true;
                _danhSachCheck[i] = true;
                // The ante is already counted here because TruTienCuocDauGame took it before this
                // hand began.
                _soTienCuoc[i] = _thongSoVanBai.SoTienCuoc;
                rand = rnd.Next(0, 100);
                if (rand < 70)
                {
                    if (Const.ThanhDebug)
                        Debug.LogWarning(i + " :AIQuyPhi");
                    _AIPlayer.Add(new AIQuyPhi(this, i));
                }
                else if (rand < 90)
                {
                    if (Const.ThanhDebug)
                        Debug.LogWarning(i + " :AIPhi");
                    _AIPlayer.Add(new AIPhi(this, i));
                }
                else
                {
                    if (Const.ThanhDebug)
                        Debug.LogWarning(i + " :AITan");
                    _AIPlayer.Add(new AITan(this, i));
                }
            }

            _thuTuXepHang = 1;

            _soNguoiTheo = _thongSoVanBai.SoNguoiChoi;
            _currentCuoc = _thongSoVanBai.SoTienCuoc;
            _currentTurn = _nguoiChoiDauTien;
            // The round ends when the turn comes back to _lastPlayerBet, so every seat gets a turn
            // first.
            _lastPlayerBet = _nguoiChoiDauTien;

            // Gets the ranking and stake dictionaries now, but TinhXepHang only fills the ranking
            // at the end of the hand, before TinhXu reads the result.
            _tinhXu = new TinhXu(_thongSoVanBai, _thongTinNguoiChoi, _danhSachXepHang, _soTienCuoc);
        }
        /// <summary>
        /// Deals round-robin: card i goes to seat i % SoNguoiChoi, so with 4 seats seat 0 gets deck
        /// positions 0, 4 and 8. The deck must hold 3 * SoNguoiChoi cards, or xaoBai[i] throws.
        /// </summary>
        protected virtual void ChiaBai()
        {
            List<int> xaoBai = XaoBai();
            int soLaBai = _thongSoVanBai.SoNguoiChoi * 3;
            for (int i = 0; i < soLaBai; i++)
            {
                _danhSachBaiHienTai[i % _thongSoVanBai.SoNguoiChoi].Add(xaoBai[i]);
            }

            for (int i = _thongSoVanBai.SoNguoiChoi - 1; i >= 0; i--)
            {
                // Each hand is sorted before its three values are packed into a Vector3 for
                // HitCard, so the ascending order reaches the AI and GameRules.SoSanh.
                _danhSachBaiHienTai[i].Sort();
                List<int> current = _danhSachBaiHienTai[i];
                _danhSachHitCard[i] = new HitCard(i, new Vector3(current[0], current[1], current[2]));
            }
        }

        protected List<int> XaoBai()
        {
            // Card indices run from 0 to soLa-1; the rule setting shrinks the deck to 36.
            int soLa = 52;
            // la 9 113 tro len
            if (ObscuredPrefs.GetInt("luatChoi") == 1)
                soLa = 36;

            List<int> boBai = new List<int>();
            for (int i = 0; i < soLa; i++)
            {
                boBai.Add(i);
            }

            // Each position swaps with a random position at or after it, so every order has the
            // same chance.
            for (int i = 0; i < soLa; i++)
            {
                // The int overload of Range excludes its upper bound, so rand falls in i..soLa-1.
                int rand = UnityEngine.Random.Range(i, soLa);
                int tempGiaTri = boBai[i];
                boBai[i] = boBai[rand];
                boBai[rand] = tempGiaTri;
            }
            return boBai;
        }

        /// <summary>
        /// Has no yield inside the loop, so the whole hand runs in the coroutine's first step.
        /// </summary>
        public virtual IEnumerator DanhBai()
        {
            // Must run before BatDauVanBai because it creates the per-seat slots in _playerHitType
            // that the loop indexes.
            TruTienCuocDauGame(); // tru tien tat ca
            BatDauVanBai();

            while (true)
            {
                // Seats that folded, went all in or ran out of coins are passed over, but the turn
                // still advances past them.
                if (_danhSachCheck[_currentTurn])
                {
                    if (SyvazaDebug) Debug.Log("-------- Den luot nguoi choi: " + _currentTurn);
                    _hanhDongNguoiChoi = _AIPlayer[_currentTurn].Hit(_danhSachHitCard[_currentTurn].ListCard);
                    // HitType is a class, so later changes XuLyHitType makes to _hanhDongNguoiChoi
                    // also show up in this slot.
                    _playerHitType[_currentTurn] = _hanhDongNguoiChoi;
                    XuLyHitType();
                }

                // Pre-increments, then wraps: with 4 seats, turn 3 becomes 4 % 4 = 0.
                _currentTurn = ++_currentTurn % _thongSoVanBai.SoNguoiChoi;

                // With one seat left, the hand ends without a showdown, and TinhXepHang ranks that
                // seat alone as winner.
                if (_lastPlayerBet == _currentTurn || _soNguoiTheo <= 1)
                {
                    if (_soNguoiTheo > 1)
                    {
                        ShowBai();
                    }
                    TinhXepHang();
                    KetThucVanBai();

                    break;
                }
            }
            yield break;
        }

        /// <summary>
        /// Turns the AI's choice into coins to add. laiTietXuCuoc -1 means fold; any action the
        /// switch doesn't handle keeps -1 and is treated as a fold.
        /// </summary>
        protected virtual void XuLyHitType()
        {
            long laiTietXuCuoc = -1;
            long soXuUy = 0;

            if (_hanhDongNguoiChoi.action == ActionHit.TO)
            {
                // Forces all in when the raise plus the gap to match the current bet would use up
                // the seat's coins or reach SoTienCuoc * Max_AllIn, or when the current bet
                // already sits at the table cap.
                if (_hanhDongNguoiChoi.xuCuoc + _currentCuoc - _soTienCuoc[_currentTurn] >= _thongTinNguoiChoi[_currentTurn].SoXu
                    ||
                    _hanhDongNguoiChoi.xuCuoc + _currentCuoc - _soTienCuoc[_currentTurn] >= _thongSoVanBai.SoTienCuoc * (int)Const.Max_AllIn
                    || _currentCuoc >= _thongSoVanBai.SoTienCuoc * ((int)Const.Max_AllIn + 1))
                {
                    _hanhDongNguoiChoi.action = ActionHit.TAT_TAY;
                    if (Const.ThanhDebug)
                        Debug.Log("Player -" + _currentTurn + "- khong du xu -> all in: " + laiTietXuCuoc);
                }
            }

            switch (_hanhDongNguoiChoi.action)
            {
                case ActionHit.UP:
                    DebugManager.WarmLog("UP");
                    laiTietXuCuoc = -1;
                    break;
                case ActionHit.TO:
                    if (_hanhDongNguoiChoi.xuCuoc == 0)
                    {
                        _hanhDongNguoiChoi.action = ActionHit.THEO;
                        laiTietXuCuoc = 0;
                    }
                    else
                        laiTietXuCuoc = ((_hanhDongNguoiChoi.xuCuoc) + (_currentCuoc - _soTienCuoc[_currentTurn]));

                    break;
                case ActionHit.THEO:
                    laiTietXuCuoc = 0;
                    break;
                case ActionHit.TAT_TAY:
                    // Tops the seat up to the table cap of SoTienCuoc * (Max_AllIn + 1) total,
                    // minus what it has already put in.
                    laiTietXuCuoc = _thongSoVanBai.SoTienCuoc * ((int)Const.Max_AllIn + 1) - _soTienCuoc[_currentTurn];
                    _hanhDongNguoiChoi.xuCuoc = laiTietXuCuoc;
                    break;
            }

            // Never asks for more than the seat holds; -1 stays -1 unless the seat's coins are
            // below -1.
            laiTietXuCuoc = System.Math.Min(laiTietXuCuoc, _thongTinNguoiChoi[_currentTurn].SoXu);

            if (laiTietXuCuoc == -1)
            {
                _danhSachTheo[_currentTurn] = false;
                _danhSachCheck[_currentTurn] = false;
                _soNguoiTheo--;
                _hanhDongNguoiChoi.action = ActionHit.UP;
                _hanhDongNguoiChoi.xuCuoc = -1;
                if (SyvazaDebug) Debug.Log("--------Nguoi choi: " + _currentTurn + " Bo Bai.");
            }
            else
            {
                if (_hanhDongNguoiChoi.action == ActionHit.TAT_TAY)
                {
                    // An all-in seat stops taking turns but keeps _danhSachTheo, so it still
                    // reaches the showdown.
                    _danhSachCheck[_currentTurn] = false;
                    soXuUy = laiTietXuCuoc;
                    if (SyvazaDebug) Debug.Log("--------Nguoi choi: " + _currentTurn + " All in.");
                }
                else
                {
                    if (_hanhDongNguoiChoi.action == ActionHit.THEO)
                    {
                        // Calling pays exactly the gap to the current bet.
                        soXuUy = _currentCuoc - _soTienCuoc[_currentTurn];
                        if (SyvazaDebug) Debug.Log("--------Nguoi choi: " + _currentTurn + " Theo.");
                    }
                    else
                    {
                        if (laiTietXuCuoc > 0)
                        {
                            soXuUy = laiTietXuCuoc;
                            if (SyvazaDebug) Debug.Log("--------Nguoi choi: " + _currentTurn + " cuoc: " + soXuUy);
                        }
                    }
                }
            }

            // A seat whose new total beats the current bet becomes the last raiser, so every other
            // seat gets another turn. Example: current 100, seat in for 100 adds 50, so the bet
            // becomes 150 and the round reopens from this seat.
            if (soXuUy + _soTienCuoc[_currentTurn] > _currentCuoc)
            {
                _currentCuoc = soXuUy + _soTienCuoc[_currentTurn];
                _lastPlayerBet = _currentTurn;
            }
            if (soXuUy > 0)
            {
               TruTienDatCuoc(_currentTurn, soXuUy); // the ng choi da danh de la cuoc -> tru tien
            }
        }
        
        protected virtual void ShowBai()
        {
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                if (_danhSachTheo[i])
                {
                    NguoiChoiDanhBai(_danhSachHitCard[i]);
                }
            }
        }

        /// <summary>
        /// Empty hook that ShowBai calls for each seat still in the hand.
        /// </summary>
        protected virtual void NguoiChoiDanhBai(HitCard hitCard)
        {

        }

        /// <summary>
        /// Ranking must already be done, because TinhXu settles coins from it.
        /// </summary>
        protected virtual void KetThucVanBai()
        {
            if (SyvazaDebug) Debug.Log("Ket thuc game!");
            _trangThaiVanBai = VanBaiState.KetThuc;
            TinhXu();
            DuoiNguoiChoi();
        }
        /// <summary>
        /// Tinh xu tra ve
        /// </summary>
        protected virtual void TinhXu()
        {
            // The list returned by TinhXuFinish replaces the ante entries and is indexed by seat.
            soXuThayDoi = _tinhXu.TinhXuFinish();
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                _thongTinNguoiChoi[i].ThemXu(soXuThayDoi[i]);
                if (SyvazaDebug) Debug.Log("So xu nguoi choi: " + i + " la: " + _thongTinNguoiChoi[i].SoXu + " - xu thay doi: " + soXuThayDoi[i]);
            }
        }
        
        /// <summary>
        /// Tru tien cuoc dau game
        /// </summary>
        protected virtual void TruTienCuocDauGame()
        {
            // Coins leave each seat before dealing; settlement in TinhXu adds the winnings back.
            soXuThayDoi.Clear();
            _playerHitType.Clear();
            _playerHitType = new List<HitType>();
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                soXuThayDoi.Add(-(long)_thongSoVanBai.SoTienCuoc);

                _thongTinNguoiChoi[i].ThemXu(soXuThayDoi[i]);
                if (Const.ThanhDebug)
                    Debug.Log("So xu thay doi: " + soXuThayDoi[i]);
                // A null slot per seat lets DanhBai assign by seat index.
                _playerHitType.Add(null);
            }
        }

        /// <summary>
        /// TruTienDatCuoc
        /// </summary>
        /// <param name="nc"></param>
        /// <param name="xuCuoc"></param>
        protected virtual void TruTienDatCuoc(int nc, long xuCuoc)
        {
            // Caps a single payment at SoTienCuoc * Max_AllIn and at the seat's coins, then adds
            // it to the seat's stake.
            xuCuoc = System.Math.Min(xuCuoc, _thongSoVanBai.SoTienCuoc * (int)Const.Max_AllIn);
            xuCuoc = System.Math.Min(xuCuoc, _thongTinNguoiChoi[nc].SoXu);
            long giaTri = -xuCuoc;
            _soTienCuoc[nc] += xuCuoc;
            _thongTinNguoiChoi[nc].ThemXu(giaTri);
            // A seat with no coins left gets no more turns.
            if (_thongTinNguoiChoi[nc].SoXu <= 0) _danhSachCheck[nc] = false;
            if (Const.ThanhDebug)
                Debug.Log("Player -" + nc + "--- So xu thay doi: " + giaTri + " ---Con lai: " + _thongTinNguoiChoi[nc].SoXu);
        }

        /// <summary>
        /// Tx hang cua tat ca va luu nguoi dau tien
        /// </summary>
        protected virtual void TinhXepHang()
        {
            // Tracks the best seat seen so far. A tie marks the new seat as 1 as well; a strictly
            // better hand clears every earlier seat to -1. Example: seat 1 ties seat 0, so both
            // are 1; seat 2 then beats seat 1, so seats 0 and 1 become -1 and only seat 2 stays 1.
            int max = -1;
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                if (_danhSachTheo[i])
                {
                    if (max < 0)
                    {
                        max = i;
                        _danhSachXepHang[max] = 1;
                    }
                    else
                    {
                        if (Const.ThanhDebug)
                            Debug.Log("So sanh Player -" + i + "- & Player -" + max + "-:\n");
                        // Branches below treat 1 as seat i winning, 0 as a tie and 2 as seat i
                        // losing.
                        int ketQua = GameRules.SoSanh(_danhSachHitCard[i], _danhSachHitCard[max]);
                        if (ketQua == 1)
                        {
                            if (Const.ThanhDebug)
                                Debug.Log("Player -" + i + "- thang Player -" + max);
                            max = i;
                            _danhSachXepHang[i] = 1;
                            for (int j = 0; j < i; j++)
                            {
                                _danhSachXepHang[j] = -1;
                            }
                        }
                        if (ketQua == 0)
                        {
                            if (Const.ThanhDebug)
                                Debug.Log("Player -" + i + "- hoa Player -" + max);
                            _danhSachXepHang[i] = 1;
                        }
                        if (ketQua == 2)
                        {
                            if (Const.ThanhDebug)
                                Debug.Log("Player -" + i + "- thua Player -" + max);
                        }
                    }
                }
            }
            // When several seats tie, max stays the first of them, so that seat opens the next
            // hand. It is also saved to prefs.
            _nguoiChoiDauTien = max;
            ObscuredPrefs.SetInt("NguoiChoiDauTien", max);
            ObscuredPrefs.Save();
        }


        /// <summary>
        /// Only logs each seat whose coins are zero or below; it removes no one.
        /// </summary>
        protected virtual void DuoiNguoiChoi()
        {
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                if (_thongTinNguoiChoi[i].SoXu <= 0) // neu nguoi choi k co tien , loai nguoi choi khoi tro choi
                {
                    // nguoi choi het tien
                    Debug.Log("Nguoi choi " + i + " het tien, out game !!");
                }
            }
        }

        #endregion

    }
    /// <summary>
    /// One seat's action for a turn. xuCuoc is the raise on top of matching the current bet; after
    /// a fold it is set to -1, and after an all in it holds the coins needed to reach the cap.
    /// </summary>
    public class HitType
    {
        public ActionHit action;
        public long xuCuoc = 0;

        public HitType(ActionHit act, long xu)
        {
            action = act;
            xuCuoc = xu;
        }
    }
}
