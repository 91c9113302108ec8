// Stand-in for the Unity engine's player loop: the host-facing side of the engine stand-in.
// Not a Unity API. The host (example/) and the tests use it to register scenes and prefabs,
// step simulated frames and feed input; the other stand-ins use it to answer on a later frame.
using System;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Length of one simulated frame, in simulated seconds.</summary>
        public const float FrameTime = 0.05f;

        /// <summary>STANDIN_DATA_DIR, or a folder under the user's home; created on demand.</summary>
        public static string DataDir
        {
            get { return StandInRuntime.DataDir; }
        }

        /// <summary>A fresh world: every object gone (no callbacks), no scenes, no prefabs,
        /// no pending posts, time 0, input cleared, PlayerPrefs reloaded from DataDir,
        /// QuitRequested false, the ad SDKs' events without subscribers and Unity Ads not
        /// initialized (their test hooks are kept). Game statics are left as they are.</summary>
        public static void Reset()
        {
            StandInWorld.Reset();
            StandInScheduler.Reset();
            StandInRuntime.Reset();
            Resources.ResetPrefabs();
            WWW.ForgetPending();
            // The ad SDK stand-ins' static state belongs to the app run, not to the game.
            AdColony.Ads.ResetStandIn();
            Advertisements.Advertisement.ResetStandIn();
        }

        /// <summary>Adds a scene in build order (first registered = build index 0). The builder
        /// creates the scene's objects; their Awake/OnEnable run after it returns, in build order.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (name == null || build == null)
            {
                throw new ArgumentNullException(name == null ? "name" : "build");
            }
            StandInWorld.RegisterScene(name, build);
        }

        /// <summary>Makes a prefab asset root: not in any scene, never found, no lifecycle calls,
        /// kept across scene loads. Children parented under it are part of the asset.
        /// Components added to it get no Awake until an Instantiate'd copy is made.</summary>
        public static GameObject NewPrefab(string name)
        {
            return StandInWorld.NewPrefab(name);
        }

        /// <summary>Makes Resources.Load(path) / Load&lt;GameObject&gt;(path) return this prefab.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            if (path == null || Object.IsDead(prefab))
            {
                throw new ArgumentNullException(path == null ? "path" : "prefab");
            }
            Resources.RegisterPrefab(path, prefab);
        }

        /// <summary>Loads a scene now (by name or build index): same as SceneManager.LoadScene
        /// followed by one frame.</summary>
        public static void Start(string sceneName)
        {
            int index;
            if (StandInWorld.SceneIndexOf(sceneName) < 0 && int.TryParse(sceneName, out index))
            {
                StandInWorld.RequestScene(index);
            }
            else
            {
                StandInWorld.RequestScene(sceneName);
            }
            Step();
        }

        /// <summary>Runs one frame: Start for new behaviours, Update, coroutines, Invoke,
        /// posted actions, then end-of-frame destroys and scene loads; advances Time.</summary>
        public static void Step()
        {
            StandInScheduler.Frame++;
            Input.BeginFrame();
            WWW.CompletePending();
            StandInWorld.RunStarts();
            StandInWorld.RunUpdates();
            StandInWorld.RunAnimators(FrameTime);
            StandInScheduler.RunCoroutines();
            StandInScheduler.RunInvokes();
            StandInScheduler.RunPosts();
            StandInWorld.EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>Runs frames until this much simulated time has passed (or the program quits).</summary>
        public static void Run(float seconds)
        {
            double end = StandInScheduler.Now + seconds - StandInScheduler.Epsilon;
            while (StandInScheduler.Now < end && !QuitRequested)
            {
                Step();
            }
        }

        /// <summary>Runs frames until the condition holds, at most maxSeconds; returns whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            double end = StandInScheduler.Now + maxSeconds - StandInScheduler.Epsilon;
            while (!condition())
            {
                if (StandInScheduler.Now >= end || QuitRequested)
                {
                    return false;
                }
                Step();
            }
            return true;
        }

        /// <summary>Runs the action on a later frame (never the current one), after the given
        /// simulated delay. Used by the server and ad stand-ins.</summary>
        public static void Post(Action action, float delaySeconds = 0f)
        {
            StandInScheduler.Post(action, delaySeconds);
        }

        /// <summary>Sets Input.mousePosition; down/up make GetMouseButtonDown/Up(0) true for the next frame only.</summary>
        public static void SetMouse(Vector3 position, bool down, bool up)
        {
            Input.Set(position, down, up);
        }

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested
        {
            get { return StandInRuntime.QuitRequested; }
        }

        /// <summary>Writes PlayerPrefs to DataDir (also done by PlayerPrefs.Save and on quit).</summary>
        public static void SavePrefs()
        {
            PlayerPrefs.Save();
        }
    }
}
