// Stand-in for the Unity Ads SDK: no ad is fetched or shown. A placement is ready once the SDK is
// initialized and the placement loaded (the default one once initialized); Show prints the
// placement, keeps it in `shown` and reports Finished.
using System;
using System.Collections.Generic;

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
        static bool initialized;
        static readonly HashSet<string> loaded = new HashSet<string>();
        public static readonly List<string> shown = new List<string>();

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady() => initialized;

        public static bool IsReady(string placementId) => initialized && loaded.Contains(placementId);

        public static void Load(string placementId) => loaded.Add(placementId);

        public static void Show() => Show("default");

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("ad " + placementId);
            shown.Add(placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        public static class Banner
        {
            public static void Show(string placementId) => Advertisement.Show(placementId);
        }

        internal static void Clear()
        {
            initialized = false;
            loaded.Clear();
            shown.Clear();
        }
    }
}
