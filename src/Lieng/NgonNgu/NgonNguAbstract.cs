/*
 * Holds one language's interface text in protected string arrays and returns it through read-only
 * properties and index methods, each reading one slot of one array. Nothing here assigns the
 * arrays, so a derived class must fill every array before any getter is read. A null array throws
 * NullReferenceException and a short one throws IndexOutOfRangeException. The fixed positions in
 * the getters define the layout each array must follow, so reordering the entries of an array
 * changes which text every getter after that point returns. Properties serve fixed labels, while
 * methods taking an index serve lists whose length the caller's indexes decide.
 */
using System;

//Language Ngon Ngu
namespace Lieng.NgonNgu
{
    /// <summary>
    /// Abstract and with protected fields, so only a subclass can load the arrays; other code reads
    /// text only through the getters below.
    /// </summary>
    public abstract class NgonNguAbstract
    {
        /// <summary>
        /// Nine properties read positions 0 through 8, so this array needs at least 9 entries.
        /// </summary>
        protected string[] _fadeText;
		protected string[] _makeMoney;
        /// <summary>
        /// The largest fixed layout here: positions 0 through 45 are read, so at least 46 entries.
        /// </summary>
        protected string[] _menuStart;
        /// <summary>
        /// Positions 0 through 23 are read, so at least 24 entries.
        /// </summary>
        protected string[] _play;
        /// <summary>
        /// Read only through GuideChat, so its needed length is set by the indexes callers pass.
        /// </summary>
        protected string[] _guideChat;
        /// <summary>
        /// Read only through LilySexy with a caller-supplied index.
        /// </summary>
        protected string[] _sexyLily;
        /// <summary>
        /// Read only through Level, with no bounds check.
        /// </summary>
        protected string[] _level;
        /// <summary>
        /// Read only through Name, with no bounds check.
        /// </summary>
        protected string[] _names;
        /// <summary>
        /// Two property groups below read positions 0 through 27, so at least 28 entries.
        /// </summary>
        protected string[] _notiBoard;
        /// <summary>
        /// Positions 0 through 36 are read, one property per slot, so at least 37 entries.
        /// </summary>
        protected string[] _typeHand;
        /// <summary>
        /// Four slots are read, in order CaoCaoName, PhomName, BinhName, Klondike.
        /// </summary>
        protected string[] _myAd;
        /// <summary>
        /// Indexed as id - 1 by Achievement, so entry 0 belongs to achievement id 1.
        /// </summary>
        protected string[] _achievements;
        /// <summary>
        /// Indexed the same way as _achievements, so position i of both arrays must describe the
        /// same achievement.
        /// </summary>
        protected string[] _achievementsDescription;
        /// <summary>
        /// Read through KieuChoiName with a zero-based index.
        /// </summary>
        protected string[] _kieuChoi;
        protected string[] _luatChoi;
        /// <summary>
        /// Positions 0 to 7 back the status properties, 8 to 13 back Price1 to Price6 and 14 backs
        /// BonusRemoveAds, so at least 15 entries.
        /// </summary>
        protected string[] _purchase;
        /// <summary>
        /// Three slots, read in order by NganShort, TrieuShort and TyShort.
        /// </summary>
        protected string[] _moneyShort;
        /// <summary>
        /// _medalNames, _medalRequires and _medalInfos are read with one shared index, so their
        /// entries must stay in the same medal order.
        /// </summary>
        protected string[] _medalNames;
        protected string[] _medalRequires;
        protected string[] _medalInfos;
        protected string[] _goiY;
        /// <summary>
        /// Returned unchanged by Currency with no array lookup; if a subclass leaves it null,
        /// Currency returns null.
        /// </summary>
        protected string _currency;
        /// <summary>
        /// Returned unchanged by CurrencyReal, the same way as _currency.
        /// </summary>
        protected string _currencyReal;
        protected string _klondike;

        //FadeText
        public string FadeText_ChonQuanBai { get { return _fadeText[0]; } }
        /// <summary>
        /// FadeText_ChonQuanBai above is slot 0 and each property in this group takes the next
        /// slot, so the array holds these texts in declaration order.
        /// </summary>
        public string FadeText_BatTuDong { get { return _fadeText[1]; } }
        public string FadeText_TatTuDong { get { return _fadeText[2]; } }
        public string FadeText_BaiKhongHopLe { get { return _fadeText[3]; } }
        public string NameNotBlank { get { return _fadeText[4]; } }
        public string PleaseSelectAvatar { get { return _fadeText[5]; } }
        public string SmallestCard { get { return _fadeText[6]; } }
        public string BiggerCard { get { return _fadeText[7]; } }
        public string InvalidCard { get { return _fadeText[8]; } }

        //Start Sence
        public string Welcome { get { return _menuStart[0]; } }
        /// <summary>
        /// Welcome above reads slot 0; the numbering runs without gaps up to BaTien at slot 45.
        /// </summary>
        public string EnterHere { get { return _menuStart[1]; } }
        public string ButtonNext { get { return _menuStart[2]; } }
        public string MaximumCharacterName { get { return _menuStart[3]; } }
        public string SelectAvatar { get { return _menuStart[4]; } }
        public string Start { get { return _menuStart[5]; } }
        public string UpdateAvailable { get { return _menuStart[6]; } }
        public string Later { get { return _menuStart[7]; } }
        public string ClubPoker { get { return _menuStart[8]; } }
        public string MakeMoney { get { return _menuStart[9]; } }
        public string Leaderboard { get { return _menuStart[10]; } }
        public string Setting { get { return _menuStart[11]; } }
        public string DontEnoughChip { get { return _menuStart[12]; } }
        public string XinChao { get { return _menuStart[13]; } }
        public string Chao { get { return _menuStart[14]; } }
        public string FirstMeeting { get { return _menuStart[15]; } }
        public string WelcomeBack { get { return _menuStart[16]; } }
        public string Sound { get { return _menuStart[17]; } }
        public string Voice { get { return _menuStart[18]; } }
        public string Language_Name_Avatar { get { return _menuStart[19]; } }
        public string ReportError { get { return _menuStart[20]; } }
        public string MyRank { get { return _menuStart[21]; } }
        public string TopRank { get { return _menuStart[22]; } }
        public string MustHaveConnect { get { return _menuStart[23]; } }
        public string CreateTable { get { return _menuStart[24]; } }
        public string LevelLabel { get { return _menuStart[25]; } }
        public string Bet { get { return _menuStart[26]; } }
        public string Type { get { return _menuStart[27]; } }
        public string Type_TopDown { get { return _menuStart[28]; } }
        public string Type_BottomUp { get { return _menuStart[29]; } }
        public string Play { get { return _menuStart[30]; } }
        public string Dealer { get { return _menuStart[31]; } }
        public string WatchVideo { get { return _menuStart[32]; } }
        public string Purchase { get { return _menuStart[33]; } }
        public string NoteDealer { get { return _menuStart[34]; } }
        public string WasRewarded { get { return _menuStart[35]; } }
        public string AgainQuestion { get { return _menuStart[36]; } }
        public string Again { get { return _menuStart[37]; } }
        public string NoAgain { get { return _menuStart[38]; } }
        public string BackToMenu { get { return _menuStart[39]; } }
        public string ExitGame { get { return _menuStart[40]; } }
        public string RateUsRequire { get { return _menuStart[41]; } }
        public string ReportLink { get { return _menuStart[42]; } }
        public string NumberPlayer { get { return _menuStart[43]; } }
        public string BaCao { get { return _menuStart[44]; } }
        public string BaTien { get { return _menuStart[45]; } }

        //Play Sence
        public string Sorting { get { return _play[0]; } }
        /// <summary>
        /// Sorting above is slot 0 and Zero at slot 23 is the last slot read.
        /// </summary>
        public string SortDone { get { return _play[1]; } }
        public string BadArrange { get { return _play[2]; } }
        public string PleaseRearrange { get { return _play[3]; } }
        public string Lose { get { return _play[4]; } }
        public string Replace { get { return _play[5]; } }
        public string DoubleReward { get { return _play[6]; } }
        public string Exempt { get { return _play[7]; } }
        public string SkipLily { get { return _play[8]; } }
        public string ReSort { get { return _play[9]; } }
        public string Done { get { return _play[10]; } }
        public string AutoSort { get { return _play[11]; } }
        public string NewMatch { get { return _play[12]; } }
        public string Danh { get { return _play[13]; } }
        public string ChoQua { get { return _play[14]; } }
        public string SapXep { get { return _play[15]; } }
        public string TuaNhanh { get { return _play[16]; } }
        public string KetThuc { get { return _play[17]; } }
        public string KhongDuocChoQua { get { return _play[18]; } }
        public string BoLuot { get { return _play[19]; } }
        public string AutoHit { get { return _play[20]; } }
        public string ThanhTich { get { return _play[21]; } }
        public string Score { get { return _play[22]; } }
        public string Zero { get { return _play[23]; } }

        /// <summary>
        /// Zero-based index straight into _goiY; a negative index, or one equal to the array length
        /// or larger, throws IndexOutOfRangeException.
        /// </summary>
        public string GoiY(int index) { return _goiY[index]; }

        /// <summary>
        /// Same unchecked zero-based lookup as GoiY, into _sexyLily.
        /// </summary>
        public string LilySexy(int index) { return _sexyLily[index]; }

        /// <summary>
        /// Same unchecked zero-based lookup, into _guideChat.
        /// </summary>
        public string GuideChat(int index) { return _guideChat[index]; }

        //NotiBoard
        public string Congratulation { get { return _notiBoard[0]; } }
        /// <summary>
        /// Congratulation above reads slot 0 of _notiBoard; this group runs through FeedbackRequire
        /// at slot 21.
        /// </summary>
        public string Aww { get { return _notiBoard[1]; } }
        public string LevelUp { get { return _notiBoard[2]; } }
        public string LevelDown { get { return _notiBoard[3]; } }
        public string FirstPlay { get { return _notiBoard[4]; } }
        public string Loading { get { return _notiBoard[5]; } }
        public string Failed { get { return _notiBoard[6]; } }
        public string PleaseRetry { get { return _notiBoard[7]; } }
        public string Alert { get { return _notiBoard[8]; } }
        public string Error { get { return _notiBoard[9]; } }
        public string VideoSkiped { get { return _notiBoard[10]; } }
        public string CantShowVideo { get { return _notiBoard[11]; } }
        public string Watched { get { return _notiBoard[12]; } }
        public string Notification { get { return _notiBoard[13]; } }
        public string Cancel { get { return _notiBoard[14]; } }
        public string SceneReload { get { return _notiBoard[15]; } }
        public string SigningIn { get { return _notiBoard[16]; } }
        public string FeatureNotAvailable { get { return _notiBoard[17]; } }
        public string Yes { get { return _notiBoard[18]; } }
        public string No { get { return _notiBoard[19]; } }
        public string RateUs { get { return _notiBoard[20]; } }
        public string FeedbackRequire { get { return _notiBoard[21]; } }

        /// <summary>
        /// This group continues the same _notiBoard array at slots 22 through 27, so its entries
        /// must come directly after FeedbackRequire's.
        /// </summary>
        public string Complete { get { return _notiBoard[22]; } }
        public string ReceivedMedal { get { return _notiBoard[23]; } }
        public string ReceivedMedalReason { get { return _notiBoard[24]; } }
        public string Medal { get { return _notiBoard[25]; } }
        public string Requirement { get { return _notiBoard[26]; } }
        public string Awarded { get { return _notiBoard[27]; } }

        /// <summary>
        /// Slots 0 through 36 of _typeHand, one property per slot in declaration order.
        /// </summary>
        public string MauThau { get { return _typeHand[0]; } }
        public string Doi { get { return _typeHand[1]; } }
        public string Thu { get { return _typeHand[2]; } }
        public string XamChi { get { return _typeHand[3]; } }
        public string Sanh { get { return _typeHand[4]; } }
        public string Thung { get { return _typeHand[5]; } }
        public string CuLu { get { return _typeHand[6]; } }
        public string TuQuy { get { return _typeHand[7]; } }
        public string ThungPhaSanh { get { return _typeHand[8]; } }
        public string RongCuon { get { return _typeHand[9]; } }
        public string SanhRong { get { return _typeHand[10]; } }
        public string DongMau { get { return _typeHand[11]; } }
        public string NamDoi1Sam { get { return _typeHand[12]; } }
        public string LucPheBon { get { return _typeHand[13]; } }
        public string BaThung { get { return _typeHand[14]; } }
        public string BaSanh { get { return _typeHand[15]; } }
        public string SapHo { get { return _typeHand[16]; } }
        public string SapLang { get { return _typeHand[17]; } }
        public string XamChiDau { get { return _typeHand[18]; } }
        public string CuLuChi2 { get { return _typeHand[19]; } }
        public string TuQuyChi2 { get { return _typeHand[20]; } }
        public string ThungPhaSanhChi2 { get { return _typeHand[21]; } }
        public string Sap3Chi { get { return _typeHand[22]; } }
        public string Thang { get { return _typeHand[23]; } }
        public string Thua { get { return _typeHand[24]; } }
        public string BatSap { get { return _typeHand[25]; } }
        public string BatSapLang { get { return _typeHand[26]; } }
        public string Hue { get { return _typeHand[27]; } }
        public string SoChi { get { return _typeHand[28]; } }
        public string Nhat { get { return _typeHand[29]; } }
        public string Nhi { get { return _typeHand[30]; } }
        public string Ba { get { return _typeHand[31]; } }
        public string VeBet { get { return _typeHand[32]; } }
        public string Cong { get { return _typeHand[33]; } }
        public string AnTrang { get { return _typeHand[34]; } }
        public string DenBai { get { return _typeHand[35]; } }
        public string NamDoiThong { get { return _typeHand[36]; } }

        //Language & Currency
        public string Currency { get { return _currency; } }
        /// <summary>
        /// Like Currency above, returns a plain field rather than an array entry.
        /// </summary>
        public string CurrencyReal { get { return _currencyReal; } }

        //AD
        public string CaoCaoName { get { return _myAd[0]; } }
        /// <summary>
        /// CaoCaoName above reads slot 0, and this group continues through slot 3.
        /// </summary>
        public string PhomName { get { return _myAd[1]; } }
        public string BinhName { get { return _myAd[2]; } }
        public string Klondike { get { return _myAd[3]; } }
        
        //Purchase
        public string PurchasingUnavailable { get { return _purchase[0]; } }
        /// <summary>
        /// PurchasingUnavailable above is slot 0. Price n reads slot n + 7, so Price4 reads slot
        /// 11.
        /// </summary>
        public string ExistingPurchasePending { get { return _purchase[1]; } }
        public string ProductUnavailable { get { return _purchase[2]; } }
        public string SignatureInvalid { get { return _purchase[3]; } }
        public string UserCancelled { get { return _purchase[4]; } }
        public string PaymentDeclined { get { return _purchase[5]; } }
        public string DuplicateTransaction { get { return _purchase[6]; } }
        public string Unknown { get { return _purchase[7]; } }
        public string Price1 { get { return _purchase[8]; } }
        public string Price2 { get { return _purchase[9]; } }
        public string Price3 { get { return _purchase[10]; } }
        public string Price4 { get { return _purchase[11]; } }
        public string Price5 { get { return _purchase[12]; } }
        public string Price6 { get { return _purchase[13]; } }
        public string BonusRemoveAds { get { return _purchase[14]; } }

        //Achievements
        public string Achievement(int id) { return _achievements[id - 1]; }

        /// <summary>
        /// Like Achievement above, takes a one-based id: id 1 reads slot 0, id 5 reads slot 4, and
        /// id 0 gives index -1 and throws IndexOutOfRangeException.
        /// </summary>
        public string AchievementDescription(int id) { return _achievementsDescription[id - 1]; }

        //Bo chia bai
        public string KieuChoiName(int index) { return _kieuChoi[index]; }

        //Luat choi De
        public string LuatChoiName(int index) { return _luatChoi[index]; }

        /// <summary>
        /// Level and Name take zero-based indexes, unlike the achievement methods.
        /// </summary>
        public string Level(int index) { return _level[index]; }
        public string Name(int index) { return _names[index]; }

        /// <summary>
        /// Reads three fixed slots of _moneyShort.
        /// </summary>
        public string NganShort { get { return _moneyShort[0]; } }
        public string TrieuShort { get { return _moneyShort[1]; } }
        public string TyShort { get { return _moneyShort[2]; } }

        //Medal details
        public string MedalName(int index) { return _medalNames[index]; }
        /// <summary>
        /// Given the same index as MedalName, returns that medal's requirement; for example, index
        /// 2 reads slot 2 of both arrays.
        /// </summary>
        public string MedalRequirement(int index) { return _medalRequires[index]; }
        public string MedalInfos(int index) { return _medalInfos[index]; }
    }
}
