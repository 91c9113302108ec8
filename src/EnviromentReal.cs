using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Lieng;
using UnityEngine;

/// <summary>
///     Lop moi truong chinh cho game
/// </summary>
public class EnviromentReal : Enviroment {
    /// <summary>
    ///     Event chia bai theo nguoi choi, tra ve id nguoi choi va danh sach 3 la bai dc chia
    /// </summary>
    public Action<int, List<int>> ChiaBaiAction;

    public Action<int, HitType> DatCuocAction;

    /// <summary>
    ///     Event thay doi xu
    /// </summary>
    public Action<List<ObscuredLong>> ThayDoiXuAction;

    /// <summary>
    ///     Event danh bai
    /// </summary>
    public Action<int, HitCard> DanhBaiAction;

    /// <summary>
    ///     Doi luot nguoi choi
    /// </summary>
    public Action<int> DoiLuotAction;

    public Action<int> ChoQuaAction;

    public Action<int> ChoNguoiChoiAction;

    public Action<int> NguoiChoiBatDauAction;

    public Action ResetVongBaiAction;

    /// <summary>
    ///     Ket thuc dat cuoc
    /// </summary>
    public Action KetThucDatCuoc;

    /// <summary>
    ///     Ket thuc van bai tra ve so xu thay doi
    /// </summary>
    public Action<List<ObscuredLong>, Dictionary<int, int>> KetThucAction;

    /// <summary>
    ///     Ket thuc het bai
    /// </summary>
    public Action<Dictionary<int, int>> HetBaiLatAction;

    private ObscuredBool _autoFlip = true;
    private ObscuredInt _quanBaiNguoiChoiDanh = Int32.MinValue;

    public EnviromentReal() {
        _timeWaitToHit = Const.ThoiGianChoAI;
        // A stored value below zero falls back to seat 0.
        _nguoiChoiDauTien = ObscuredPrefs.GetInt("NguoiChoiDauTien");
        if (_nguoiChoiDauTien < 0)
            _nguoiChoiDauTien = 0;

        _enviromentType = EnviromentType.Play;
        _myEnv = this;
    }

    public EnviromentReal(ThongSoVanBai thongSo, List<ThongTinNguoiChoi> nc, List<string> aitype) : base(thongSo, nc,
        aitype) {
        _nguoiChoiDauTien = ObscuredPrefs.GetInt("NguoiChoiDauTien");
        if (_nguoiChoiDauTien < 0)
            _nguoiChoiDauTien = 0;

        _timeWaitToHit = Const.ThoiGianChoAI;
        _enviromentType = EnviromentType.Play;
        _myEnv = this;
    }

    protected float delayAI {
        get { return UnityEngine.Random.Range(_timeWaitToHit / 2, _timeWaitToHit); }
    }

    /// <summary>
    ///     Ham danh bai chinh cho game
    /// </summary>
    /// <returns></returns>
    public override IEnumerator DanhBai() {
        // Charges the opening stake before dealing, so the first coin update the interface sees
        // already shows the ante taken.
        TruTienCuocDauGame();
        BatDauVanBai();
        // Waits out the deal animation: one card interval per card, three cards for each player.
        yield return new WaitForSeconds(Const.ThoiGianChiaBai * _thongSoVanBai.SoNguoiChoi * 3);
        // Cleared after the deal so any action pressed during dealing is not taken as the first
        // turn.
        _hanhDongNguoiChoi = null;
        //Chia bai xong, den luot ai thi doan tien cuoc nguoi do
        NguoiChoiBatDau(_currentTurn);
        yield return new WaitForSeconds(delayAI);
        while (true) {
            // Only players still flagged in _danhSachCheck act; the rest are skipped but the turn
            // still advances past them.
            if (_danhSachCheck[_currentTurn]) {
                if (Enviroment.SyvazaDebug)
                    Debug.Log("-------- Den luot nguoi choi: " + _currentTurn);
                // Seat 0 is the local player and blocks until NguoiChoiHanhDong sets an action;
                // every other seat asks its AI at once.
                if (_currentTurn == 0) {
                    yield return new WaitUntil(() => _hanhDongNguoiChoi != null);
                }
                else {
                    _hanhDongNguoiChoi = _AIPlayer[_currentTurn].Hit(_danhSachHitCard[_currentTurn].ListCard);
                }
                _playerHitType[_currentTurn] = _hanhDongNguoiChoi;
                XuLyHitType();
                DatCuocAction.Raise(_currentTurn, _hanhDongNguoiChoi);
                yield return new WaitForSeconds(delayAI);
                //Cho het tam dung
                yield return new WaitUntil(() => !_pausing);
            }

            _hanhDongNguoiChoi = null;
            //chuyen luot len nguoi choi tiep theo
            _currentTurn = (++_currentTurn) % _thongSoVanBai.SoNguoiChoi;
            DoiLuotNguoiChoi(_currentTurn);
            //Kiem tra ket thuc luot:  1: chi co 1 nguoi theo
            if (_lastPlayerBet == _currentTurn || _soNguoiTheo <= 1 ||
                _soTienCuoc[_currentTurn] >= _thongSoVanBai.SoTienCuoc * (Const.Max_AllIn + 1)) {
                KetThucDatCuoc.Raise();
                // Cards are only shown one by one if at least two players are still in; otherwise
                // it goes straight to ranking.
                if (_soNguoiTheo > 1) {
                    for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++) {
                        if (_danhSachTheo[i]) {
                            yield return new WaitForSeconds(delayAI);
                            NguoiChoiDanhBai(_danhSachHitCard[i]);
                        }
                    }
                }

                //Lat bai xep hang
                yield return new WaitForSeconds(delayAI);
                // Ranking must run before KetThucVanBai, which sends _danhSachXepHang to the
                // interface.
                TinhXepHang();
                KetThucVanBai();
                break;
            }
        }
    }

    protected override void TruTienCuocDauGame() {
        base.TruTienCuocDauGame();
        UpdateXu();
    }

    protected override void TruTienDatCuoc(int nc, long xuCuoc) {
        // Each bet is capped twice: at most Max_AllIn stakes, and never more than the player's
        // coins. E.g. stake 100, Max_AllIn 5, bet 800, coins 300 gives -500, then -300.
        soXuThayDoi[nc] = -xuCuoc;
        //Neu nguoi choi hit tra ve max nhung khong kip thi tru toi da muc all-in
        soXuThayDoi[nc] = Math.Max((long)soXuThayDoi[nc], -(long)_thongSoVanBai.SoTienCuoc * (int)Const.Max_AllIn);
        //Neu nguoi choi k k du xu theo thi tru k het
        soXuThayDoi[nc] = Math.Max((long)soXuThayDoi[nc], -_thongTinNguoiChoi[nc].SoXu);
        // The capped amount is only for display; the base class gets the uncapped xuCuoc.
        base.TruTienDatCuoc(nc, xuCuoc);
        UpdateXu();
    }

    protected override void NguoiChoiDanhBai(HitCard hitCard) {
        base.NguoiChoiDanhBai(hitCard);
        _luotDanhDauTien = false;
        NguoiChoiDanhBaiHandler(hitCard);
    }

    protected override void ChiaBai() {
        _trangThaiVanBai = VanBaiState.ChiaBai;
        base.ChiaBai();
        // Deals from the last seat down to seat 0, so the local player's hand is raised last.
        for (var i = _thongSoVanBai.SoNguoiChoi - 1; i >= 0; i--) {
            // Sends a copy so the interface cannot change the dealt hand.
            ChiaChoPlayer(i, new List<int>(_danhSachBaiHienTai[i]));
            Debug.Log("Ds bai hien tai: " + _danhSachBaiHienTai[i].Count);
        }
    }

    protected override void KetThucVanBai() {
        base.KetThucVanBai();
        KetThucVanBai(soXuThayDoi, _danhSachXepHang);
    }

    protected override void TinhXu() {
        base.TinhXu();
        // Cancels the base change for seat 0, whose coins are settled in preferences by
        // UpdateXuNguoiChoi.
        _thongTinNguoiChoi[0].ThemXu(-soXuThayDoi[0]);
    }

    private void UpdateXuNguoiChoi(List<ObscuredLong> s) {
        //Cap nhat xu
        Debug.Log("[Thay Doi Xu] Nguoi choi thay doi xu: " + s[0]);
        // Stores the change in saved preferences first, then moves the in-memory coins by the
        // difference so both show the same total.
        ObscuredPrefs.SetLong("playerXu", ObscuredPrefs.GetLong("playerXu") + s[0]);
        ObscuredPrefs.Save();
        _thongTinNguoiChoi[0].ThemXu(ObscuredPrefs.GetLong("playerXu") - _thongTinNguoiChoi[0].SoXu);
    }

    #region ACTION

    /// <summary>
    ///     Xoa sach xu tru
    /// </summary>
    public void MienThuaXu() {
        soXuThayDoi[0] = 0;
        ThayDoiXu(soXuThayDoi);
    }

    /// <summary>
    ///     Nhan doi xu tru
    /// </summary>
    public void NhanDoiXu() {
        // Doubles the pending change of seat 0 and saves it again at once; calling twice saves two
        // times.
        soXuThayDoi[0] = soXuThayDoi[0] * 2;
        ThayDoiXu(soXuThayDoi);
    }

    public void UpdateXu() {
        ThayDoiXu(soXuThayDoi);
        // During play the changes are cleared after each save so the same amount is never added
        // twice; at the end of a round they are kept for the result.
        if (_trangThaiVanBai != VanBaiState.KetThuc)
            //Khi ki ket thuc van thi thay doi xu ko can lam san
            for (var i = 0; i < soXuThayDoi.Count; i++)
                soXuThayDoi[i] = 0;
    }

    public void PauseToggle(bool b) {
        _pausing = b;
    }

    public void NguoiChoiHanhDong(HitType act) {
        _hanhDongNguoiChoi = act;
    }

    public void BatTatAuto(bool b) {
        _autoFlip = b;
    }

    #endregion

    #region PROPERTIES

    /// <summary>
    ///     luot danh dau tien e da chia bai xog roi
    /// </summary>
    /// <value><c>true</c> if luot danh dau tien; otherwise, <c>false</c>.</value>
    public bool LuotDanhDauTien {
        get { return _luotDanhDauTien; }
    }

    /// <summary>
    ///     Default player, la index cua nguoi choi danh dau tien
    /// </summary>
    /// <value>The player default.</value>
    public static int NguoiDanhDauTien {
        // Read straight from saved preferences each time, so it can differ from this table's
        // clamped _nguoiChoiDauTien.
        get { return ObscuredPrefs.GetInt("NguoiChoiDauTien"); }
    }

    public bool KiemTraLaBaiNhoNhat(int laBai) {
        Debug.Log("la bai: la nho nhat -> " + laBai + ":" + _danhSachBaiHienTai[0][0]);
        // Compares with the first card held by seat 0; throws if that hand is empty.
        return laBai == _danhSachBaiHienTai[0][0];
    }

    public int GetSoBaiHienTai(int indexP) {
        return _danhSachBaiHienTai[indexP].Count;
    }

    /// <summary>
    ///     Lay danh sach bai hien tai cua nguoi choi
    /// </summary>
    /// <param name="indexP"></param>
    /// <returns></returns>
    public List<int> GetDsBaiHienTai(int indexP) {
        return new List<int>(_danhSachBaiHienTai[indexP]);
    }

    #endregion

    #region OTHERS FUNCTION

    /// <summary>
    ///     Chia bai cho nguoi choi
    /// </summary>
    /// <param name="p">index nguoi choi</param>
    /// <param name="d">Danh sach la bai dang co cua nguoi do</param>
    private void ChiaChoPlayer(int p, List<int> d) {
        ChiaBaiAction.Raise(p, d);
    }

    private void ThayDoiXu(List<ObscuredLong> s) {
        //Cap nhat xu vao
        UpdateXuNguoiChoi(s);
        ThayDoiXuAction.Raise(s);
    }

    private void NguoiChoiDanhBaiHandler(HitCard h) {
        DanhBaiAction.Raise(h.PlayerIndex, h);
    }

    /// <summary>
    ///     Doi luot tren giao dien
    /// </summary>
    /// <param name="p"></param>
    private void DoiLuotNguoiChoi(int p) {
        DoiLuotAction.Raise(p);
    }

    /// <summary>
    ///     Player p se bi cho qua luot
    /// </summary>
    /// <param name="p">P.</param>
    private void ChoQua(int p) {
        ChoQuaAction.Raise(p);
    }

    private void KetThucVanBai(List<ObscuredLong> l, Dictionary<int, int> d) {
        KetThucAction.Raise(l, d);
    }

    private void HetBaiLat(Dictionary<int, int> d) {
        HetBaiLatAction.Raise(d);
    }

    private void ChoNguoiChoi(int p) {
        ChoNguoiChoiAction.Raise(p);
    }

    private void NguoiChoiBatDau(int p) {
        NguoiChoiBatDauAction.Raise(p);
    }

    private void DuoiNguoiChoi(int p) {
    }

    private void ResetVongBai() {
        ResetVongBaiAction.Raise();
    }

    public static ObscuredLong SoTienCuoc(int p = 0) {
        // Returns 0 before any table exists or before bets are set, so the interface can ask at
        // any time.
        return _myEnv == null || _myEnv._soTienCuoc.Count <= 0 ? 0 : _myEnv._soTienCuoc[p];
    }

    public static ObscuredFloat CurrentCuoc {
        get { return (float)_currentCuoc; }
    }

    public static ObscuredLong UserMinimunCuoc(int index) {
        return _myEnv == null || _myEnv._soTienCuoc.Count <= 0
            ? 0
            : _currentCuoc - _myEnv._soTienCuoc[index];
    }

    /// <summary>
    ///     Bien kiem tra danh bai dau tien
    /// </summary>
    private ObscuredBool _luotDanhDauTien = true;
    /// <summary>
    /// Points to the newest table; the static getters read from it.
    /// </summary>
    private static EnviromentReal _myEnv;

    #endregion

    private ObscuredBool _pausing = false;
    protected float _timeWaitToHit = Const.ThoiGianChoAI;
}
