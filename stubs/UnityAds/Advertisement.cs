// Stand-in for Unity Ads (UnityEngine.Advertisements): every video is ready and is watched to the end.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Action<ShowResult> callback = showOptions == null ? null : showOptions.resultCallback;
            if (callback != null)
            {
                // The callback gets Finished on the next Engine.Frame, and no ad is shown first.
                Engine.NextFrame(() => callback(ShowResult.Finished));
            }
        }
    }
}
