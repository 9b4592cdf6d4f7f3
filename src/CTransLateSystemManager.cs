using UnityEngine;
using SOLRADEX;

/// <summary>
/// Texts by key in the language laniso names.
/// </summary>
public class CTransLateSystemManager : MonoBehaviour {
	static CTransLateSystemManager _instance;

	public static CTransLateSystemManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<CTransLateSystemManager> ();
			}
			return _instance;
		}
	}

	public string laniso = "en";
	public TranslationTableFile TranslationTableFile;

	/// <summary>
	/// The text of the row with this idx in laniso; the key itself when there is none.
	/// </summary>
	public string getTransLation (string key) {
		for (int i = 0; i < TranslationTableFile.Count; i++) {
			if (TranslationTableFile [i].idx == key && TranslationTableFile [i].langaue == laniso) {
				return TranslationTableFile [i].text;
			}
		}
		return key;
	}
}
