// The menu scene, "MenuStart" (build index 0).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static class MenuScene
    {
        /// <summary>
        /// Objects in Awake order: Switcher and LoadingFirst first (they set the prefs key), the
        /// NotiBoard (only when none survives from an earlier load), AdVideoManager, the music
        /// AudioSource (the only one when MenuStart.Awake looks for it), the language bar, the
        /// menu object "MenuStart", FirstRun, then the popups, hidden until a button opens them.
        /// </summary>
        public static void Build()
        {
            Go("Switcher").AddComponent<Switcher>();
            Go("LoadingFirst").AddComponent<LoadingFirst>();
            if (NotiBoard.Instance == null)
                Scenes.BuildNotiBoard();
            Go("AdVideoManager").AddComponent<AdVideoManager>();
            Go("Music").AddComponent<AudioSource>();

            // Language bar, active at start: its OnEnable replays the saved language.
            var language = Ui("Language", null, 500f, 320f, 240f, 40f);
            var input = language.AddComponent<InputLanguage>();
            input.English = Btn("English", language, -60f, 0f);
            input.VietNam = Btn("VietNam", language, 60f, 0f);
            On(input.English.onClick, input, "Select", "english");
            On(input.VietNam.onClick, input, "Select", "vietnamese");

            // The menu itself (PopupTaoBan hides it by this name).
            var menu = Ui("MenuStart", null, 0f, 0f, 1280f, 720f);
            var menuStart = menu.AddComponent<MenuStart>();
            var profileUi = menu.AddComponent<PlayerProfileUI>();
            var exit = menu.AddComponent<ExitGame>();
            Set(profileUi, "imageAvatar", Picture("PlayerAvatar", menu, null, -550f, 300f));
            Set(profileUi, "textName", Label("PlayerName", menu, "", -420f, 320f));
            Set(profileUi, "textLevel", Label("PlayerLevel", menu, "", -420f, 290f));
            Set(profileUi, "textChip", Label("PlayerChips", menu, "", -420f, 260f));
            Label("Version", menu, "", 550f, -340f).gameObject.AddComponent<VersionGet>();
            // The language titles (the phrase TITLE names one per language); MenuStart shows one.
            Picture("TitleVietnamese", menu, null, 0f, 250f).gameObject.SetActive(false);
            Picture("TitleEnglish", menu, null, 0f, 250f).gameObject.SetActive(false);
            var buttonProfile = Btn("ButtonProfile", menu, -550f, 220f);
            var buttonCreate = Btn("ButtonCreateTable", menu, 0f, 100f);
            var buttonDealer = Btn("ButtonDealer", menu, 0f, 40f);
            var buttonLeaders = Btn("ButtonLeaderboard", menu, 0f, -20f);
            var buttonChips = Btn("ButtonAddChips", menu, 0f, -80f);
            var buttonSettings = Btn("ButtonSettings", menu, 0f, -140f);
            var buttonMore = Btn("ButtonMoreGames", menu, 0f, -200f);
            var buttonExit = Btn("ButtonExit", menu, 0f, -260f);
            On(buttonMore.onClick, menuStart, "OpenSolroDorMarket");
            On(buttonExit.onClick, exit, "ThoatMenuStart");

            // First run: the policy board, whose button opens the profile popup.
            var firstRunObject = Go("FirstRun");
            var firstRun = firstRunObject.AddComponent<FirstRun>();
            var policy = Scenes.Panel("PolicyBoard", firstRunObject);
            var agree = Btn("ButtonAgree", policy, 0f, -150f);

            var profile = BuildProfilePopup();
            var themXu = Scenes.BuildPopupThemXu(null);
            var taoBan = BuildPopupTaoBan(themXu);
            var settings = BuildSettings();
            var leaders = BuildLeaderboard();
            var dealer = BuildDealerPanel();
            Go("EventSystem").AddComponent<EventSystem>();

            firstRun.PolicyBoard = policy;
            firstRun.ProfileEditPopup = profile;
            firstRun.effectTet = Prefabs.EffectTet;
            Open(agree, profile);
            Close(agree, policy);

            Open(buttonProfile, profile);
            Open(buttonCreate, taoBan);
            Open(buttonDealer, dealer);
            Open(buttonLeaders, leaders);
            Open(buttonChips, themXu);
            Open(buttonSettings, settings);
        }

        /// <summary>
        /// "ProfilePopup" (SelectAvatarManager): InputName, AvatarList (the avatar elements, made
        /// from the hidden template "AvatarChoice", plus the selection marker AvatarBorder),
        /// ButtonStart (label = SelectAvatarManager.Button) -> SaveAvatar.
        /// </summary>
        private static GameObject BuildProfilePopup()
        {
            var popup = Scenes.Panel("ProfilePopup", null);
            var manager = popup.AddComponent<SelectAvatarManager>();
            manager.inputName = Ui("InputName", popup, 0f, 150f, 300f, 40f).AddComponent<InputField>();
            var list = Ui("AvatarList", popup, 0f, 0f, 560f, 240f);
            manager.contentElement = list;
            manager.borderAvatarElement = Picture("AvatarBorder", list, null, 0f, 0f, 90f, 90f).gameObject;

            var element = Picture("AvatarChoice", popup, null, 0f, 0f, 80f, 80f).gameObject;
            var button = element.AddComponent<Button>();
            var select = element.AddComponent<SelectAvatarElement>();
            On(button.onClick, select, "SelectAvatar");
            element.SetActive(false);
            manager.avatarElement = element;

            var start = Btn("ButtonStart", popup, "", 0f, -160f);
            manager.Button = start.GetComponentInChildren<Text>();
            On(start.onClick, manager, "SaveAvatar");
            return popup;
        }

        /// <summary>
        /// "PopupTaoBan": BetSlider (0..2, whole numbers) -> UpdateMucCuoc(the slider), BetText,
        /// PlayerCount dropdown (index i = 8 - i players) -> UpdateSoNguoi, ButtonPlay ->
        /// LoadPlayScene, CloseTable.
        /// </summary>
        private static GameObject BuildPopupTaoBan(GameObject themXu)
        {
            var popup = Scenes.Panel("PopupTaoBan", null);
            var taoBan = popup.AddComponent<PopupTaoBan>();

            var slider = Ui("BetSlider", popup, 0f, 80f, 300f, 20f).AddComponent<Slider>();
            slider.minValue = 0f;
            slider.maxValue = 2f;
            slider.wholeNumbers = true;
            On(slider.onValueChanged, taoBan, "UpdateMucCuoc", slider);
            taoBan.SliderMucCuoc = slider;
            taoBan.MucCuocText = Label("BetText", popup, "", 0f, 40f);

            var dropdown = Ui("PlayerCount", popup, 0f, -20f, 120f, 30f).AddComponent<Dropdown>();
            for (var players = 8; players >= 2; players--)
                dropdown.options.Add(new Dropdown.OptionData(players.ToString()));
            On(dropdown.onValueChanged, taoBan, "UpdateSoNguoi");
            taoBan.SoNguoiDropDown = dropdown;

            On(Btn("ButtonPlay", popup, 0f, -120f).onClick, taoBan, "LoadPlayScene");
            Close(Btn("CloseTable", popup, 250f, 170f), popup);
            taoBan.PopupThemXu = themXu;
            return popup;
        }

        /// <summary>
        /// "Settings" (SettingPopup): AmSyvaza/SoundToggle -> AudioToggle.ToggleAudio,
        /// GiongNoi/VoiceToggle -> ToggleVoice, ButtonPolicy -> OpenPolicy, ButtonReport ->
        /// OpenReport, CloseSettings.
        /// </summary>
        private static GameObject BuildSettings()
        {
            var popup = Scenes.Panel("Settings", null);
            var setting = popup.AddComponent<SettingPopup>();
            Switch(Go("AmSyvaza", popup, 0f, 100f), "SoundToggle", "ToggleAudio");
            Switch(Go("GiongNoi", popup, 0f, 50f), "VoiceToggle", "ToggleVoice");
            On(Btn("ButtonPolicy", popup, 0f, -50f).onClick, setting, "OpenPolicy");
            On(Btn("ButtonReport", popup, 0f, -100f).onClick, setting, "OpenReport");
            Close(Btn("CloseSettings", popup, 250f, 170f), popup);
            return popup;
        }

        private static void Switch(GameObject parent, string name, string method)
        {
            var toggle = Ui(name, parent, 0f, 0f, 60f, 30f).AddComponent<Toggle>();
            var audioToggle = toggle.gameObject.AddComponent<AudioToggle>();
            On(toggle.onValueChanged, audioToggle, method);
        }

        /// <summary>
        /// "Leaderboard" (LeaderManager): tabs TabMyRank / TabTop (Image + Button: show their list,
        /// hide the other, MoveScroll2MyRank(0 / 1)), MyRankRange, ScrollMyRank/GridMyRank and
        /// ScrollTop/GridTop (ScrollRects and the two grids with "Rank (1..3)"), CloseLeaderboard.
        /// The Top list shows first.
        /// </summary>
        private static GameObject BuildLeaderboard()
        {
            var popup = Scenes.Panel("Leaderboard", null);
            var manager = popup.AddComponent<LeaderManager>();
            var tabMy = Picture("TabMyRank", popup, null, -100f, 170f, 180f, 40f);
            var tabTop = Picture("TabTop", popup, null, 100f, 170f, 180f, 40f);
            manager.myRankRange = Label("MyRankRange", popup, "", 0f, 130f);

            var scrollMy = Ui("ScrollMyRank", popup, 0f, -40f, 600f, 300f);
            var gridMy = Grid("GridMyRank", scrollMy);
            var scrollTop = Ui("ScrollTop", popup, 0f, -40f, 600f, 300f);
            var gridTop = Grid("GridTop", scrollTop);
            scrollMy.SetActive(false);

            manager.imageTabMyRank = tabMy;
            manager.imageTabTopRank = tabTop;
            manager.listRankScroll = new[] { scrollMy.AddComponent<ScrollRect>(), scrollTop.AddComponent<ScrollRect>() };
            manager.contentGrid = new[] { gridMy, gridTop };

            var buttonMy = tabMy.gameObject.AddComponent<Button>();
            Open(buttonMy, scrollMy);
            Close(buttonMy, scrollTop);
            On(buttonMy.onClick, manager, "MoveScroll2MyRank", 0);
            var buttonTop = tabTop.gameObject.AddComponent<Button>();
            Open(buttonTop, scrollTop);
            Close(buttonTop, scrollMy);
            On(buttonTop.onClick, manager, "MoveScroll2MyRank", 1);

            Close(Btn("CloseLeaderboard", popup, 280f, 170f), popup);
            return popup;
        }

        private static GameObject Grid(string name, GameObject scroll)
        {
            var grid = Ui(name, scroll, 0f, 0f, 600f, 300f);
            for (var i = 1; i <= 3; i++)
                Prefabs.RankRow(Ui("Rank (" + i + ")", grid, 0f, 100f - 60f * i, 600f, 60f));
            return grid;
        }

        /// <summary>
        /// "DealerPanel" (PlayerAvatars on the panel itself, so it awakes before WaiterDiv uses
        /// it): Seat1..Seat4 (Avatar, Name, Chips), then "WaiterDiv": Deck (backMiddle, the
        /// swipe start), DealTarget1..4 (backCards, placed toward WaiterDiv's swipe directions:
        /// down-left, right, up, left), the hidden card template DealtCard, ButtonDealerHome
        /// (closes the panel), Hand (legacy Animation, clips hand_div0..3), CardsLeft.
        /// </summary>
        private static GameObject BuildDealerPanel()
        {
            var panel = Scenes.Panel("DealerPanel", null);
            var avatars = panel.AddComponent<PlayerAvatars>();
            Vector2[] toward = { new Vector2(-1f, -1f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(-1f, 0f) };
            avatars.PlayerObjs = new GameObject[4];
            avatars.AvatarImages = new Image[4];
            avatars.NameTexts = new Text[4];
            avatars.XuTexts = new Text[4];
            for (var i = 0; i < 4; i++)
            {
                var at = toward[i].normalized * 320f;
                var seat = Ui("Seat" + (i + 1), panel, at.x, at.y, 160f, 140f);
                avatars.PlayerObjs[i] = seat;
                avatars.AvatarImages[i] = Picture("Avatar", seat, null, 0f, 20f);
                avatars.NameTexts[i] = Label("Name", seat, "", 0f, -40f);
                avatars.XuTexts[i] = Label("Chips", seat, "", 0f, -65f);
            }

            var area = Ui("WaiterDiv", panel, 0f, 0f, 1280f, 720f);
            var waiter = area.AddComponent<WaiterDiv>();
            waiter.backMiddle = Picture("Deck", area, CardBack, 0f, 0f, 100f, 140f).gameObject;
            waiter.backCards = new GameObject[4];
            for (var i = 0; i < 4; i++)
            {
                var at = toward[i].normalized * 220f;
                waiter.backCards[i] = Ui("DealTarget" + (i + 1), area, at.x, at.y, 60f, 84f);
            }
            var card = Picture("DealtCard", area, CardBack, 0f, 0f, 60f, 84f).gameObject;
            card.SetActive(false);
            waiter.card = card;
            waiter.homeButton = Btn("ButtonDealerHome", area, -580f, 320f);
            Close(waiter.homeButton, panel);
            var hand = Go("Hand", area, 0f, -60f);
            var animation = hand.AddComponent<Animation>();
            for (var i = 0; i < 4; i++)
                animation.AddClip(new AnimationClip { legacy = true }, "hand_div" + i);
            waiter.handAnimation = animation;
            waiter.numberCardLeft = Label("CardsLeft", area, "12", 0f, 90f);
            waiter.players = avatars.PlayerObjs;
            waiter.playerAvatar = avatars;
            return panel;
        }
    }
}
