using UnityEngine;
using System.IO;
using JsonFx.Json;

/// <summary>
/// The device's own settings (mission joined, vibration, sound), kept in a file and read back into
/// CPlayerData when the game starts.
/// </summary>
public class CUILoadingFromCDN : MonoBehaviour {
	public CLocalData vd = new CLocalData ();

	string path {
		get { return Path.Combine (Application.persistentDataPath, "localdata.json"); }
	}

	void Awake () {
		if (File.Exists (path)) {
			vd = JsonReader.Deserialize<CLocalData> (File.ReadAllText (path));
		}
		CPlayerData.Instance.isSound = vd.sound;
		CPlayerData.Instance.isVibe = vd.vibe;
		AudioListener.pause = !vd.sound;
	}

	public void write () {
		File.WriteAllText (path, JsonWriter.Serialize (vd));
	}
}

[System.Serializable]
public class CLocalData {
	public bool isjoin;
	public bool vibe = true;
	public bool sound = true;
}
