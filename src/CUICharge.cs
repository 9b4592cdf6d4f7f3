using UnityEngine;

/// <summary>
/// The charge popup; Back holds the Gold and Ex tabs.
/// </summary>
public class CUICharge : MonoBehaviour {
	public GameObject goldtab;
	public GameObject extab;

	void open (bool gold) {
		gameObject.SetActive (true);
		transform.FindChild ("Back").gameObject.SetActive (true);
		goldtab.SetActive (gold);
		extab.SetActive (!gold);
	}

	public void onGoldTap () {
		open (true);
	}

	public void onExTap () {
		open (false);
	}
}
