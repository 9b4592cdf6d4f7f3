using UnityEngine;

public class CPlayerController : MonoBehaviour {
	// WeaponArea of the equipped weapon.
	public Transform weapon;
	public CCheckWeapontoMob weaponecollision;
}
