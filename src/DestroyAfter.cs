using UnityEngine;

public class DestroyAfter : MonoBehaviour {

	public float time = 5;

	// Use this for initialization
	void Start () {
		// The object is destroyed time seconds after Start, counted from the first frame it is
		// active.
		Destroy (gameObject, time);
	}
}
