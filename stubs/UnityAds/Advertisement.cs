// Stand-in for Unity Ads: no network here; no ad is ready unless a test readies one.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static readonly Dictionary<string, ShowResult> readyPlacements = new Dictionary<string, ShowResult>();

        /// <summary>
        /// Stand-in only: every placement passed to Show, in call order, ready or not.
        /// </summary>
        public static readonly List<string> ShowRequests = new List<string>();

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        /// <summary>
        /// True only after Initialize, for a placement a test readied and that was not shown since.
        /// </summary>
        public static bool IsReady(string placementId)
        {
            return isInitialized && readyPlacements.ContainsKey(placementId);
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        /// <summary>
        /// Records the request. A ready placement is shown once: it stops being ready and the
        /// callback gets the result it was readied with. A placement that is not ready shows
        /// nothing and calls nothing.
        /// </summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowRequests.Add(placementId);
            if (!IsReady(placementId))
            {
                return;
            }
            ShowResult result = readyPlacements[placementId];
            readyPlacements.Remove(placementId);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }

        /// <summary>
        /// Stand-in only: makes the placement ready; its next Show ends with this result.
        /// </summary>
        public static void MakeReady(string placementId, ShowResult result)
        {
            readyPlacements[placementId] = result;
        }

        /// <summary>
        /// Stand-in only: back to the state before any call (not initialized, nothing ready, no
        /// requests recorded).
        /// </summary>
        public static void Reset()
        {
            isInitialized = false;
            readyPlacements.Clear();
            ShowRequests.Clear();
        }
    }
}
