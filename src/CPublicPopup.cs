using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared message popup. setTextDia asks to pay dia and, on OK, takes the price and calls the
/// asking method; setTextshare asks to share; the other setText calls only tell.
/// </summary>
public class CPublicPopup : MonoBehaviour {
	static CPublicPopup _instance;

	public static CPublicPopup Instance {
		get {
			if (_instance == null) {
				// The popup waits inactive, where FindObjectOfType can't see it.
				CPublicPopup[] all = Resources.FindObjectsOfTypeAll<CPublicPopup> ();
				_instance = all.Length > 0 ? all [0] : null;
			}
			return _instance;
		}
	}

	public Text text;
	public GameObject dia;
	public Text price;
	public Text unit;
	public GameObject cancelbutton;

	// The price in dia of the last purchase; CUIPetGacha.sellPet pays it back.
	public int lastprice;

	MonoBehaviour target;
	string method;
	int askprice;

	void show (string message, MonoBehaviour target, string method, int askprice) {
		this.target = target;
		this.method = method;
		this.askprice = askprice;
		text.text = message;
		dia.SetActive (askprice > 0);
		cancelbutton.SetActive (target != null);
		transform.parent.gameObject.SetActive (true);
		gameObject.SetActive (true);
	}

	public void setTextDia (MonoBehaviour target, string method, string text, string price, string unit) {
		this.price.text = price;
		this.unit.text = unit;
		show (text, target, method, int.Parse (price));
	}

	public void setTextDia () {
		show (CTransLateSystemManager.Instance.getTransLation ("popup_nodia"), null, null, 0);
	}

	public void setTextInvenFull () {
		show (CTransLateSystemManager.Instance.getTransLation ("popup_invenfull"), null, null, 0);
	}

	public void setTextDissConnect () {
		show (CTransLateSystemManager.Instance.getTransLation ("popup_disconnect"), null, null, 0);
	}

	public void setTextEndMission () {
		show (CTransLateSystemManager.Instance.getTransLation ("popup_endmission"), null, null, 0);
	}

	public void setTextshare (MonoBehaviour target, string method) {
		show (CTransLateSystemManager.Instance.getTransLation ("popup_share"), target, method, 0);
	}

	/// <summary>
	/// OK button: pays the asked price, then calls the asking method.
	/// </summary>
	public void ok () {
		MonoBehaviour t = target;
		cancel ();
		if (askprice > 0) {
			CPlayerData.Instance.dia -= askprice;
			lastprice = askprice;
			CGameSystemManager.Instance.writePlayerData ();
		}
		if (t != null) {
			t.SendMessage (method);
		}
	}

	/// <summary>
	/// Cancel button, and the end of every answer: the popup closes.
	/// </summary>
	public void cancel () {
		target = null;
		gameObject.SetActive (false);
		transform.parent.gameObject.SetActive (false);
	}
}
