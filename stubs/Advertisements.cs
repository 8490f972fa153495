// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), not the SDK: no ad is fetched or
// shown. An ad is ready once Initialize was given a game id; a shown ad is written to the log, and
// a ready rewarded placement reports that the viewer watched it to the end.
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
        static string gameId;

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;
        public static bool IsReady() => !string.IsNullOrEmpty(gameId);
        public static bool IsReady(string placementId) => IsReady();
        public static void Show() => Console.Error.WriteLine("[ads] shows an ad");

        public static void Show(string placementId, ShowOptions options)
        {
            bool ready = IsReady(placementId);
            Console.Error.WriteLine($"[ads] shows {placementId}" + (ready ? ", watched to the end" : ": not ready"));
            options.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
