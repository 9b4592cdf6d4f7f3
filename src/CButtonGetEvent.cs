using UnityEngine;

public class CButtonGetEvent : MonoBehaviour {
	// True while the button is held.
	public bool touched;
}
