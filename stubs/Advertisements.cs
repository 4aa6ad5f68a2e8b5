// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): there is no ad to fill here, so
// no video is ever ready and a show reports that nothing was shown.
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
        public static bool IsReady() => false;

        public static void Show(string placementId, ShowOptions options = null) => options?.resultCallback?.Invoke(ShowResult.Failed);
    }
}
