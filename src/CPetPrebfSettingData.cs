using UnityEngine;

public class CPetPrebfSettingData : MonoBehaviour {
	// The pet's row index in the pet table.
	public string index;
}
