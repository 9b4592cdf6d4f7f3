/*
 * Runs the pet and weapon gacha popups. A start method turns a random roll into an item, builds
 * its on-screen copy, checks whether the player already owns it and saves player data. ButtonEvent
 * then records the player's choice in Current and sets an Animator bool, and NextEvent carries out
 * that choice: strengthen, sell, claim or close. CurrentMode, Current, PreCurrent, nowhave, upet
 * and weapone are shared between these calls, so PetGachaStart or WeaponGachaStart must run before
 * ButtonEvent, NextEvent, setData or close. close returns Current and PreCurrent to emtry for the
 * next roll.
 */
using UnityEngine;

public class CUIPetGacha : MonoBehaviour {
	public GameObject petbody;
	public GameObject newpetbody;
	public Transform body;
	public Transform Swordbody;

	public GameObject okbutton_Pet;
	public GameObject strengthbutton_Pet;
	public GameObject okbutton_Weapon;
	public GameObject getbutton_Weapon;
	public GameObject strengthbutton_Weapon;

	public GameObject success;
	public GameObject great;

	public CTownPetDirection townpet;

	/// <summary>
	/// Set only by the two start methods; every later handler branches on it to pick the pet path
	/// or the weapon path.
	/// </summary>
	private Mode CurrentMode;

	private GameObject CurrentPet;
	public CCloseAnimation Cclose_Weapon;
	public CCloseAnimation Cclose_Pet;
	/// <summary>
	/// Current holds the player's choice, and emtry means none has been made yet. PreCurrent is
	/// copied from Current when a strengthen runs, which lets a later ButtonEvent close the popup
	/// instead of being ignored.
	/// </summary>
	private Status Current=Status.emtry;
	private Status PreCurrent=Status.emtry;


	public GameObject Item_Icon_Pet;
	public GameObject Item_Icon_Weapon;
	public Material EggMaterial;
	public Texture nomal;
	public Texture gold;

	/// <summary>
	/// Only the exact string "gold" selects the gold texture; any other value, null included,
	/// selects the normal one.
	/// </summary>
	public void ChangeMatarialTextuer(string mode)
	{
		if (mode == "gold") {
			EggMaterial.mainTexture = gold;
		} else {
			EggMaterial.mainTexture = nomal;
		}
	}


	public void PetGachaStart(string mode)
	{

		CurrentMode = Mode.Pet;
		init ();
		// Both arguments are int literals, so the int overload of Random.Range runs with 100
		// excluded. The roll is a whole number from 0 to 99 stored as a float.
		float randnum = UnityEngine.Random.Range (0, 100);
		string petname=string.Empty;
		if (mode == "gold") {
			petname = CGameSystemManager.Instance.getGoldPetGachaItem (randnum);
		} else {
			petname = CGameSystemManager.Instance.getPetGachaItem (randnum);
		}
		// petname must match a child of newpetbody; if it doesn't, FindChild returns null and the
		// Instantiate line throws.
		GameObject gacha_pet = Instantiate (newpetbody.transform.FindChild (petname).gameObject) as GameObject;
		CSortLayerOder[] order = gacha_pet.transform.GetComponentsInChildren<CSortLayerOder> ();
		// Each CSortLayerOder in the spawned copy has its oderlayer raised by 40, so a value of 5
		// becomes 45.
		for (int i = 0; i < order.Length; i++) {
			order [i].oderlayer += 40;
		}
		gacha_pet.transform.parent = body;
		gacha_pet.transform.localPosition = new Vector3 (-97,-142,-224);
		gacha_pet.transform.localScale = new Vector3 (5,5,5);
		gacha_pet.SetActive (true);
		// The first child of the spawned pet must carry a CUIAnimationEvent, which receives this
		// component as a back-reference.
		gacha_pet.transform.GetChild (0).GetComponent<CUIAnimationEvent> ().m_CUIPetGacha = this;
		CurrentPet = gacha_pet;



		// nowhave is reset before the scan. The loop has no break, so duplicate entries with the
		// same itemindex still just leave it true.
		nowhave = false;
		// upet starts at strength 0. It is stored only when the pet is new; for an owned pet,
		// strength() and strength2 look up the owned entry by upet's itemindex.
		upet = new UserPet (CTransLateSystemManager.Instance.getTransLation(petname),petname,CGameSystemManager.Instance.getPetMaxStrength(petname),0);
		for (int j = 0; j < CPrefabManager.Instance.userpets.Count; j++) {
			if (CPrefabManager.Instance.userpets [j].itemindex.Equals (petname)) {
				nowhave=true;
			}
		}

		Debug.Log ("Rebind");
		Item_Icon_Pet.GetComponent<Animator> ().Rebind ();

		// A new pet is added to the list and the town, and becomes default_pet. Its icon starts at
		// scale zero with Grade and Star hidden until NextEvent reveals them. An owned pet shows
		// the icon at once and offers the strengthen button.
		if (!nowhave) {
			CPrefabManager.Instance.userpets.Add (upet);
			townpet.addPet (upet);
			okbutton_Pet.SetActive (true);
			CPrefabManager.Instance.default_pet = petbody.transform.FindChild (petname).gameObject;
			Item_Icon_Pet.transform.localScale = Vector3.zero;
			Item_Icon_Pet.transform.parent.Find ("Labels/Grade").gameObject.SetActive (false);
			Item_Icon_Pet.transform.parent.Find ("Star").gameObject.SetActive (false);
		} else {
			Item_Icon_Pet.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			Item_Icon_Pet.transform.parent.Find ("Labels/Grade").gameObject.SetActive (true);
			Item_Icon_Pet.transform.parent.Find ("Star").gameObject.SetActive (true);
			strengthbutton_Pet.SetActive (true);
		}
		// Saving happens right after the roll, before the player picks any option.
		CGameSystemManager.Instance.writePlayerData ();
		CGooglePlayController.Instance.AutoSaveToCloud ();
	}

	private bool nowhave;

	/// <summary>
	/// Returns true if any owned entry with upet's itemindex is below its maxstrength. Strength 2
	/// of 3 gives true; 3 of 3 gives false, and ButtonEvent then chooses sell. No match also gives
	/// false.
	/// </summary>
	public bool strength()
	{
		for (int i = 0; i < CPrefabManager.Instance.userpets.Count; i++) {
			if (CPrefabManager.Instance.userpets [i].itemindex.Equals (upet.itemindex)) {
				if(CPrefabManager.Instance.userpets [i].strength< CPrefabManager.Instance.userpets [i].maxstrength)
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Raises the first matching owned pet by one level and fills gachapopup_r. Copying Current
	/// (strength) into PreCurrent makes the next ButtonEvent close the popup.
	/// </summary>
	public void strength2()
	{
		GameObject success_effect=Instantiate(success)as GameObject;
		success_effect.SetActive (true);
		PreCurrent = Current;

		for(int i=0;i<CPrefabManager.Instance.userpets.Count;i++)
		{
			if(CPrefabManager.Instance.userpets[i].itemindex.Equals(upet.itemindex))
			{
				Transform child = transform.FindChild ("gachapopup_r/Item/Labels");
				CPrefabManager.Instance.userpets [i].strength+=1;
				CPlayerData.Instance.addatk=CGameSystemManager.Instance.getPetUpAtt(upet.itemindex);
				// Values are computed after the increment as base plus level times per-level gain.
				// With base 10, gain 2 and strength now 3, the label reads "ATK + 16".
				child.FindChild("DisplayAtk").GetComponent<TextMesh>().text="ATK + "+(CGameSystemManager.Instance.getPetAtt(upet.itemindex)+(CPrefabManager.Instance.userpets [i].strength*CGameSystemManager.Instance.getPetUpAtt(upet.itemindex)));
				child.FindChild("DisplayHp").GetComponent<TextMesh>().text="Hp + "+(CGameSystemManager.Instance.getPetHp(upet.itemindex)+(CPrefabManager.Instance.userpets [i].strength*CGameSystemManager.Instance.getPetUpHp(upet.itemindex)));



				Transform popup=transform.FindChild("gachapopup_r");
				popup.gameObject.SetActive(true);
				popup.FindChild("Item").GetComponent<CUIPopupdatasetting>().setPetData(CPrefabManager.Instance.userpets[i]);
				popup.FindChild("Item/Labels/AddAtk").GetComponent<TextMesh>().text="<color=lime>( +"+CGameSystemManager.Instance.getPetUpAtt(upet.itemindex)+" ) </color>";
				popup.FindChild("Item/Labels/AddHP").GetComponent<TextMesh>().text="<color=lime>( +"+CGameSystemManager.Instance.getPetUpHp(upet.itemindex)+" ) </color>";
				// The level label shows strength + 1, so strength 0 displays as Lv 1.
				child.FindChild("Name").GetComponent<TextMesh>().text=CTransLateSystemManager.Instance.getTransLation(CPrefabManager.Instance.userpets[i].itemindex) +"Lv "+(CPrefabManager.Instance.userpets[i].strength+1);
				transform.FindChild("gachapopup_r/Item/OKButton").gameObject.SetActive(true);


				break;
			}
		}
	}

	/// <summary>
	/// The diamonds added come from CPublicPopup.Instance.lastprice, not from anything stored in
	/// this component.
	/// </summary>
	public void sellPet()
	{
		CPlayerData.Instance.dia += CPublicPopup.Instance.lastprice;
		CGameSystemManager.Instance.writePlayerData ();
	}

	/// <summary>
	/// Runs the action chosen in ButtonEvent. A new item gets a 1 second close delay with the
	/// Sizeup animation; an owned item or a sale gets 0.5 seconds.
	/// </summary>
	public void NextEvent()
	{
		if (CurrentMode.Equals (Mode.Pet)) {
			if (Current.Equals (Status.strength)) {
				strength2 ();
			}else if (Current.Equals (Status.sell)) {
				sellPet();
				Cclose_Pet.Invoke("close",0.5f);
			} else 
			{
				if(!nowhave)
				{
					Item_Icon_Pet.transform.parent.Find("Labels/Grade").gameObject.SetActive(true);
					Item_Icon_Pet.transform.parent.Find("Star").gameObject.SetActive(true);
					Item_Icon_Pet.GetComponent<Animator> ().SetBool ("Sizeup",true);
					Cclose_Pet.Invoke("close",1f);

				}else
				{
					Cclose_Pet.Invoke("close",0.5f);
				}
			}
		} else {
			// In weapon mode, get equips the rolled weapon and records it as owned before the
			// popup closes.
			if(Current.Equals(Status.get))
			{
				Item_Icon_Weapon.transform.parent.Find("Labels/Grade").gameObject.SetActive(true);
				Item_Icon_Weapon.transform.parent.Find("Star").gameObject.SetActive(true);
				Item_Icon_Weapon.GetComponent<Animator>().SetBool("Sizeup",true);
				getWeapone();
				Cclose_Weapon.Invoke("close",1f);
			}
			else if (Current.Equals (Status.strength)) 
			{
				// After a weapon strengthen the popup stays open and the OK button is shown; the
				// following ButtonEvent closes it through the PreCurrent check.
				strengthWeapone2();
				okbutton_Weapon.SetActive(true);
			}else if(Current.Equals(Status.sell))
			{
				sellWeapone();
				Cclose_Weapon.Invoke("close",0.5f);
			}	else 
			{
				if(!nowhave)
				{
					Item_Icon_Weapon.transform.parent.Find("Labels/Grade").gameObject.SetActive(true);
					Item_Icon_Weapon.transform.parent.Find("Star").gameObject.SetActive(true);
					Item_Icon_Weapon.GetComponent<Animator>().SetBool("Sizeup",true);
					Cclose_Weapon.Invoke("close",1f);
				}else
				{
					Cclose_Weapon.Invoke("close",0.5f);
				}
			}
		}

	}


	/// <summary>
	/// i = 0 means strengthen if possible, otherwise sell; 1 means close; any other value means
	/// get. A choice is taken only while Current is emtry. After that, calls do nothing unless
	/// PreCurrent is strength, in which case they close immediately.
	/// </summary>
	public void ButtonEvent(int i)
	{
		if (CurrentMode.Equals (Mode.Pet)) {
			if (Current.Equals (Status.emtry)) {
				switch (i) {
				case 0:
					if(strength())
					{
						Current=Status.strength;
						// GetComponentsInChildren also includes the object itself, so [0] is the
						// first Animator found in the pet's hierarchy. With no Animator present,
						// the indexing throws.
						CurrentPet.GetComponentsInChildren<Animator>()[0].SetBool("go",true);
					}else
					{
						Current=Status.sell;
						CurrentPet.GetComponentsInChildren<Animator>()[0].SetBool("GetDia",true);
					}
					break;
				case 1:
					Current=Status.close;
					CurrentPet.GetComponentsInChildren<Animator>()[0].SetBool("go",true);
					break;
				default:
					Current=Status.get;
					CurrentPet.GetComponentsInChildren<Animator>()[0].SetBool("go",true);
					break;
				}
			} else if (PreCurrent.Equals (Status.strength)) {
				Cclose_Pet.close();
			}
		}
		else 
		{
			if (Current.Equals (Status.emtry)) {
				switch (i) {
				case 0:
					// The same choice as the pet branch, but the sell case sets GetGold and
					// animates Swordbody instead of the spawned pet.
					if(strengthWeapone())
					{
						Current=Status.strength;
						Swordbody.GetComponentsInChildren<Animator>()[0].SetBool("go",true);
					}else
					{
						Current=Status.sell;
						Swordbody.GetComponentsInChildren<Animator>()[0].SetBool("GetGold",true);
					}
					break;
				case 1:
					Current=Status.close;
					Swordbody.GetComponentsInChildren<Animator>()[0].SetBool("go",true);
					break;
				default:
					Current=Status.get;
					Swordbody.GetComponentsInChildren<Animator>()[0].SetBool("go",true);
					break;
				}
			
			} else if (PreCurrent.Equals (Status.strength)) {
				Cclose_Weapon.close();
			}
		}
	}


	public void close()
	{
		if (CurrentMode.Equals (Mode.Pet)) {
			// Destroy is deferred until the end of the frame, so the children stay in place while
			// this loop walks them by index.
			for(int i=0;i<body.childCount;++i)
			{
				Destroy(body.GetChild(i).gameObject);
			}
			body.gameObject.SetActive(false);
			gameObject.SetActive(false);
			Transform popup=transform.FindChild("gachapopup_r");
			popup.FindChild("Item/Labels/AddAtk").GetComponent<TextMesh>().text=string.Empty;
			popup.FindChild("Item/Labels/AddHP").GetComponent<TextMesh>().text=string.Empty;
			CurrentPet=null;
			System.GC.Collect();
		}else 
		{
			Transform popup=transform.FindChild("gachapopup_weapon");
			popup.FindChild("Item/Labels/AddAtk").GetComponent<TextMesh>().text=string.Empty;
			popup.gameObject.SetActive(false);
			weapone=null;
			gameObject.SetActive(false);

		}
		// Resetting to emtry lets the next ButtonEvent accept a choice again.
		Current = Status.emtry;
		PreCurrent = Current;
	}

	/// <summary>
	/// Hides every option button, both item bodies and both popups so that no state from a previous
	/// roll stays visible.
	/// </summary>
	private void init()
	{
		okbutton_Pet.SetActive(false);
		okbutton_Weapon.SetActive (false);
		getbutton_Weapon.SetActive (false);
		strengthbutton_Weapon.SetActive (false);
		strengthbutton_Pet.SetActive (false);
		Swordbody.gameObject.SetActive (false);
		body.gameObject.SetActive (false);
		transform.FindChild ("gachapopup_r").gameObject.SetActive (false);
		transform.FindChild ("gachapopup_weapon").gameObject.SetActive (false);
	}


	/// <summary>
	/// Shows the body and popup for the current mode. The pet popup is filled from upet, while the
	/// weapon popup was already filled by WeaponGachaStart.
	/// </summary>
	public void setData()
	{
		if (CurrentMode.Equals (Mode.Pet)) {
			body.gameObject.SetActive(true);
			transform.FindChild ("gachapopup_r").gameObject.SetActive (true);
			transform.FindChild ("gachapopup_r/Item").GetComponent<CUIPopupdatasetting>().setPetData(upet);
		} else {
			Swordbody.gameObject.SetActive(true);

			transform.FindChild ("gachapopup_weapon").gameObject.SetActive (true);
		}
	}


	public void WeaponGachaStart(string mode)
	{
		CurrentMode = Mode.Weapon;
		init ();
		// Same int overload as the pet roll: a whole number from 0 to 99.
		float randnum = UnityEngine.Random.Range(0,100);
		string weaponename=string.Empty;
		if (mode == "gold") {
			weaponename = CGameSystemManager.Instance.getGoldGachaItem(randnum);
		} else {
			weaponename = CGameSystemManager.Instance.getGachaItem(randnum);
		}
		CGameSystemManager.Instance.writePlayerData ();
		CGooglePlayController.Instance.AutoSaveToCloud ();

		nowhave = false;
		string sprite_name = string.Empty;

		// Finds the table prefab named weaponename and builds a UserWeapon from it at strength 0,
		// storing the table index i that getWeapone later uses.
		for (int i = 0; i < CPrefabManager.Instance.weapone.Count; i++) {
			if(CPrefabManager.Instance.weapone[i].name.Equals(weaponename))
			{
				string name=CTransLateSystemManager.Instance.getTransLation(CPrefabManager.Instance.weapone[i].GetComponent<CPrebfSettingData>().itemname);
				// The price text is parsed with int.Parse, which throws FormatException if it
				// isn't numeric.
				int shopprice=int.Parse(CPrefabManager.Instance.weapone[i].GetComponent<CPrebfSettingData>().price);
				int maxstrengthcout=CPrefabManager.Instance.weapone[i].GetComponent<CPrebfSettingData>().maxStrength;
				int atk=CPrefabManager.Instance.weapone[i].transform.FindChild("WeaponArea").GetComponent<CCheckWeapontoMob>().atk;
				weapone=new UserWeapon(name,weaponename,shopprice,maxstrengthcout,0,atk,i);
				sprite_name=weapone.itemindex;
				transform.FindChild ("gachapopup_weapon/Item").GetComponent<CUIPopupdatasetting> ().setDataGacha (weapone);
				break;
			}
		}

		// If the weapon is already owned, the popup shows the owned entry, with its current
		// strength and atk, in place of the fresh one.
		for (int i = 0; i < CPrefabManager.Instance.userweapons.Count; i++) {
			if(CPrefabManager.Instance.userweapons[i].itemindex.Equals(weapone.itemindex))
			{
				sprite_name = weapone.itemindex;
				transform.FindChild ("gachapopup_weapon/Item").GetComponent<CUIPopupdatasetting> ().setDataGacha (CPrefabManager.Instance.userweapons [i]);

				nowhave=true;
				break;
			}
		}
		// The resource path swaps "sw_" for "Sw" in the itemindex; "sw_01" becomes
		// "SwordLage/Sw01".
		Swordbody.Find ("Sword/Object002").GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SwordLage/" + sprite_name.Replace("sw_","Sw"));





		Item_Icon_Weapon.GetComponent<Animator> ().Rebind ();
		Swordbody.Find ("Sword/Object002").GetComponent<Animator> ().Rebind ();
		Swordbody.Find ("Sword/Object002").transform.localScale = new Vector3 (15,15,0);

		if (!nowhave) {
			Item_Icon_Weapon.transform.localScale = Vector3.zero;
			Item_Icon_Weapon.transform.parent.Find("Labels/Grade").gameObject.SetActive(false);
			Item_Icon_Weapon.transform.parent.Find("Star").gameObject.SetActive(false);
			getbutton_Weapon.SetActive (true);

		} else {
			Item_Icon_Weapon.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			Item_Icon_Weapon.transform.parent.Find("Labels/Grade").gameObject.SetActive(true);
			Item_Icon_Weapon.transform.parent.Find("Star").gameObject.SetActive(true);
			strengthbutton_Weapon.SetActive (true);
		}
		System.GC.Collect();
	}



	/// <summary>
	/// True while maxstrength + 3 is greater than strength. With maxstrength 5, strengths 0 to 7
	/// can be strengthened and 8 cannot. No owned match returns false.
	/// </summary>
	public bool strengthWeapone()
	{
		for (int i = 0; i < CPrefabManager.Instance.userweapons.Count; i++) {
			if(CPrefabManager.Instance.userweapons[i].itemindex.Equals(weapone.itemindex))
			{
				if(CPrefabManager.Instance.userweapons [i].maxstrength+3 > CPrefabManager.Instance.userweapons [i].strength)
				{
					return true;
				}
			}
		}
		return false;
	}




	/// <summary>
	/// The gain, min and max come from the weapon's base attack and its strength before the
	/// increment. The gain is added to atk, strength then rises by one and data is saved. The
	/// values stay in CPlayerData for setSuccess.
	/// </summary>
	private void strengthWeapone2()
	{
		PreCurrent = Current;
		for(int i=0;i<CPrefabManager.Instance.userweapons.Count;i++)
		{
			if(CPrefabManager.Instance.userweapons[i].itemindex.Equals(weapone.itemindex))
			{
				CPlayerData.Instance.addatk=CGameSystemManager.Instance.getGreatGachaStrength(CGameSystemManager.Instance.getWeaponAttack(weapone.itemindex),CPrefabManager.Instance.userweapons [i].strength);
				CPlayerData.Instance.addmin=CGameSystemManager.Instance.getStrengthMinValue(CGameSystemManager.Instance.getWeaponAttack(weapone.itemindex),CPrefabManager.Instance.userweapons [i].strength);
				CPlayerData.Instance.addmax=CGameSystemManager.Instance.getStrengthMaxValue(CGameSystemManager.Instance.getWeaponAttack(weapone.itemindex),CPrefabManager.Instance.userweapons [i].strength);
				CPrefabManager.Instance.userweapons [i].atk+=CPlayerData.Instance.addatk;


				CPrefabManager.Instance.userweapons [i].strength+=1;

				CGameSystemManager.Instance.writePlayerData ();



				Transform popup=transform.FindChild("gachapopup_weapon");
				popup.gameObject.SetActive(true);
				popup.FindChild("Item").GetComponent<CUIPopupdatasetting>().setDataGacha(CPrefabManager.Instance.userweapons[i]);
				popup.FindChild("Item/Labels/AddAtk").GetComponent<TextMesh>().text="<color=lime>( +"+CPlayerData.Instance.addatk+" ) </color>";
				transform.FindChild("gachapopup_r/Item/OKButton").gameObject.SetActive(true);



				break;
			}
		}
	}

	/// <summary>
	/// Integer division halves the price rounding down, so a price of 25 pays 12 gold.
	/// </summary>
	public void sellWeapone()
	{
		CPlayerData.Instance.gold += weapone.price/2;
		CGameSystemManager.Instance.writePlayerData ();
	}

	/// <summary>
	/// A gain equal to the minimum roll plays the success effect; any other gain plays great. All
	/// three values are then reset to zero.
	/// </summary>
	public void setSuccess()
	{
		if(CPlayerData.Instance.addatk==CPlayerData.Instance.addmin)
		{
			GameObject success_effect=Instantiate(success)as GameObject;
			success_effect.transform.position=success.transform.position;
			success_effect.SetActive(true);

		}else
		{
			GameObject success_effect=Instantiate(great)as GameObject;
			success_effect.transform.position=great.transform.position;
			success_effect.SetActive(true);
		}

		CPlayerData.Instance.addatk = 0;
		CPlayerData.Instance.addmin = 0;
		CPlayerData.Instance.addmax = 0;
	}

	/// <summary>
	/// Requires an object named "Player". The equipped weapon's parent is destroyed, since weapon
	/// points at a child, and a fresh copy of the table prefab is mounted under Body/Body/Weapon.
	/// </summary>
	public void getWeapone()
	{
		CPlayerController weaponinfo = GameObject.Find ("Player").GetComponent<CPlayerController> ();  
		Destroy (weaponinfo.weapon.parent.gameObject);
		weaponinfo.weapon = null;
		weaponinfo.weaponecollision = null;



		GameObject NewWeapone=Instantiate(CPrefabManager.Instance.weapone[weapone.tableindex])as GameObject;
		// The settings component is removed from the equipped copy only; the table prefab keeps it.
		Destroy (NewWeapone.GetComponent<CPrebfSettingData> ());
		NewWeapone.transform.parent=weaponinfo.transform.FindChild("Body").FindChild("Body").FindChild("Weapon");
		NewWeapone.transform.localPosition=Vector3.zero;
		NewWeapone.transform.localRotation=Quaternion.identity;
		NewWeapone.transform.localScale=new Vector3(1,1,1);
		weaponinfo.weapon = NewWeapone.transform.FindChild ("WeaponArea");
		weaponinfo.weaponecollision=NewWeapone.transform.FindChild("WeaponArea").GetComponent<CCheckWeapontoMob>();

		// Before default_weapone is switched, the outgoing default prefab's WeaponArea atk is
		// reset to the table attack for its name.
		CPrefabManager.Instance.default_weapone.transform.FindChild ("WeaponArea").GetComponent<CCheckWeapontoMob> ().atk=CGameSystemManager.Instance.getWeaponAttack(CPrefabManager.Instance.default_weapone.name);
		CPrefabManager.Instance.default_w_idx = weapone.tableindex;
		CPrefabManager.Instance.default_weapone = CPrefabManager.Instance.weapone [weapone.tableindex];
	
		// The recorded copy starts at strength 0 and carries the rolled weapon's name, price, max
		// strength, atk and table index.
		CPrefabManager.Instance.userweapons.Add (new UserWeapon(weapone.name, weapone.itemindex,weapone.price, weapone.maxstrength,0,weapone.atk,weapone.tableindex));

		// Both skill buttons are hidden first, then shown by skillbullet count: 1 enables Skill
		// only, and 2 or more enable both.
		transform.root.FindChild ("HUD/Joystick/Canvas/Skill").gameObject.SetActive (false);
		transform.root.FindChild ("HUD/Joystick/Canvas/Skill2").gameObject.SetActive (false);
		if (NewWeapone.transform.FindChild ("WeaponArea").GetComponent<CCheckWeapontoMob> ().skillbullet.Length > 0) {
					transform.root.FindChild ("HUD/Joystick/Canvas/Skill").gameObject.SetActive (true);
					transform.root.FindChild ("HUD/Joystick/Canvas/Skill").GetComponent<CButtonGetEventRight> ().setSkill ();
				} 

				if (NewWeapone.transform.FindChild ("WeaponArea").GetComponent<CCheckWeapontoMob> ().skillbullet.Length > 1) {
					transform.root.FindChild ("HUD/Joystick/Canvas/Skill2").gameObject.SetActive (true);
					transform.root.FindChild ("HUD/Joystick/Canvas/Skill2").GetComponent<CButtonGetEventRight> ().setSkill ();
				}
		CGameSystemManager.Instance.writePlayerData ();
	}







	/// <summary>
	/// Chosen by the start method that last ran.
	/// </summary>
	private enum Mode
	{
		Pet,
		Weapon
	}
	/// <summary>
	/// emtry is the idle state; the other values are choices that ButtonEvent stores for NextEvent.
	/// </summary>
	public enum Status
	{
		strength,
		close,
		get,
		sell,
		emtry
	}


	/// <summary>
	/// The pet rolled by PetGachaStart. strength(), strength2 and setData read it.
	/// </summary>
	private UserPet upet;



	/// <summary>
	/// The weapon rolled by WeaponGachaStart. It is used by the strengthen, sell and get paths, and
	/// close sets it to null.
	/// </summary>
	private UserWeapon weapone;
}
