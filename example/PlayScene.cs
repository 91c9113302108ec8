// The table scene, "Play" (build index 1).
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static class PlayScene
    {
        /// <summary>
        /// Objects in Awake order: Switcher (the prefs key, for a direct start; a no-op after the
        /// menu), a NotiBoard only when none survives from the menu, AdVideoManager (before
        /// VideoPromoteManager), the "Canvas" with the table, the voice AudioSource, and last
        /// "GameManager" with GameObjectManager, RealPlay and VideoPromoteManager in that order
        /// (GameObjectManager must awake before RealPlay), plus ExitGame.
        /// </summary>
        public static void Build()
        {
            Go("Switcher").AddComponent<Switcher>();
            if (NotiBoard.Instance == null)
                Scenes.BuildNotiBoard();
            Go("AdVideoManager").AddComponent<AdVideoManager>();

            var canvas = Ui("Canvas", null, 0f, 0f, 1280f, 720f);
            canvas.AddComponent<Canvas>();
            Ui("Cards", canvas, 0f, 0f, 1280f, 720f);
            var deck = Picture("Deck", canvas, CardBack, 0f, 60f, 60f, 84f).gameObject;
            var flyingBack = Picture("FlyingBack", canvas, CardBack, 0f, 60f, 60f, 84f).gameObject;
            var anchor = Ui("Anchor", canvas, 0f, 0f, 1f, 1f);
            var cardsLeft = Label("CardsLeft", canvas, "", 0f, 120f);
            var pot = Ui("Pot", canvas, 0f, -10f, 200f, 40f);
            var potText = Label("PotText", pot, "0");

            var layouts = new GameObject[8];
            for (var n = 1; n <= 8; n++)
                layouts[n - 1] = Layout(canvas, n);

            // The human's turn panel.
            var turn = Ui("TurnPanel", canvas, 0f, -300f, 800f, 100f);
            var fold = Btn("Fold", turn, -300f, 0f);
            var raise = Btn("Raise", turn, "", -100f, 0f);
            var allIn = Btn("AllIn", turn, 100f, 0f);
            var call = Btn("Call", turn, 300f, 0f);
            var sliderObject = Ui("BetSlider", turn, 0f, 50f, 300f, 20f);
            var slider = sliderObject.AddComponent<Slider>();
            slider.minValue = 0f;
            slider.wholeNumbers = true;
            var betAmount = Label("BetAmount", turn, "", 200f, 50f);

            var replay = Btn("ButtonReplay", canvas, "", 0f, -200f);
            var home = Btn("Home", canvas, -580f, 320f);
            var pause = Btn("Pause", canvas, 580f, 320f);
            var themXu = Scenes.BuildPopupThemXu(canvas);

            var voice = Go("Voice").AddComponent<AudioSource>();

            var manager = Go("GameManager");
            var objects = manager.AddComponent<GameObjectManager>();
            var realPlay = manager.AddComponent<RealPlay>();
            var promote = manager.AddComponent<VideoPromoteManager>();
            var exit = manager.AddComponent<ExitGame>();

            objects._boBaiMiddle = deck;
            objects._tempMatBai = flyingBack;
            objects._matBaiVoHinh = anchor;
            objects._buttonChoiLai = replay.gameObject;
            objects._buttonTo = raise.gameObject;
            objects._popupThemXU = themXu;
            objects._backOpacity = turn;
            objects._xuSlider = sliderObject;
            objects.PlayersContent = layouts;
            objects.PlayerObjs = Children(layouts[7]);
            objects._numberCardLeft = cardsLeft;
            objects._choiTiepText = replay.GetComponentInChildren<Text>();
            objects._totalBetText = potText;
            objects._sliderXuCuocText = betAmount;
            objects.VideoPromoteManager = promote;
            objects._voiceSources = voice;
            promote.VideoPrefab = Prefabs.VideoOffer;
            promote.CanvasObj = canvas;

            On(fold.onClick, objects, "ActionNguoiChoi", 0);
            On(raise.onClick, objects, "ActionNguoiChoi", 1);
            On(allIn.onClick, objects, "ActionNguoiChoi", 2);
            On(call.onClick, objects, "ActionNguoiChoi", 3);
            On(slider.onValueChanged, objects, "SliderXuCuocChange");
            On(replay.onClick, realPlay, "ChoiLai");
            On(home.onClick, exit, "ThoatPlay");
            On(pause.onClick, realPlay, "PauseToggle");
        }

        /// <summary>
        /// The seat layout for n players, "Seats{n}", holding Player1..Player{n} around the
        /// table, Player1 (the human) at the bottom. Each seat: BackCard, Avatar (Image; Body,
        /// Emotion (hidden), Border (the turn marker, a Text "TURN")), TenText, ChipText, Chat
        /// (Text on itself, hidden).
        /// </summary>
        private static GameObject Layout(GameObject canvas, int n)
        {
            var layout = Ui("Seats" + n, canvas, 0f, 0f, 1280f, 720f);
            for (var k = 1; k <= n; k++)
            {
                var angle = -Mathf.PI / 2f - (k - 1) * 2f * Mathf.PI / n;
                var seat = Ui("Player" + k, layout, 480f * Mathf.Cos(angle), 260f * Mathf.Sin(angle), 160f, 160f);
                Picture("BackCard", seat, CardBack, 70f, 0f, 60f, 84f);
                var avatar = Picture("Avatar", seat, null, 0f, 0f).gameObject;
                Picture("Body", avatar, null, 0f, 0f, 70f, 70f);
                Picture("Emotion", avatar, null, 30f, 30f, 40f, 40f).gameObject.SetActive(false);
                Label("Border", avatar, "TURN", 0f, 50f);
                Label("TenText", seat, "", 0f, -50f);
                Label("ChipText", seat, "", 0f, -70f);
                Label("Chat", seat, "", 0f, 70f).gameObject.SetActive(false);
            }
            return layout;
        }

        private static GameObject[] Children(GameObject parent)
        {
            var children = new GameObject[parent.transform.childCount];
            for (var i = 0; i < children.Length; i++)
                children[i] = parent.transform.GetChild(i).gameObject;
            return children;
        }
    }
}
