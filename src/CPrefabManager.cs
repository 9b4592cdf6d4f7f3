/*
 * Holds the weapon prefabs and what the player owns and has equipped, for other code to reach
 * through Instance, which finds the first CPrefabManager in the scene and keeps it.
 * CGameSystemManager's save copies userpets, userweapons and default_w_idx in and out, and points
 * default_weapone at the weapone entry with that index. UserPet and UserWeapon are the
 * serializable entries of those lists and of the JSON save.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Weapon prefabs, the equipped weapon and pet, and the pets and weapons the player owns.
/// </summary>
public class CPrefabManager : MonoBehaviour {
	static CPrefabManager _instance;

	public static CPrefabManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<CPrefabManager> ();
			}
			return _instance;
		}
	}

	public List<GameObject> weapone = new List<GameObject> ();
	public GameObject default_pet;
	public GameObject default_weapone;
	/// <summary>
	/// The index into weapone of the equipped weapon; it is stored in the save.
	/// </summary>
	public int default_w_idx;
	// "<level>_<n>": the level of the player's body.
	public string body_idx = "1_0";
	public List<UserPet> userpets = new List<UserPet> ();
	public List<UserWeapon> userweapons = new List<UserWeapon> ();
	public bool isSetting;
}

[System.Serializable]
public class UserPet {
	public string name;
	public string itemindex;
	public int maxstrength;
	public int strength;

	public UserPet () {
	}

	public UserPet (string name, string itemindex, int maxstrength, int strength) {
		this.name = name;
		this.itemindex = itemindex;
		this.maxstrength = maxstrength;
		this.strength = strength;
	}
}

[System.Serializable]
public class UserWeapon {
	public string name;
	public string itemindex;
	public int price;
	public int maxstrength;
	public int strength;
	public int atk;
	// Index of the prefab in CPrefabManager.weapone.
	public int tableindex;

	public UserWeapon () {
	}

	public UserWeapon (string name, string itemindex, int price, int maxstrength, int strength, int atk, int tableindex) {
		this.name = name;
		this.itemindex = itemindex;
		this.price = price;
		this.maxstrength = maxstrength;
		this.strength = strength;
		this.atk = atk;
		this.tableindex = tableindex;
	}
}
