using UnityEngine;

/// <summary>
/// A skill button: slot is which of the equipped weapon's skills it fires.
/// </summary>
public class CButtonGetEventRight : MonoBehaviour {
	public int slot;
	public GameObject skill;

	public void setSkill () {
		skill = GameObject.Find ("Player").GetComponent<CPlayerController> ().weaponecollision.skillbullet [slot];
	}
}
