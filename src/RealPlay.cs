/*
 * Runs one card match on screen. Awake builds the match settings, the seat list, one
 * CaldeLix.Analyze per seat and an EnviromentReal. It then subscribes handlers to the
 * environment's events and starts the environment's DanhBai coroutine. The environment raises
 * events for dealing, turns, bets, played cards, round resets and match end. The handlers pass
 * these to GameObjectManager for display, track turn and round state, and roll random AI reactions
 * through the Analyze list. Public methods send UI input (actions, pause, coin options, replay)
 * back into the environment. The static _playerInfos list persists across scene reloads, so seats
 * can carry over between matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lieng;
using Lean.Localization;
using GameSparks.Api.Responses;
using GameSparks.Core;
using CaldeLix;
using CodeStage.AntiCheat.ObscuredTypes;
using Random = System.Random;

public class RealPlay : MonoBehaviour
{
    /// <summary>
    /// Shared generator for every reaction roll. rd.Next(0, 100) returns 0 to 99, so a test like
    /// "&lt; 50" passes half the time.
    /// </summary>
    public static Random rd = new Random();
    /// <summary>
    /// The seat whose turn it is, set by NguoiChoiBatDau and DoiLuot.
    /// </summary>
    private int _luotTurnHienTai;
    private MatchState _matchState;               //Trạng thái ván bài
    private readonly List<int> _laBaiSeDanh = new List<int>();
    private LoaiSort _loaiXepBai;
    /// <summary>
    /// One entry per seat, indexed like _playerInfos, and rebuilt on every KhoiTaoAI call.
    /// </summary>
    private List<CaldeLix.Analyze> _aiAnalyzes = new List<CaldeLix.Analyze>();

    private GameObjectManager _objManager;        //Quản lý đồ họa của ván bài          
    private EnviromentReal _enviroment;        //Môi trường của ván bài           
    private ThongSoVanBai _thongSoVanBai;           //Thông số của ván bài
    /// <summary>
    /// Static, so the entries and their ChangeHandler subscriptions outlive this component across
    /// reloads. Seat 0 is the local player, filled from prefs.
    /// </summary>
    private static List<ThongTinNguoiChoi> _playerInfos;  //Thông tin người chơi
    private string[] _aiTypes;                    //Danh sách kiểu chơi của AI
    /// <summary>
    /// Grows by a fixed Const.ThoiGianChoAI per turn change and is added to the "timePlayer" pref
    /// at match end.
    /// </summary>
    private float playedTime;
    /// <summary>
    /// Cleared when a card is played and set again by ResetVongBai.
    /// </summary>
    private bool _batDauVongMoi = true;
    private int _roundIndex;
    private bool emotionVeNhat = false;
    private bool _pausing;

    /// <summary>
    /// _objManager must exist before KhoiTao, because seat setup calls SetupPlayerAvatar. The
    /// environment created in KhoiTao must exist before SetupAction subscribes to it. Handlers are
    /// attached before DanhBai starts, so events raised before its first yield are still received.
    /// </summary>
    private void Awake()
    {
        _objManager = GetComponent<GameObjectManager>();
        KhoiTao();
        SetupAction();
        StartCoroutine(_enviroment.DanhBai());
    }

    /// <summary>
    /// Settings come first because the other steps read SoNguoiChoi and Level. Players are built
    /// before the AI, which reads IdAvt per seat. The environment is built last and needs both
    /// _playerInfos and _aiTypes.
    /// </summary>
    private void KhoiTao()
    {
        KhoiTaoVanBai();
        KhoiTaoNguoiChoi();
        KhoiTaoAI();
        KhoiTaoMoiTruong();
    }

    private void KhoiTaoVanBai()
    {
        // Lazy creation matches the GetThongSoVanBai getter, so whichever runs first creates the
        // shared instance.
        if (_thongSoVanBai == null) _thongSoVanBai = new ThongSoVanBai();
        int level = LevelManager.MoneyToLevel(ObscuredPrefs.GetLong("playerXu"));
        PlayerPrefs.SetInt("level", level);
        // Counts one more match played each time a match scene starts, then saves the obscured
        // prefs.
        ObscuredPrefs.SetInt("SoVanDaChoi", ObscuredPrefs.GetInt("SoVanDaChoi") + 1);
        ObscuredPrefs.Save();
        // Preloads an interstitial ad and hides the banner while the match is played.
        Singleton<AdMobManager>.Instance.LoadInterstitial();
        Singleton<AdMobManager>.Instance.HideBanner();
        emotionVeNhat = false;
    }

    private void KhoiTaoAI()
    {
        _aiAnalyzes = new List<CaldeLix.Analyze>();
        int level = LevelManager.MoneyToLevel(ObscuredPrefs.GetLong("playerXu"));
        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            _aiAnalyzes.Add(new CaldeLix.Analyze(this, i, _playerInfos[i].IdAvt));
        }
    }

    private void KhoiTaoNguoiChoi()
    {
        // One slot per seat, all null. KhoiTaoMoiTruong copies this array into a new list for the
        // environment.
        _aiTypes = new string[_thongSoVanBai.SoNguoiChoi];

        // Any value other than -1 reuses the existing static seats from the previous match. A
        // value of -1 builds a fresh table through TaoBanChoiMoi.
        if (ObscuredPrefs.GetInt("NguoiChoiDauTien") != -1)
        {
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                // The seats are reused objects, so the handler is subscribed again here. OnDestroy
                // nulls ChangeHandler so that subscriptions from earlier instances do not pile up.
                _playerInfos[i].ChangeHandler += CapNhatAvatar;
            }

            //Chinh lai ten va xu cua may goi AI
            for (int i = 1; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                // An AI seat that cannot cover the stored "moneyBet" is replaced. For example, 300
                // coins against a bet of 500 gives -200, so that seat is replaced.
                long xuConLai = _playerInfos[i].SoXu - ObscuredPrefs.GetLong("moneyBet");
                if (xuConLai < 0)
                {
                    // The generated player's name, coins and avatar are copied into the existing
                    // entry instead of swapping the object, so the ChangeHandler subscribed above
                    // stays attached. Coins are changed through ThemXu with the difference between
                    // the new and current amounts.
                    ThongTinNguoiChoi newPlayer = Util.RandomNguoiChoiMoi(i, _playerInfos, (int)_thongSoVanBai.Level);
                    var playerInfo = _playerInfos[i];
                    // Shown before the entry is overwritten, so the message can name both the old
                    // and the new player. The callback does nothing.
                    NotiBoard.Instance.OpenNoti(playerInfo.Ten + " " + LeanLocalization.GetTranslationText("BANKRUPT") + ", " + newPlayer.Ten + " " + LeanLocalization.GetTranslationText("REPLACED"), () => { });
                    playerInfo.Ten = newPlayer.Ten;
                    playerInfo.ThemXu(newPlayer.SoXu - playerInfo.SoXu);
                    playerInfo.IdAvt = newPlayer.IdAvt;
                }
            }
            // Seat 0 is brought back in line with the prefs: its coins are adjusted by the
            // difference to "playerXu", and its name and avatar are copied.
            _playerInfos[0].ThemXu(ObscuredPrefs.GetLong("playerXu") - _playerInfos[0].SoXu);
            _playerInfos[0].Ten = ObscuredPrefs.GetString("playerName");
            _playerInfos[0].IdAvt = ObscuredPrefs.GetInt("avatarIndex");
            _objManager.SetupPlayerAvatar(_playerInfos);
        }
        else
        {
            TaoBanChoiMoi();
            _objManager.SetupPlayerAvatar(_playerInfos);
        }
    }

    public void TaoBanChoiMoi()
    {
        // Seat 0 comes from prefs and the randomly generated players follow, with the last one
        // dropped. The loop below indexes up to SoNguoiChoi - 1, so the list must still hold at
        // least SoNguoiChoi entries after the removal.
        _playerInfos = new List<ThongTinNguoiChoi>();
        _playerInfos.Add(new ThongTinNguoiChoi(ObscuredPrefs.GetLong("playerXu"), ObscuredPrefs.GetString("playerName"),
            ObscuredPrefs.GetInt("avatarIndex")));

        _playerInfos.AddRange(Util.RandomNguoiChoi(_thongSoVanBai));
        _playerInfos.RemoveAt(_playerInfos.Count - 1);
        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            _playerInfos[i].ChangeHandler += CapNhatAvatar;
        }
    }

    private void KhoiTaoMoiTruong()
    {
        _enviroment = new EnviromentReal(_thongSoVanBai, _playerInfos, new List<string>(_aiTypes));
    }

    /// <summary>
    /// ChangeHandler callback: any change to a seat redraws every avatar.
    /// </summary>
    private void CapNhatAvatar()
    {
        if (_playerInfos != null)
        {
            _objManager.SetupPlayerAvatar(_playerInfos);
        }
    }

    private void ChiaBai(int _playerIndex, List<int> _danhSachQuanBai)
    {
        SetMatchState(MatchState.ChiaBai);
        // The hand is passed on sorted by GameRules.XepBaiTangDan, not in the order it was dealt.
        _objManager.ChiaBai(_playerIndex, GameRules.XepBaiTangDan(_danhSachQuanBai), null);
    }

    //Chạy ở bắt đầu ván đấu
    private void NguoiChoiBatDau(int _playerIndex)
    {
        _luotTurnHienTai = _playerIndex;
        SetMatchState(MatchState.Cuoc);
        _objManager.SetBorderDenLuot(_playerIndex);
    }

    //Cặp nhật tiền đặt cược sau mỗi lần đặt
    private void ThayDoiXu(List<ObscuredLong> _soXuThayDoi)
    {
        _objManager.ThayDoiXu(_soXuThayDoi);
    }

    /// <summary>
    /// Second DatCuoc subscriber, so it runs after DatCuoc has shown the chat bubble. ratioEmotion
    /// doubles the base percentages, for example 25 * 2 gives a 50% roll.
    /// </summary>
    private void emotionDanhBai(int playerIndex, HitType hit)
    {
        int ratioEmotion = 2;
        if (hit != null)
        {
            switch (hit.action)
            {
                //so bai
                case ActionHit.TO:
                case ActionHit.TAT_TAY:
                // The branches are tried in order, each with a fresh roll. For an AI actor the
                // odds are 50% self reaction, then 25% other seats, then 0.5 * 0.5 * 0.2 = 5% for
                // the third branch. If seat 0 acted, the first branch's 50% does nothing, and the
                // third branch gets an extra 60% chance.
                if (rd.Next(0, 100) < ((25 * ratioEmotion)))
                {
                    if (playerIndex != 0)
                    {
                        _aiAnalyzes[playerIndex].Action(new EventHit(ActionType.RaiseOwner, 1),
                            new EventHit(ActionType.VoDoi, 1));
                    }
                }
                else if (rd.Next(0, 100) < ((25 * ratioEmotion)))
                {
                    // Looks for other seats whose last recorded action is a raise with a positive
                    // bet or an all-in. Each such AI seat gets a 60% roll, and the loop stops at
                    // the first one that reacts.
                    for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                    {
                        if (i != playerIndex)
                        {
                            if (_enviroment.PlayerHitType[i] != null)
                            {
                                if ((_enviroment.PlayerHitType[i].action == ActionHit.TO &&
                                     _enviroment.PlayerHitType[i].xuCuoc > 0) ||
                                    _enviroment.PlayerHitType[i].action == ActionHit.TAT_TAY)
                                {
                                    if (rd.Next(0, 100) < ((30 * ratioEmotion)) && i != 0)
                                    {
                                        _aiAnalyzes[i].Action(null, new EventHit(ActionType.TaoCoHang, 1));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (rd.Next(0, 100) < ((10 * ratioEmotion)) || (playerIndex == 0 && rd.Next(0, 100) < ((30 * ratioEmotion))))
                {
                    // A bet more than 5 times the table's SoTienCuoc, or an all-in, picks the
                    // high-raise reaction. For example, 600 against 100 gives 6, so the high
                    // reaction is used. Anything else picks the low one.
                    if (hit.xuCuoc / _enviroment.GetThongSoVanBai.SoTienCuoc > 5 || hit.action == ActionHit.TAT_TAY)
                    {
                        // The reacting seat is the one returned by Util.RandomKhac for the range
                        // starting at 1 with the actor's index.
                        _aiAnalyzes[Util.RandomKhac(1, _thongSoVanBai.SoNguoiChoi, playerIndex)].Action(
                            new EventHit(ActionType.RaiseCaoEnemy, 1), new EventHit(ActionType.KinhNgac, 2));
                    }
                    else
                    {
                        _aiAnalyzes[Util.RandomKhac(1, _thongSoVanBai.SoNguoiChoi, playerIndex)].Action(
                            new EventHit(ActionType.RaiseThapEnemy, 1), new EventHit(ActionType.KinhNgac, 2));
                    }
                }
                break;
                //bo bai
                case ActionHit.UP:
                // When seat 0 folds, a failed 60% roll still falls through to the 30% roll, giving
                // 1 - 0.4 * 0.7 = 72% overall. For other seats it is 30%.
                if (playerIndex == 0 && rd.Next(0, 100) < 60)
                {
                    _aiAnalyzes[Util.RandomKhac(1, _thongSoVanBai.SoNguoiChoi, playerIndex)].Action(
                        new EventHit(ActionType.FoldEnemy, 1), new EventHit(ActionType.ThoiHang, 2));
                }
                else if (rd.Next(0, 100) < ((15 * ratioEmotion)))
                {
                    _aiAnalyzes[Util.RandomKhac(1, _thongSoVanBai.SoNguoiChoi, playerIndex)].Action(
                        new EventHit(ActionType.FoldEnemy, 1), new EventHit(ActionType.ThoiHang, 2));
                }
                break;
                //Theo
                case ActionHit.THEO:
                // The scan starts at seat 1, so only AI seats react. As in the raise case, the
                // first seat whose roll succeeds stops the loop.
                for (int i = 1; i < _thongSoVanBai.SoNguoiChoi; i++)
                {
                    if (i != playerIndex)
                    {
                        if (_enviroment.PlayerHitType[i] != null)
                        {
                            if ((_enviroment.PlayerHitType[i].action == ActionHit.TO &&
                                 _enviroment.PlayerHitType[i].xuCuoc > 0) ||
                                _enviroment.PlayerHitType[i].action == ActionHit.TAT_TAY)
                            {
                                if (rd.Next(0, 100) < ((30 * ratioEmotion)))
                                {
                                    _aiAnalyzes[i].Action(null, new EventHit(ActionType.TaoCoHang, 1));
                                    break;
                                }
                            }
                        }
                    }
                }
                break;
            }
        }
    }


    /// <summary>
    /// First DatCuoc subscriber: it logs the action and shows a localized chat bubble. Only a fold
    /// also calls UpBai, and a raise adds its amount in yellow rich text.
    /// </summary>
    private void DatCuoc(int playerIndex, HitType hit)
    {
        switch (hit.action)
        {
            case ActionHit.UP:
            Debug.Log("--------Nguoi choi: " + playerIndex + " Bo Bai.");
            _objManager.Chat(playerIndex, LeanLocalization.GetTranslationText("FOLD").ToUpper());
            _objManager.UpBai(playerIndex);
            break;
            case ActionHit.TAT_TAY:
            Debug.Log("--------Nguoi choi: " + playerIndex + " All in.");
            _objManager.Chat(playerIndex, LeanLocalization.GetTranslationText("ALL_IN").ToUpper());
            break;
            case ActionHit.TO:
            Debug.Log("--------Nguoi choi: " + playerIndex + " cuoc: " + hit);
            _objManager.Chat(playerIndex,
                LeanLocalization.GetTranslationText("RAISE").ToUpper() + "<color=yellow>+" +
                Util.MoneyToString(hit.xuCuoc).ToUpper() + "</color>");
            break;
            case ActionHit.THEO:
            Debug.Log("--------Nguoi choi: " + playerIndex + " Theo.");
            _objManager.Chat(playerIndex, LeanLocalization.GetTranslationText("CALL").ToUpper());
            break;
            default:
            break;
        }
    }

    private void DanhBai(int _playerIndex, HitCard _laBai)
    {
        _batDauVongMoi = false;
        _objManager.DanhBai(_playerIndex, _laBai);
        Debug.Log("Nguoi choi: " + _playerIndex + " danh la bai: " + _laBai.ListCard);
    }

    private void DoiLuot(int _playerIndex)
    {
        _objManager.SetBorderDenLuot(_playerIndex);
        _luotTurnHienTai = _playerIndex;
        // Play time is estimated at a fixed amount per turn change, not measured.
        playedTime += Const.ThoiGianChoAI; //Count time played
    }

    private void ResetVongBai()
    {
        _objManager.LatUpBoBai();
        _batDauVongMoi = true;
        _roundIndex++;
    }

    /// <summary>
    /// Shows the results, marks the match ended and adds playedTime to the "timePlayer" pref. It
    /// then rolls end-of-match AI reactions.
    /// </summary>
    private void KetThucVanBai(List<ObscuredLong> _soXuThayDoi, Dictionary<int, int> _danhSachXepHang)
    {
        _objManager.KetThuc(_soXuThayDoi, _danhSachXepHang);
        SetMatchState(MatchState.KetThuc);
        ObscuredPrefs.SetFloat("timePlayer", ObscuredPrefs.GetFloat("timePlayer") + playedTime);
        ObscuredPrefs.Save();
        Debug.Log("Ket thuc van bai");

        bool _da_co_thuc_hien = false;
        // The dictionary indexer needs keys 0 to Count-1 as seat indices. Seat 0 is skipped, so
        // only AI seats react.
        for (int _nguoi_choi = 1; _nguoi_choi < _danhSachXepHang.Count; _nguoi_choi++)
        {
            //Cai tren bo doi, nguoi dua 1 di bao, nguoi cuoi kinh
            if (_danhSachXepHang[_nguoi_choi] == 1)
            {
                // The seat ranked 1 reacts with 70% odds, and the break then stops every later
                // seat from reacting.
                if (rd.Next(0, 100) < 70)
                {
                    _aiAnalyzes[_nguoi_choi]
                        .Action(new EventHit(ActionType.WinOwner, 1), new EventHit(ActionType.VoDoi, 1));
                    _da_co_thuc_hien = true;
                    break;
                }
            }
            else
            {
                // Each other seat has a 40% chance to react. Half of those (20% overall) show
                // surprise only. The rest give the WinEnemy reaction, which _da_co_thuc_hien
                // limits to one seat per match.
                if (rd.Next(0, 100) < 40)
                {
                    if (rd.Next(0, 100) < 50)
                    {
                        _aiAnalyzes[_nguoi_choi].Action(null, new EventHit(ActionType.KinhNgac, 2));
                    }
                    else if (!_da_co_thuc_hien)
                    {
                        _aiAnalyzes[_nguoi_choi].Action(new EventHit(ActionType.WinEnemy, 1),
                            new EventHit(ActionType.KinhNgac, 2));
                        _da_co_thuc_hien = true;
                    }
                }
            }
        }

        int[] temp = new int[_danhSachXepHang.Count];
        for (int i = 0; i < _danhSachXepHang.Count; i++)
        {
            temp[i] = _danhSachXepHang[i];
        }
    }

    private void HetBaiLat(Dictionary<int, int> _danhSachXepHang)
    {
        _objManager.HetBaiLat(_danhSachXepHang);
    }

    /// <summary>
    /// Keeps the local state and the display in step. Every state change in this class goes through
    /// here.
    /// </summary>
    private void SetMatchState(MatchState state)
    {
        _matchState = state;
        _objManager.SetMatchState(_matchState);
    }

    public void ShowEmotion(int index, Sprite myEmotionSprite, float time = 0.0f)
    {
        // The delay runs in a coroutine, so the caller returns immediately.
        StartCoroutine(ShowEmotionIcon(index, myEmotionSprite, time));
    }

    IEnumerator ShowEmotionIcon(int index, Sprite myEmotionSprite, float time)
    {
        yield return new WaitForSeconds(time);
        _objManager.ShowEmotion(index, myEmotionSprite);
    }

    public void PlayVoice(int index, AudioClip[] myAudioVoice, float time = 0.0f)
    {
        StartCoroutine(PlayVoiceSound(index, myAudioVoice, time));
    }

    IEnumerator PlayVoiceSound(int index, AudioClip[] myAudioVoice, float time)
    {
        yield return new WaitForSeconds(time);
        _objManager.PlayVoice(index, myAudioVoice);
    }

    public void NguoiChoiHanhDong(ActionHit hit, long xu)
    {
        // Wraps the UI action and amount into a HitType for the environment.
        _enviroment.NguoiChoiHanhDong(new HitType(hit, xu));
    }

    private void KetThucDatCuoc()
    {
        SetMatchState(MatchState.CuocXong);
    }

    public void MienThuaXu()
    {
        _enviroment.MienThuaXu();
    }

    public void NhanDoiXu()
    {
        _enviroment.NhanDoiXu();
    }

    public void UpdateXu()
    {
        _enviroment.UpdateXu();
    }

    public void PauseToggle()
    {
        // Passes the new flag value, so repeated calls alternate between pausing and resuming.
        _pausing = !_pausing;
        _enviroment.PauseToggle(_pausing);
    }


    public void ChoiLai()
    {
        // Replay needs the stored coins to cover "moneyBet", and an exact match is allowed: 500
        // coins with a 500 bet leaves 0 and reloads. The reload runs Awake again while the static
        // seats carry over.
        long xuConLai = ObscuredPrefs.GetLong("playerXu") - ObscuredPrefs.GetLong("moneyBet");

        if (xuConLai >= 0)
        {
            Singleton<ScreenFaderSingleton>.Instance.FadeAndReloadLevel();
        }
        else
        {
            // When the coins are short, closing the notice opens the add-coins view.
            NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("DONT_ENOUGH_CHIP"),
                () => { _objManager.OpenThemXu(); });
        }
    }

    public ThongSoVanBai GetThongSoVanBai
    {
        get
        {
            // Same lazy creation as KhoiTaoVanBai, so the getter is usable before Awake has
            // finished.
            if (_thongSoVanBai == null) _thongSoVanBai = new ThongSoVanBai();
            return _thongSoVanBai;
        }
    }


    private void SetupAction()
    {
        _enviroment.ChiaBaiAction += ChiaBai;
        _enviroment.NguoiChoiBatDauAction += NguoiChoiBatDau;
        _enviroment.ThayDoiXuAction += ThayDoiXu;
        _enviroment.DanhBaiAction += DanhBai;
        // Delegates run in subscription order, so DatCuoc shows the bubble before emotionDanhBai
        // rolls reactions.
        _enviroment.DatCuocAction += DatCuoc;
        _enviroment.DatCuocAction += emotionDanhBai;
        _enviroment.DoiLuotAction += DoiLuot;
        _enviroment.KetThucAction += KetThucVanBai;
        _enviroment.ResetVongBaiAction += ResetVongBai;
        _enviroment.HetBaiLatAction += HetBaiLat;
        _enviroment.KetThucDatCuoc += KetThucDatCuoc;
    }

    private void OnDestroy()
    {
        // Removes exactly the handlers that SetupAction added.
        _enviroment.ChiaBaiAction -= ChiaBai;
        _enviroment.NguoiChoiBatDauAction -= NguoiChoiBatDau;
        _enviroment.ThayDoiXuAction -= ThayDoiXu;
        _enviroment.DanhBaiAction -= DanhBai;
        _enviroment.DatCuocAction -= DatCuoc;
        _enviroment.DatCuocAction -= emotionDanhBai;
        _enviroment.DoiLuotAction -= DoiLuot;
        _enviroment.KetThucAction -= KetThucVanBai;
        _enviroment.ResetVongBaiAction -= ResetVongBai;
        _enviroment.HetBaiLatAction -= HetBaiLat;
        _enviroment.KetThucDatCuoc -= KetThucDatCuoc;

        // The static seat entries outlive this component. Clearing their handlers stops later
        // changes from calling CapNhatAvatar on a destroyed instance.
        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            _playerInfos[i].ChangeHandler = null;
        }
    }
}
