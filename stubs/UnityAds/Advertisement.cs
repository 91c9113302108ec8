// Stand-in for the Unity Ads SDK (an ad service, not rebuilt): after Initialize every placement
// is ready; a shown video ends after a few simulated seconds with its result. Tests may make ads
// not ready or set the result of the next video.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public const float VideoSeconds = 3f;

        /// <summary>Test hook: false makes every placement not ready.</summary>
        public static bool Ready = true;

        /// <summary>Test hook: the result of the next video shown; it then goes back to Finished.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        private static bool _initialized;

        /// <summary>Not an SDK member (Host.Reset): a fresh world is a new app start, which has to
        /// Initialize again. The test hooks are left as they are.</summary>
        internal static void ResetStandIn()
        {
            _initialized = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            _initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return _initialized && Ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            var result = NextResult;
            NextResult = ShowResult.Finished;
            Console.WriteLine("ad: unity video " + placementId);
            Host.Post(() =>
            {
                if (options != null && options.resultCallback != null)
                    options.resultCallback(result);
            }, VideoSeconds);
        }
    }
}
