using UnityEngine;

/// <summary>
/// Shows the target and plays its animation from the start.
/// </summary>
public class CTargetPlayAnimation : MonoBehaviour {
	public Animation target;

	public void playanimation () {
		target.gameObject.SetActive (true);
		target.Play ();
	}
}
