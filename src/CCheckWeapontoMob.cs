using UnityEngine;

public class CCheckWeapontoMob : MonoBehaviour {
	public int atk;
	// The weapon's skills; the HUD shows one skill button for each, up to two.
	public GameObject[] skillbullet;
}
