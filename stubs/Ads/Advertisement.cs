// Stand-in for Unity Ads (rewarded video service): a small working replacement, not the real library.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // No video to show here: it counts as watched to the end.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad: showing " + placementId);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
