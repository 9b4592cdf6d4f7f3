/*
 * A scene singleton, found with FindObjectOfType on first use and then cached, whose disconnected
 * call leaves the current Google Play Games realtime room.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The raid's realtime match.
/// </summary>
public class CRealTimeRaidManager : MonoBehaviour {
	static CRealTimeRaidManager _instance;

	public static CRealTimeRaidManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<CRealTimeRaidManager> ();
			}
			return _instance;
		}
	}

	public void disconnected () {
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
	}
}
