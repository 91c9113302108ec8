// Registers the prefabs and the three scenes (build order: 0 MenuStart, 1 Play, 2 Test), and
// builds the pieces more than one scene uses.
using CodeStage.AntiCheat.ObscuredTypes;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static class Scenes
    {
        public const string MenuStart = "MenuStart";
        public const string Play = "Play";
        public const string Test = "Test";

        /// <summary>Prefabs first, then the scenes in build order.</summary>
        public static void RegisterAll()
        {
            Prefabs.RegisterAll();
            Host.RegisterScene(MenuStart, MenuScene.Build);
            Host.RegisterScene(Play, PlayScene.Build);
            Host.RegisterScene(Test, TestScene.Build);
        }

        /// <summary>
        /// The NotiBoard root (not named "Canvas": it survives into the Play scene, which finds
        /// its own "Canvas"). Boards, in the child order NotiBoard reads its Texts and Buttons:
        /// BoardNoti: Message, ButtonOk(Label); BoardNoti2: Message, ButtonNo(Label),
        /// ButtonYes(Label); BoardNoti3: Message, ButtonNo, ButtonYes, ButtonLater (each with a
        /// Label); BoardLoading: Message, ButtonCloseLoading; and the direct child
        /// "ContainFadeText" for the fade messages.
        /// </summary>
        public static NotiBoard BuildNotiBoard()
        {
            var root = Ui("NotiBoard", null, 0f, 0f, 1280f, 720f);
            var board = root.AddComponent<NotiBoard>();

            var noti = Panel("BoardNoti", root);
            Label("Message", noti, "");
            Btn("ButtonOk", noti, "", 0f, -80f);

            var noti2 = Panel("BoardNoti2", root);
            Label("Message", noti2, "");
            Btn("ButtonNo", noti2, "", -100f, -80f);
            Btn("ButtonYes", noti2, "", 100f, -80f);

            var noti3 = Panel("BoardNoti3", root);
            Label("Message", noti3, "");
            Btn("ButtonNo", noti3, "", -150f, -80f);
            Btn("ButtonYes", noti3, "", 0f, -80f);
            Btn("ButtonLater", noti3, "", 150f, -80f);

            var loading = Panel("BoardLoading", root);
            Label("Message", loading, "Loading...");
            Close(Btn("ButtonCloseLoading", loading, 200f, 100f), loading);

            Ui("ContainFadeText", root, 0f, 200f, 600f, 300f);

            board.boardNoti = noti;
            board.boardNoti2 = noti2;
            board.boardNoti3 = noti3;
            board.boardLoading = loading;
            board.prefabFadeText = Prefabs.FadeText;
            return board;
        }

        /// <summary>A hidden popup panel.</summary>
        internal static GameObject Panel(string name, GameObject parent)
        {
            var panel = Ui(name, parent, 0f, 0f, 600f, 400f);
            panel.SetActive(false);
            return panel;
        }

        /// <summary>
        /// The add-chips popup (both scenes): PopupThemXu with ButtonWatchVideo -> XemVideo and
        /// CloseThemXu. Hidden.
        /// </summary>
        internal static GameObject BuildPopupThemXu(GameObject parent)
        {
            var popup = Panel("PopupThemXu", parent);
            var themXu = popup.AddComponent<PopupThemXu>();
            On(Btn("ButtonWatchVideo", popup, 0f, -50f).onClick, themXu, "XemVideo");
            Close(Btn("CloseThemXu", popup, 250f, 170f), popup);
            return popup;
        }
    }

    /// <summary>The AI self-play scene: one object with Test (its own defaults) and TestAI.</summary>
    public static class TestScene
    {
        public static void Build()
        {
            var go = Go("Test");
            go.AddComponent<global::Test>();
            go.AddComponent<Lieng.TestAI>();
            go.AddComponent<ExitGame>();
        }
    }
}
