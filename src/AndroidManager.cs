/*
 * Builds and starts an Android send intent that shares a translated message with the game's store
 * link; Instance finds the component in the scene or creates one.
 */
using UnityEngine;

/// <summary>
/// Android calls of the game: the share intent.
/// </summary>
public class AndroidManager : MonoBehaviour {
	static AndroidManager _instance;

	public static AndroidManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<AndroidManager> ();
			}
			if (_instance == null) {
				// When the scene has no AndroidManager, a new GameObject is made to hold one, so
				// Instance never returns null.
				_instance = new GameObject ("AndroidManager").AddComponent<AndroidManager> ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Shares the game's store page through the Android share sheet.
	/// </summary>
	public void shareSNS () {
		AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent");
		intent.Call<AndroidJavaObject> ("setAction", "android.intent.action.SEND");
		intent.Call<AndroidJavaObject> ("setType", "text/plain");
		intent.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.TEXT", CTransLateSystemManager.Instance.getTransLation ("share_text") + " https://play.google.com/store/apps/details?id=" + Application.identifier);
		AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// The intent is started from Unity's current activity, read from the static field of
		// UnityPlayer.
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");
		activity.Call ("startActivity", intent);
	}
}
