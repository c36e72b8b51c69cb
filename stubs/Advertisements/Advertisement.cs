// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad network can be reached here: the
// rewarded ad is always ready and plays to its end.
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
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad " + placementId + " played to its end");
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
