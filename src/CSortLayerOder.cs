using UnityEngine;

/// <summary>
/// The sorting order this object's renderer draws at.
/// </summary>
public class CSortLayerOder : MonoBehaviour {
	public int oderlayer;

	void Update () {
		GetComponent<Renderer> ().sortingOrder = oderlayer;
	}
}
