// Stand-in for Unity's ad service (UnityEngine.Advertisements). No ads are served here: the
// stand-in is always ready and reports each shown ad as watched to the end (ShowResult.Finished),
// unless a test sets Result to Skipped or Failed.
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
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions options) => options?.resultCallback?.Invoke(Result);
    }
}
