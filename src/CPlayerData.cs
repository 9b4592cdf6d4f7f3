using UnityEngine;

/// <summary>
/// The player's state for the running game: currencies, hit points, flags and progress.
/// CGameSystemManager makes a new one from the save when the game starts.
/// </summary>
public class CPlayerData {
	static CPlayerData _instance;

	public static CPlayerData Instance {
		get {
			if (_instance == null) {
				_instance = new CPlayerData ();
			}
			return _instance;
		}
		set { _instance = value; }
	}

	public int gold;
	public int dia;
	public int ticektcount;
	public int raidcoin;

	public int playerHitPoint;
	public int playerMaxHitPoint;
	public int playerPrevHitPoint;
	public int petHitPoint;
	public int petMaxHitPoint;

	public bool ispause;
	public bool isSound = true;
	public bool isVibe = true;
	public bool isMap;
	public bool isre;
	public bool isonplay;

	public int clearchapter;
	public int clearstage;
	public int failureNum;

	// Attack gain of the last strengthen, with the lowest and highest gain it could have been.
	public int addatk;
	public int addmin;
	public int addmax;

	public AsyncOperation nextlevelprogress;
	public int prevgold;
	public string prevscene = string.Empty;
	public string prevquest = string.Empty;
	public float pos_y;
}
