// Stand-in for the Google Analytics v4 Unity plug-in: hits are printed, nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("[analytics] event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}

	public void DispatchHits()
	{
		Debug.Log("[analytics] dispatch");
	}
}
