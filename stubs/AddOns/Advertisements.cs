// Stand-in for the advertisement service (UnityEngine.Advertisements): always ready; Show reports
// Finished to the caller's resultCallback on a later frame, as the service would after the ad.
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
        public static bool IsReady() { return true; }
        public static bool IsReady(string placementId) { return true; }
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement shown: " + (placementId.Length > 0 ? placementId : "default"));
            if (options?.resultCallback != null) Services.Later(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
