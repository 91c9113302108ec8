// Stand-in for UnityEngine's runtime services: Application, Debug (to standard error), Time
// (simulated), Screen, SystemInfo (a device id kept in the data folder), Input (set by the host)
// and LogType; plus (not a Unity API) the data folder and quit flag behind them.
using System;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal static class StandInRuntime
    {
        private static string dataDir;
        internal static bool QuitRequested;

        /// <summary>STANDIN_DATA_DIR, else ~/.lieng-standin; read at first use and at each Reset.</summary>
        internal static string DataDir
        {
            get
            {
                if (dataDir == null)
                {
                    string fromEnv = Environment.GetEnvironmentVariable("STANDIN_DATA_DIR");
                    dataDir = string.IsNullOrEmpty(fromEnv)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lieng-standin")
                        : Path.GetFullPath(fromEnv);
                }
                Directory.CreateDirectory(dataDir);
                return dataDir;
            }
        }

        internal static void Reset()
        {
            dataDir = null;
            QuitRequested = false;
            PlayerPrefs.Reload();
            SystemInfo.ForgetDeviceId();
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            EventSystem.current = null;
            Input.Clear();
            Screen.Clear();
        }
    }

    public enum LogType
    {
        Log = 3
    }

    /// <summary>Each message is one line on standard error: "[log] ", "[warning] " or "[error] ".</summary>
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object message)
        {
            Write("[log] ", message);
        }

        public static void LogWarning(object message)
        {
            Write("[warning] ", message);
        }

        public static void LogError(object message)
        {
            Write("[error] ", message);
        }

        private static void Write(string prefix, object message)
        {
            Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class Time
    {
        /// <summary>Simulated seconds since the world was reset.</summary>
        public static float time
        {
            get { return (float)StandInScheduler.Now; }
        }

        /// <summary>Always the host's fixed frame length.</summary>
        public static float deltaTime
        {
            get { return Host.FrameTime; }
        }
    }

    public static class Application
    {
        /// <summary>The build's version (the informational version without any "+hash").</summary>
        public static string version
        {
            get
            {
                Assembly assembly = typeof(Application).Assembly;
                AssemblyInformationalVersionAttribute info = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
                string v = info != null ? info.InformationalVersion : assembly.GetName().Version.ToString(3);
                int plus = v.IndexOf('+');
                return plus >= 0 ? v.Substring(0, plus) : v;
            }
        }

        /// <summary>The build's "ApplicationIdentifier" assembly metadata.</summary>
        public static string identifier
        {
            get
            {
                foreach (AssemblyMetadataAttribute meta in typeof(Application).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
                {
                    if (meta.Key == "ApplicationIdentifier")
                    {
                        return meta.Value;
                    }
                }
                return "";
            }
        }

        /// <summary>The data folder (Host.DataDir).</summary>
        public static string temporaryCachePath
        {
            get { return StandInRuntime.DataDir; }
        }

        /// <summary>No browser here: writes "open url: URL" to standard output.</summary>
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("open url: " + url);
        }

        /// <summary>Saves PlayerPrefs and tells the host to end (Host.QuitRequested).</summary>
        public static void Quit()
        {
            StandInRuntime.QuitRequested = true;
            PlayerPrefs.Save();
        }
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
        AutoRotation = 5
    }

    /// <summary>A fixed landscape screen; the orientation settings are only kept.</summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }

        public static ScreenOrientation orientation { get; set; }

        public static bool autorotateToPortrait { get; set; }

        public static bool autorotateToPortraitUpsideDown { get; set; }

        public static bool autorotateToLandscapeLeft { get; set; }

        public static bool autorotateToLandscapeRight { get; set; }

        internal static void Clear()
        {
            orientation = ScreenOrientation.LandscapeLeft;
            autorotateToPortrait = false;
            autorotateToPortraitUpsideDown = false;
            autorotateToLandscapeLeft = false;
            autorotateToLandscapeRight = false;
        }

        static Screen()
        {
            Clear();
        }
    }

    public static class SystemInfo
    {
        private static string deviceId;

        /// <summary>A GUID made on first use and kept in device-id.txt in the data folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    string file = Path.Combine(StandInRuntime.DataDir, "device-id.txt");
                    string stored = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
                    if (stored.Length == 0)
                    {
                        stored = Guid.NewGuid().ToString("N");
                        File.WriteAllText(file, stored);
                    }
                    deviceId = stored;
                }
                return deviceId;
            }
        }

        internal static void ForgetDeviceId()
        {
            deviceId = null;
        }
    }

    /// <summary>The mouse as the host sets it: a position, and a press or release that counts for
    /// the next frame only.</summary>
    public static class Input
    {
        private static Vector3 position;
        private static bool pendingDown;
        private static bool pendingUp;
        private static bool down;
        private static bool up;

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        internal static void Set(Vector3 newPosition, bool press, bool release)
        {
            position = newPosition;
            pendingDown |= press;
            pendingUp |= release;
        }

        internal static void BeginFrame()
        {
            down = pendingDown;
            up = pendingUp;
            pendingDown = false;
            pendingUp = false;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
        }

        internal static void Clear()
        {
            position = Vector3.zero;
            pendingDown = false;
            pendingUp = false;
            down = false;
            up = false;
        }
    }
}
