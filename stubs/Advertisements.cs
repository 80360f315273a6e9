// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt here. Whether a
// video is ready, and how the one that plays ends, is state that the example host sets; nothing is
// ready until it is set. Showing an ad prints one line.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool ready;
		// The options of the video that plays until the host ends it.
		public static ShowOptions playing;

		public static bool IsReady () => ready;
		public static bool IsReady (string placementId) => ready;

		public static void Show () => Debug.Log ("Unity video ad shows");

		public static void Show (string placementId, ShowOptions options) {
			Debug.Log ("Unity video ad " + placementId + " plays");
			playing = options;
		}
	}
}
