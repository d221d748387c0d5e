// Stand-in for the ad service (UnityEngine.Advertisements): ready once initialised; Show logs the zone
// and calls back that the ad played to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed, Skipped, Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady(string placementId) {
			return initialized;
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			Debug.Log("Ad shown: " + placementId);
			showOptions.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
