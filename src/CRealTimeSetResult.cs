using UnityEngine;

public class CRealTimeSetResult : MonoBehaviour {
	// The match's gold result shown on the result popup.
	public int _total;
}
