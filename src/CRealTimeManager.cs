using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The arena's realtime match: usegold is the gold spent in it.
/// </summary>
public class CRealTimeManager : MonoBehaviour {
	static CRealTimeManager _instance;

	public static CRealTimeManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<CRealTimeManager> ();
			}
			return _instance;
		}
	}

	public int usegold;

	public void disconnected () {
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
	}
}
