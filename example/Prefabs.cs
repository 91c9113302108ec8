// The prefab assets the scripts load from Resources (registered by path) or hold in fields.
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static class Prefabs
    {
        /// <summary>The fade-text message (NotiBoard.prefabFadeText).</summary>
        public static GameObject FadeText { get; private set; }

        /// <summary>The end-of-round video offer (VideoPromoteManager.VideoPrefab).</summary>
        public static GameObject VideoOffer { get; private set; }

        /// <summary>The holiday-gift effect (FirstRun.effectTet).</summary>
        public static GameObject EffectTet { get; private set; }

        /// <summary>Makes every prefab and registers the ones loaded by Resources path.</summary>
        public static void RegisterAll()
        {
            // Card: RectTransform with a size (GameObjectManager reads sizeDelta), Image, Button.
            var laBai = Host.NewPrefab("LaBai");
            laBai.AddComponent<RectTransform>().sizeDelta = new Vector2(60f, 84f);
            laBai.AddComponent<Image>();
            laBai.AddComponent<Button>();
            Host.RegisterPrefab("LaBai", laBai);

            // Money texts: Text and Canvas on the root.
            Host.RegisterPrefab("Texts/MoneyIncrease", MoneyText("MoneyIncrease"));
            Host.RegisterPrefab("Texts/MoneyDecrease", MoneyText("MoneyDecrease"));

            // Flares: a Canvas on the root.
            Host.RegisterPrefab("Particles/FlareWin", WithCanvas("FlareWin"));
            Host.RegisterPrefab("Particles/FlareLose", WithCanvas("FlareLose"));

            // Level-up burst: a particle effect that removes itself after two seconds.
            var levelup = Host.NewPrefab("Levelup");
            SelfDestroying(levelup, "Play", 2f);
            Host.RegisterPrefab("Particles/Levelup", levelup);

            // Flying chip: the game's FlyingCoin moves it.
            var coin = Host.NewPrefab("FlyingCoin");
            coin.AddComponent<RectTransform>().sizeDelta = new Vector2(20f, 20f);
            coin.AddComponent<FlyingCoin>();
            Host.RegisterPrefab("Prefab/FlyingCoin", coin);

            // Leaderboard row.
            var rank = Host.NewPrefab("Rank");
            RankRow(rank);
            Host.RegisterPrefab("Prefab/Rank", rank);

            // The pointing hand of GameObjectManager.HienBanTay.
            var hand = Host.NewPrefab("HandAnimate");
            hand.AddComponent<RectTransform>().sizeDelta = new Vector2(40f, 40f);
            Host.RegisterPrefab("Prefab/HandAnimate", hand);

            FadeText = MakeFadeText();
            VideoOffer = MakeVideoOffer();
            EffectTet = Host.NewPrefab("EffectTet");
        }

        /// <summary>
        /// The children LeaderBoard looks up by name: MyRank, Avatar, TextTen, TextXu (also used
        /// for the grid's fixed "Rank (1..3)" rows).
        /// </summary>
        public static void RankRow(GameObject row)
        {
            if (row.GetComponent<RectTransform>() == null)
                row.AddComponent<RectTransform>().sizeDelta = new Vector2(600f, 60f);
            Label("MyRank", row, "", -250f);
            Picture("Avatar", row, null, -180f, 0f, 50f, 50f);
            Label("TextTen", row, "", 0f);
            Label("TextXu", row, "", 200f);
        }

        private static GameObject MoneyText(string name)
        {
            var go = Host.NewPrefab(name);
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(200f, 60f);
            go.AddComponent<Text>();
            go.AddComponent<Canvas>();
            return go;
        }

        private static GameObject WithCanvas(string name)
        {
            var go = Host.NewPrefab(name);
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(150f, 150f);
            go.AddComponent<Canvas>();
            return go;
        }

        /// <summary>
        /// An Animator whose one state ends after `seconds` and then removes the object (the
        /// state carries the game's DisAppearBehavior, which destroys the animator's object on
        /// exit).
        /// </summary>
        private static void SelfDestroying(GameObject go, string state, float seconds)
        {
            var animator = go.AddComponent<Animator>();
            animator.AddState(state, seconds, "Gone", new DisAppearBehavior());
            animator.AddState("Gone", 0f, null);
        }

        /// <summary>
        /// NotiBoard's fade text: Text and Animator on the root. The message shows for 2.5 s,
        /// then "fadeOut" (0.5 s; NotiBoard also jumps older messages straight to it) removes it.
        /// </summary>
        private static GameObject MakeFadeText()
        {
            var go = Host.NewPrefab("FadeText");
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(600f, 60f);
            go.AddComponent<Text>();
            var animator = go.AddComponent<Animator>();
            animator.AddState("show", 2.5f, "fadeOut");
            animator.AddState("fadeOut", 0.5f, "Gone", new DisAppearBehavior());
            animator.AddState("Gone", 0f, null);
            return go;
        }

        /// <summary>
        /// The video offer: Button, Animator, FillVideoComponent and a child Text. The "Fill"
        /// state (2 s at speed 1; its speed is the "speedFill" parameter, 0.2 from
        /// VideoPromoteManager.speedShow, so 10 s) carries FillingVideoExitBehavior and leads to
        /// "Idle"; "DisAppear" (0.5 s) carries DisAppearBehavior, which removes the offer, and
        /// leads to the empty "Gone".
        /// </summary>
        private static GameObject MakeVideoOffer()
        {
            var go = Host.NewPrefab("VideoOffer");
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(200f, 80f);
            go.AddComponent<Button>();
            var animator = go.AddComponent<Animator>();
            animator.AddState("Fill", 2f, "Idle", new FillingVideoExitBehavior());
            animator.AddState("Idle", 0f, null);
            animator.AddState("DisAppear", 0.5f, "Gone", new DisAppearBehavior());
            animator.AddState("Gone", 0f, null);
            animator.SpeedState = "Fill";
            animator.SpeedParameter = "speedFill";
            go.AddComponent<FillVideoComponent>();
            Label("Label", go, "");
            return go;
        }
    }
}
