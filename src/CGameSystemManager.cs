/*
 * Keeps the game's data tables and turns the player's progress into JSON and back. Instance finds
 * the first CGameSystemManager in the scene; in Awake any other copy destroys its own object,
 * while that first one survives scene loads, starts a new CPlayerData and, when playerdata.json
 * exists under persistentDataPath, fills it through setSaveData. getSaveData and setSaveData copy
 * the same fields between CPlayerData, CPrefabManager and a CPlayerSave, so CPrefabManager must
 * already be findable, with its weapone list filled, when Awake runs. The lookups scan the table
 * rows for a key and fall back to an empty row or 0, and the gacha getters share one cumulative
 * draw.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using JsonFx.Json;
using SOLRADEX;

/// <summary>
/// Kept across scenes: the tables, analytics, open popups and the player's save. The first one to
/// wake loads the save into a new CPlayerData and CPrefabManager's lists.
/// </summary>
public class CGameSystemManager : MonoBehaviour {
	static CGameSystemManager _instance;

	public static CGameSystemManager Instance {
		get {
			// The result is cached after the first find; FindObjectOfType returns null when none
			// is in the scene.
			if (_instance == null) {
				_instance = FindObjectOfType<CGameSystemManager> ();
			}
			return _instance;
		}
	}

	public GoogleAnalyticsV4 googleAnalytics;
	public List<GameObject> nowPopup = new List<GameObject> ();
	public int retrycount;

	public CompetiveTableFile CompetiveTableFile;
	public PetTableFile PetTableFile;
	public PetGachaTableFile PetGachaTableFile;
	public GachaTableFile GachaTableFile;
	public WeaponTableFile WeaponTableFile;
	public StrengthTableFile StrengthTableFile;

	string path {
		get { return Path.Combine (Application.persistentDataPath, "playerdata.json"); }
	}

	void Awake () {
		// A copy that is not the cached instance removes its whole object and stops before it
		// touches the player data.
		if (Instance != this) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		// A fresh CPlayerData replaces any earlier one before the save fills it; without a save
		// file the player starts from the defaults.
		CPlayerData.Instance = new CPlayerData ();
		if (File.Exists (path)) {
			setSaveData (File.ReadAllText (path));
		}
	}

	public void writePlayerData () {
		File.WriteAllText (path, getSaveData ());
	}

	/// <summary>
	/// The player's progress as the save holds it, here and in the cloud.
	/// </summary>
	public string getSaveData () {
		CPlayerSave save = new CPlayerSave ();
		save.gold = CPlayerData.Instance.gold;
		save.dia = CPlayerData.Instance.dia;
		save.ticektcount = CPlayerData.Instance.ticektcount;
		save.raidcoin = CPlayerData.Instance.raidcoin;
		save.clearchapter = CPlayerData.Instance.clearchapter;
		save.clearstage = CPlayerData.Instance.clearstage;
		save.failureNum = CPlayerData.Instance.failureNum;
		// The lists are handed over, not copied, so the save object shares them until it is
		// serialized.
		save.userpets = CPrefabManager.Instance.userpets;
		save.userweapons = CPrefabManager.Instance.userweapons;
		save.default_w_idx = CPrefabManager.Instance.default_w_idx;
		return JsonWriter.Serialize (save);
	}

	public void setSaveData (string data) {
		CPlayerSave save = JsonReader.Deserialize<CPlayerSave> (data);
		CPlayerData.Instance.gold = save.gold;
		CPlayerData.Instance.dia = save.dia;
		CPlayerData.Instance.ticektcount = save.ticektcount;
		CPlayerData.Instance.raidcoin = save.raidcoin;
		CPlayerData.Instance.clearchapter = save.clearchapter;
		CPlayerData.Instance.clearstage = save.clearstage;
		CPlayerData.Instance.failureNum = save.failureNum;
		// The save's lists replace CPrefabManager's lists outright.
		CPrefabManager.Instance.userpets = save.userpets;
		CPrefabManager.Instance.userweapons = save.userweapons;
		CPrefabManager.Instance.default_w_idx = save.default_w_idx;
		// An index past the end of the weapon list leaves the current default weapon in place;
		// with three prefabs, an index of 5 keeps it.
		if (save.default_w_idx < CPrefabManager.Instance.weapone.Count) {
			CPrefabManager.Instance.default_weapone = CPrefabManager.Instance.weapone [save.default_w_idx];
		}
	}

	PetContent getPet (string index) {
		for (int i = 0; i < PetTableFile.Count; i++) {
			if (PetTableFile [i].strIndex == index) {
				return PetTableFile [i];
			}
		}
		// An unknown key gives a new PetContent, so the getters return its unset values.
		return new PetContent ();
	}

	public int getPetHp (string index) {
		return getPet (index).iHp;
	}

	public int getPetUpHp (string index) {
		return getPet (index).iUpHp;
	}

	public int getPetAtt (string index) {
		return getPet (index).iAtt;
	}

	public int getPetUpAtt (string index) {
		return getPet (index).iUpAtt;
	}

	public int getPetMaxStrength (string index) {
		return getPet (index).iMaxstength;
	}

	public int getWeaponAttack (string index) {
		for (int i = 0; i < WeaponTableFile.Count; i++) {
			if (WeaponTableFile [i].strIndex == index) {
				return WeaponTableFile [i].iAtt;
			}
		}
		// An unknown weapon key gives an attack of 0.
		return 0;
	}

	/// <summary>
	/// The percentages are added up row by row; the first row whose sum is above r is drawn.
	/// </summary>
	public string getPetGachaItem (float r) {
		return draw (PetGachaTableFile.Table.Rows, r, row => row.chance, row => row.Index);
	}

	public string getGoldPetGachaItem (float r) {
		return draw (PetGachaTableFile.Table.Rows, r, row => row.gold, row => row.Index);
	}

	public string getGachaItem (float r) {
		return draw (GachaTableFile.Table.Rows, r, row => row.chance, row => row.Index);
	}

	public string getGoldGachaItem (float r) {
		return draw (GachaTableFile.Table.Rows, r, row => row.gold, row => row.Index);
	}

	/// <summary>
	/// With pet chances of 60 and 40, r = 55 stops at the cat (55 &lt; 60), and r = 75 passes 60
	/// and stops at the dog (75 &lt; 100). An r at or above the total falls through to the last
	/// row; with no rows the final indexing throws IndexOutOfRangeException.
	/// </summary>
	string draw<T> (T[] rows, float r, System.Func<T, float> percent, System.Func<T, string> index) {
		float sum = 0;
		for (int i = 0; i < rows.Length; i++) {
			sum += percent (rows [i]);
			if (r < sum) {
				return index (rows [i]);
			}
		}
		return index (rows [rows.Length - 1]);
	}

	StrengthContent getStrength (int level) {
		for (int i = 0; i < StrengthTableFile.Count; i++) {
			if (StrengthTableFile [i].iStrengthLevel == level) {
				return StrengthTableFile [i];
			}
		}
		return new StrengthContent ();
	}

	/// <summary>
	/// The increase values are percentages of atk.
	/// </summary>
	public int getStrengthMinValue (int atk, int level) {
		// The cast truncates: attack 15 at 10% gives 1.5, so 1; attack 20 gives 2, and 6 at 30%.
		return (int)(atk * getStrength (level).fSuccessIncreaseValue / 100f);
	}

	public int getStrengthMaxValue (int atk, int level) {
		return (int)(atk * getStrength (level).fGreateIncreaseValue / 100f);
	}

	/// <summary>
	/// The great gain with the row's gacha great chance (a percentage), else the minimum gain.
	/// </summary>
	public int getGreatGachaStrength (int atk, int level) {
		// With the great chance of 30 set in Scenes, a draw from 0 to 100 takes the great gain
		// about 30% of the time.
		if (Random.Range (0f, 100f) < getStrength (level).fGachaGreatChance) {
			return getStrengthMaxValue (atk, level);
		}
		return getStrengthMinValue (atk, level);
	}
}

/// <summary>
/// This is the JSON shape of the save; the list fields start empty, so a new save object holds
/// empty lists.
/// </summary>
[System.Serializable]
public class CPlayerSave {
	public int gold;
	public int dia;
	public int ticektcount;
	public int raidcoin;
	public int clearchapter;
	public int clearstage;
	public int failureNum;
	public List<UserPet> userpets = new List<UserPet> ();
	public List<UserWeapon> userweapons = new List<UserWeapon> ();
	public int default_w_idx;
}
