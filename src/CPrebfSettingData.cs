using UnityEngine;

public class CPrebfSettingData : MonoBehaviour {
	// Translation key of the weapon's name.
	public string itemname;
	public string price;
	public int maxStrength;
}
