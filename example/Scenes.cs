// The host's part: builds each scene the way its scene file would (objects, named children,
// components wired as the Inspector would, table assets with a few rows), starts the game and
// answers typed lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SOLRADEX;

public static class Scenes
{
	public const string Main = "Main";
	/// <summary>
	/// Start gives this list to the engine and loads its first entry, Main.
	/// </summary>
	public static readonly string[] List = { Main, "Level1 Stage 1_0", "Level2 Stage 1_0", "Level3 Stage 1_0", "Raid1 Stage 1_0", "Chapter0 Stage 1_0", "Mission1 Stage 1_0" };

	/// <summary>A new run of the game: the engine starts empty, with its data in dataDir.</summary>
	public static void Start(string dataDir)
	{
		// Reset comes first so that the paths and the scene builder set below belong to the new
		// run; the paths must be in place before Main is built, because the game manager's Awake
		// reads its save from persistentDataPath.
		Engine.Reset();
		Application.persistentDataPath = dataDir;
		Application.dataPath = Path.Combine(dataDir, "Data");
		Engine.scenes = List.ToList();
		Engine.sceneBuilder = Build;
		// Started before the first scene is loaded, whose UI has ntpServer set to 127.0.0.1.
		NtpResponder.Start();
		Engine.LoadScene(Main);
	}

	public static void Build(string scene)
	{
		// A new, inactive Prefabs root is made for each scene; anything parented under it stays
		// inactive in the hierarchy.
		GameObject prefabs = Node(null, "Prefabs", false);
		// GameObject.Find sees only active objects; BuildSystem activates GameSystem at its end
		// and the manager's Awake keeps it across loads with DontDestroyOnLoad, so later scenes
		// skip this.
		if (GameObject.Find("GameSystem") == null) BuildSystem();
		GameObject camera = Node(null, "Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject canvas = Node(null, "GeneralCanvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<AudioSource>();
		canvas.AddComponent<AudioSource>();
		canvas.AddComponent<GeneralCanvas>().lazerSound = new AudioClip { name = "lazer" };
		BuildUI(null, "UI");
		GameObject manager = Node(null, "UIManager");
		// A second copy of the UI goes under the inactive Prefabs root, so it does not wake there;
		// UIManager gets it as its camera UI.
		manager.AddComponent<UIManager>().m_UICameraGame = BuildUI(prefabs.transform, "UICamera");
		// This must come after BuildSystem: BuildPlayer copies CPrefabManager's default weapon,
		// which the save read during GameSystem's activation may have changed.
		BuildPlayer();
		BuildPopup();
		// Only the Main scene gets the offers list.
		if (scene == Main) BuildOffers();
	}

	/// <summary>What the game's first scene holds and keeps: managers, tables, prefabs, the offers' data.</summary>
	static void BuildSystem()
	{
		// GameSystem stays inactive until every field below is set, so its components' Awake,
		// which reads the save into CPrefabManager's lists and picks default_weapone from weapone,
		// runs only at SetActive(true) at the end.
		GameObject sys = Node(null, "GameSystem", false);
		// The weapon prefabs sit under this inactive child, so the prefabs themselves stay asleep
		// while copies made from them with Instantiate wake.
		Transform prefabs = Node(sys.transform, "Prefabs", false).transform;
		CPrefabManager pm = sys.AddComponent<CPrefabManager>();
		// Each row holds the prefab name, the price text and a count of skill nodes; sw_ice, for
		// example, gets WeaponArea/Skill0 and WeaponArea/Skill1.
		string[][] weapons = { new[] { "sw_basic", "100", "0" }, new[] { "sw_fire", "300", "1" }, new[] { "sw_ice", "500", "2" } };
		foreach (string[] w in weapons)
		{
			GameObject p = Node(prefabs, w[0]);
			CPrebfSettingData data = p.AddComponent<CPrebfSettingData>();
			data.itemname = w[0] + "_name";
			data.price = w[1];
			data.maxStrength = 2;
			CCheckWeapontoMob area = Node(p.transform, "WeaponArea").AddComponent<CCheckWeapontoMob>();
			area.atk = Weapons[w[0]];
			// Node finds the WeaponArea made just above and adds each Skill<i> under it; a count
			// of 0 gives an empty array.
			area.skillbullet = Enumerable.Range(0, int.Parse(w[2])).Select(i => Node(p.transform, "WeaponArea/Skill" + i)).ToArray();
			pm.weapone.Add(p);
		}
		// sw_basic is the default weapon until a save's default_w_idx picks another one.
		pm.default_weapone = pm.weapone[0];
		CGameSystemManager gs = sys.AddComponent<CGameSystemManager>();
		gs.googleAnalytics = sys.AddComponent<GoogleAnalyticsV4>();
		gs.CompetiveTableFile = Table<CompetiveTableFile, CompetiveContent>(new CompetiveContent { board = testApp.leaderboard_royal_edict, time = "2099/12/31/23" });
		// The pet keys match the pet nodes that BuildGacha makes and the translation keys in
		// Texts.
		gs.PetTableFile = Table<PetTableFile, PetContent>(
			new PetContent { strIndex = "pet_cat", strNameIndex = "pet_cat", iHp = 300, iAtt = 10, iMaxstength = 3, iGrade = 1, iUpHp = 20, iUpAtt = 2 },
			new PetContent { strIndex = "pet_dog", strNameIndex = "pet_dog", iHp = 400, iAtt = 15, iMaxstength = 3, iGrade = 2, iUpHp = 25, iUpAtt = 3 });
		// Each percentage column sums to 100 (60+40 and 30+70), so a draw value from 0 up to 100
		// always lands on a row.
		gs.PetGachaTableFile = Table<PetGachaTableFile, PetGachaContent>(
			new PetGachaContent { Index = "pet_cat", chance = 60, gold = 30 },
			new PetGachaContent { Index = "pet_dog", chance = 40, gold = 70 });
		// Here too each column sums to 100: 50+30+20 and 20+40+40.
		gs.GachaTableFile = Table<GachaTableFile, GachaContent>(
			new GachaContent { Index = "sw_basic", chance = 50, gold = 20 },
			new GachaContent { Index = "sw_fire", chance = 30, gold = 40 },
			new GachaContent { Index = "sw_ice", chance = 20, gold = 40 });
		// The table is built from Weapons, so each row's attack matches the atk on its prefab's
		// CCheckWeapontoMob.
		gs.WeaponTableFile = Table<WeaponTableFile, WeaponContent>(Weapons.Select(w => new WeaponContent { strIndex = w.Key, strNameIndex = w.Key + "_name", iAtt = w.Value, iMaxstength = 2 }).ToArray());
		// There are strength levels 0 to 9, each with a 10% normal gain, a 30% great gain and a
		// 30% great chance; attack 20, for example, gains 2 or 6.
		gs.StrengthTableFile = Table<StrengthTableFile, StrengthContent>(Enumerable.Range(0, 10).Select(l => new StrengthContent { iStrengthLevel = l, fSuccessIncreaseValue = 10, fGreateIncreaseValue = 30, fGachaSuccessChance = 100, fGachaGreatChance = 30 }).ToArray());
		sys.AddComponent<CUILoadingFromCDN>();
		CTransLateSystemManager tr = sys.AddComponent<CTransLateSystemManager>();
		// Every entry in Texts becomes an English row keyed by its id.
		tr.TranslationTableFile = Table<TranslationTableFile, TranslationContent>(Texts.Select(t => new TranslationContent { idx = t.Key, text = t.Value, langaue = "en" }).ToArray());
		sys.SetActive(true);

		// The ad and app-install tables get no rows here; OfferList waits until they have some.
		GameObject ad = Node(null, "AD CPI CDN", false);
		AD_CPI_CDN cdn = ad.AddComponent<AD_CPI_CDN>();
		cdn.ADTableFile = ScriptableObject.CreateInstance<ADTableFile>();
		cdn.CPITableFile = ScriptableObject.CreateInstance<CPITableFile>();
		ad.SetActive(true);
	}

	/// <summary>
	/// Maps a weapon key to its attack; it is read both for each prefab's atk and for the weapon
	/// table.
	/// </summary>
	static readonly Dictionary<string, int> Weapons = new Dictionary<string, int> { { "sw_basic", 10 }, { "sw_fire", 20 }, { "sw_ice", 30 } };

	/// <summary>
	/// Maps a translation id to its English text, the only language added.
	/// </summary>
	static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
	{
		{ "ui_0006", "Draw a weapon?" }, { "ui_0038", "Draw a pet?" }, { "popup_0035", "dia" },
		{ "popup_nodia", "Not enough dia." }, { "popup_invenfull", "Your inventory is full." },
		{ "popup_disconnect", "No network." }, { "popup_endmission", "The mission has ended." },
		{ "popup_share", "Share the game?" }, { "share_text", "Play with me!" },
		{ "popup_0040", "gold" }, { "popup_0041", "dia" }, { "popup_0065", "tickets" }, { "popup_0009", " received" },
		{ "pet_cat", "Cat" }, { "pet_dog", "Dog" }, { "sw_basic_name", "Sword" }, { "sw_fire_name", "Fire Sword" }, { "sw_ice_name", "Ice Sword" },
	};

	/// <summary>
	/// F's public Table field must already hold an object after CreateInstance, and that object
	/// must have a Rows field taking R[]; the given rows replace whatever Rows held.
	/// </summary>
	static F Table<F, R>(params R[] rows) where F : ScriptableObject, new()
	{
		F file = ScriptableObject.CreateInstance<F>();
		object table = typeof(F).GetField("Table").GetValue(file);
		table.GetType().GetField("Rows").SetValue(table, rows);
		return file;
	}

	/// <summary>The UI of a scene: HUD, popups, gacha, loading screen and sounds, wired to CUIController.</summary>
	static GameObject BuildUI(Transform parent, string name)
	{
		// The UI is inactive while it is built, so CUIController and the rest wake only at
		// SetActive at the end, with every reference already set.
		GameObject ui = Node(parent, name, false);
		Transform t = ui.transform;
		ui.AddComponent<AudioSource>();
		Animation upgrade = ui.AddComponent<Animation>();
		upgrade.playAutomatically = false;
		// strength is the clip played by default; strength_pet is only added.
		upgrade.clip = Clip(upgrade, "strength", 1f);
		Clip(upgrade, "strength_pet", 1f);
		// Node sets the state of the last part only, so the parents made along the way, such as
		// HUD, Effects and Joystick, start active.
		foreach (string p in new[] { "HUD/Canvas2/StageName", "PurchasePopup", "PlayerDeath", "FireWork", "Effects/Success", "Effects/Great", "HUD/Joystick/Canvas/Skill", "HUD/Joystick/Canvas/Skill2", "gacha", "PetGacha", "NextSeneLoading", "Block" })
			Node(t, p, false);
		foreach (string p in new[] { "Map", "Shop", "Info", "Dragon", "Gameover", "Result", "Popup_Item_L", "Popup_Item_R", "Popup_Item_P" })
			Node(t, "PopUpUI/" + p, false);
		// This is set after its children were made, because making PopUpUI/Map created PopUpUI
		// active.
		Node(t, "PopUpUI", false);
		foreach (string p in new[] { "HUD/Canvas/Traing/lock", "HUD/TreasureBox", "HUD/Joystick/Canvas/Quest_Tap/Icon/Clear", "HUD/Joystick/Canvas/LapTime", "MissionPopup", "AmbientSound/Forest", "DepthGacha", "Objects", "PopUpUI/OptionPopup/Option/Sound/On", "PopUpUI/OptionPopup/Option/Vibe/On" })
			Node(t, p);
		// The Off nodes start hidden while the On nodes made above start shown.
		Node(t, "PopUpUI/OptionPopup/Option/Sound/Off", false);
		Node(t, "PopUpUI/OptionPopup/Option/Vibe/Off", false);
		Node(t, "HUD/Canvas2/Resource_tap/Option/Button").AddComponent<Button>();
		Node(t, "HUD/Joystick/Canvas/Right").AddComponent<CButtonGetEvent>();
		Node(t, "HUD/Joystick/Canvas/Left").AddComponent<CButtonGetEvent>();
		Node(t, "HUD/Joystick/Canvas/Skill").AddComponent<CButtonGetEventRight>();
		// slot 1 picks the second entry of the equipped weapon's skillbullet; the Skill button
		// keeps the default slot 0.
		Node(t, "HUD/Joystick/Canvas/Skill2").AddComponent<CButtonGetEventRight>().slot = 1;
		Animation save = Node(t, "HUD/Toggle/Toggle_Save").AddComponent<Animation>();
		save.clip = Clip(save, "save", 1f);
		foreach (string p in new[] { "0074", "0080" })
		{
			// Each arena popup starts hidden with a 2-second clip, and its toggle's
			// CTargetPlayAnimation points at it.
			Animation a = Node(t, "HUD/Canvas/Arena/Toggle_popup_" + p + "/Popup", false).AddComponent<Animation>();
			a.clip = Clip(a, "popup", 2f);
			Node(t, "HUD/Canvas/Arena/Toggle_popup_" + p).AddComponent<CTargetPlayAnimation>().target = a;
		}
		Node(t, "PopUpUI/Charge/Back/Gold");
		Node(t, "PopUpUI/Charge/Back/Ex");
		// Back is switched off only after Gold and Ex were made under it.
		Node(t, "PopUpUI/Charge/Back", false);
		CUICharge charge = Node(t, "PopUpUI/Charge", false).AddComponent<CUICharge>();
		// These Node calls find the tabs made above rather than making new ones.
		charge.goldtab = Node(t, "PopUpUI/Charge/Back/Gold");
		charge.extab = Node(t, "PopUpUI/Charge/Back/Ex");
		Node(t, "PopUpUI/Gameover").AddComponent<CRealTimeSetResult>();
		Animation loading = Node(t, "NextSeneLoading/PlayerForLoading").AddComponent<Animation>();
		loading.clip = Clip(loading, "LoadingAnimation", 1f);
		Clip(loading, "LoadingAnimation2", 1f);
		Node(t, "Sound/StartButtonSound").AddComponent<AudioSource>();
		Node(t, "Sound/CloseSound").AddComponent<AudioSource>();
		// Back gets its Image here; the wiring below fetches it with GetComponent instead of
		// adding another.
		Node(t, "HUD/Canvas2/HP/Back").AddComponent<Image>();

		CUIController c = ui.AddComponent<CUIController>();
		c.ntpServer = "127.0.0.1";
		// Node returns the objects that already exist, so these references point at the nodes made
		// above.
		c.objects = Node(t, "Objects");
		c.block = Node(t, "Block");
		c.hpbar = Node(t, "HUD/Canvas2/HP/Bar").AddComponent<Image>();
		c.hpbar_back = Node(t, "HUD/Canvas2/HP/Back").GetComponent<Image>();
		c.pethpbar = Node(t, "HUD/Canvas2/PetHP/Bar").AddComponent<Image>();
		c.success = Node(t, "Effects/Success");
		c.great = Node(t, "Effects/Great");
		c.NextSeneLoading = Node(t, "NextSeneLoading");
		c.initbuttons = new[] { Node(t, "HUD/Joystick/Canvas/Right"), Node(t, "HUD/Joystick/Canvas/Left") };
		// The gacha is built while the UI is still inactive, before the activation below.
		BuildGacha(t);
		ui.SetActive(true);
		return ui;
	}

	static void BuildGacha(Transform ui)
	{
		// PetGacha already exists, inactive, from the list above, so Node returns it; everything
		// built under it stays asleep when the UI activates.
		Transform g = Node(ui, "PetGacha").transform;
		CUIPetGacha gacha = g.gameObject.AddComponent<CUIPetGacha>();
		foreach (string item in new[] { "gachapopup_r", "gachapopup_weapon" })
		{
			// Both popups, pet and weapon, get the same label set, each label with a TextMesh.
			foreach (string l in new[] { "Name", "DisplayAtk", "DisplayHp", "AddAtk", "AddHP" })
				Node(g, item + "/Item/Labels/" + l).AddComponent<TextMesh>();
			Node(g, item + "/Item/Labels/Grade");
			Node(g, item + "/Item/Star");
			Node(g, item + "/Item/OKButton", false);
			Node(g, item + "/Item/Icon").AddComponent<Animator>();
			Node(g, item + "/Item").AddComponent<CUIPopupdatasetting>();
			// Each popup is switched off after its children are made.
			Node(g, item, false);
		}
		gacha.Item_Icon_Pet = Node(g, "gachapopup_r/Item/Icon");
		gacha.Item_Icon_Weapon = Node(g, "gachapopup_weapon/Item/Icon");
		gacha.okbutton_Pet = Node(g, "Buttons/OKPet", false);
		gacha.strengthbutton_Pet = Node(g, "Buttons/StrengthPet", false);
		gacha.okbutton_Weapon = Node(g, "Buttons/OKWeapon", false);
		gacha.getbutton_Weapon = Node(g, "Buttons/GetWeapon", false);
		gacha.strengthbutton_Weapon = Node(g, "Buttons/StrengthWeapon", false);
		gacha.success = Node(g, "Effects/Success", false);
		gacha.great = Node(g, "Effects/Great", false);
		gacha.body = Node(g, "body", false).transform;
		GameObject sword = Node(g, "Swordbody", false);
		sword.AddComponent<Animator>();
		sword.AddComponent<CUIAnimationEvent>().m_CUIPetGacha = gacha;
		Node(g, "Swordbody/Sword/Object002").AddComponent<SpriteRenderer>();
		Node(g, "Swordbody/Sword/Object002").AddComponent<Animator>();
		gacha.Swordbody = sword.transform;
		GameObject newpets = Node(g, "newpetbody", false);
		GameObject pets = Node(g, "petbody", false);
		// The keys match the pet table's strIndex; each pet gets an animated body under newpetbody
		// and a data node under petbody that carries its key.
		foreach (string pet in new[] { "pet_cat", "pet_dog" })
		{
			GameObject anim = Node(newpets.transform, pet + "/Anim");
			anim.AddComponent<SpriteRenderer>();
			anim.AddComponent<Animator>();
			anim.AddComponent<CSortLayerOder>().oderlayer = 2;
			anim.AddComponent<CUIAnimationEvent>();
			Node(pets.transform, pet).AddComponent<CPetPrebfSettingData>().index = pet;
		}
		gacha.newpetbody = newpets;
		gacha.petbody = pets;
		gacha.Cclose_Pet = Node(g, "ClosePet").AddComponent<CCloseAnimation>();
		// Each close component links back, so its close() reaches this gacha.
		gacha.Cclose_Pet.m_CUIPetGacha = gacha;
		gacha.Cclose_Weapon = Node(g, "CloseWeapon").AddComponent<CCloseAnimation>();
		gacha.Cclose_Weapon.m_CUIPetGacha = gacha;
		gacha.EggMaterial = new Material { name = "Egg" };
		gacha.nomal = new Texture { name = "egg_nomal" };
		gacha.gold = new Texture { name = "egg_gold" };
		// Objects was made active in BuildUI; Town is added under it and shares the petbody node
		// with the gacha.
		CTownPetDirection town = Node(ui, "Objects/Town").AddComponent<CTownPetDirection>();
		town.pets = pets.transform;
		gacha.townpet = town;
		g.gameObject.SetActive(false);
	}

	/// <summary>The shared popup, waiting inactive.</summary>
	static void BuildPopup()
	{
		// Both the root and the popup start inactive; OK is a bare node with no component here.
		GameObject popupParent = Node(null, "PublicPopup", false);
		Transform pp = Node(popupParent.transform, "Popup", false).transform;
		CPublicPopup popup = pp.gameObject.AddComponent<CPublicPopup>();
		popup.text = Node(pp, "Text").AddComponent<Text>();
		popup.dia = Node(pp, "Dia");
		popup.price = Node(pp, "Dia/Price").AddComponent<Text>();
		popup.unit = Node(pp, "Dia/Unit").AddComponent<Text>();
		popup.cancelbutton = Node(pp, "Cancel");
		Node(pp, "OK");
	}

	/// <summary>The Player with its equipped weapon under Body/Body/Weapon.</summary>
	static void BuildPlayer()
	{
		GameObject player = Node(null, "Player");
		CPlayerController pc = player.AddComponent<CPlayerController>();
		// The copy made from the default weapon prefab is a new, active root, so its components
		// wake before it is moved under Body/Body/Weapon.
		GameObject weapon = UnityEngine.Object.Instantiate(CPrefabManager.Instance.default_weapone);
		weapon.transform.parent = Node(player.transform, "Body/Body/Weapon").transform;
		// Transform.Find looks up the copy's direct child named WeaponArea.
		pc.weapon = weapon.transform.Find("WeaponArea");
		pc.weaponecollision = pc.weapon.GetComponent<CCheckWeapontoMob>();
		// Every scene build resets the hit points: the player to 500/500 and the pet to 300/300.
		CPlayerData.Instance.playerMaxHitPoint = 500;
		CPlayerData.Instance.playerHitPoint = 500;
		CPlayerData.Instance.petMaxHitPoint = 300;
		CPlayerData.Instance.petHitPoint = 300;
	}

	/// <summary>The offers list: a row template and the list the rows go in once the sheet is loaded.</summary>
	static void BuildOffers()
	{
		GameObject offers = Node(null, "Offers");
		offers.AddComponent<ScrollRect>();
		ScrollControll sc = offers.AddComponent<ScrollControll>();
		// This is wired as the Inspector would, so scrolling calls ScrollControll.
		offers.GetComponent<ScrollRect>().onValueChanged.AddListener(sc.OnChangedScrollPosition);
		// The template stays inactive; OfferList switches on its copies one by one.
		Transform row = Node(offers.transform, "Template", false).transform;
		row.gameObject.AddComponent<CGetDataFromTableEx>().prompt = "table";
		Node(row, "Label/DesText").AddComponent<Text>();
		Node(row, "Label/ButtonText").AddComponent<Text>();
		Node(row, "Label/ButtonText/Coin");
		// Only the coin icon shows at first; the dia and ticket icons start hidden.
		Node(row, "Label/ButtonText/Dia", false);
		Node(row, "Label/ButtonText/Ticket", false);
		Node(row, "Label/TimeText", false).AddComponent<Text>();
		Node(row, "Button").AddComponent<Button>();
		Node(row, "Icon").AddComponent<Image>();
		Node(offers.transform, "Content");
		offers.AddComponent<OfferList>().template = row.gameObject;
	}

	static AnimationClip Clip(Animation a, string name, float length)
	{
		// The clip is added under its own name and returned so the caller can make it the default
		// clip.
		AnimationClip clip = new AnimationClip { name = name, length = length };
		a.AddClip(clip, name);
		return clip;
	}

	/// <summary>The object at a '/' path under parent, made if missing; a new root when parent is null.</summary>
	public static GameObject Node(Transform parent, string path, bool? active = null)
	{
		// With a null parent the first part is always a new root, never a lookup; later parts
		// reuse a child of that name or make one, so Node(t, "HUD/Canvas2/HP/Back") reuses HUD and
		// Canvas2 when they exist and makes only what is missing.
		GameObject g = null;
		foreach (string part in path.Split('/'))
		{
			Transform found = parent == null ? null : parent.Find(part);
			g = found != null ? found.gameObject : new GameObject(part);
			if (found == null && parent != null) g.transform.parent = parent;
			parent = g.transform;
		}
		// Only the last part's state is set; objects made along the way keep the active state new
		// objects start with.
		if (active.HasValue) g.SetActive(active.Value);
		return g;
	}

	/// <summary>An object by its path from a root, inactive ones too.</summary>
	public static GameObject Root(string path)
	{
		// The path is split once: "UI/PopUpUI/Charge" gives the root "UI" and the rest
		// "PopUpUI/Charge".
		string[] parts = path.Split(new[] { '/' }, 2);
		// When several roots share a name, the last one that Engine.Roots() lists wins.
		GameObject root = Engine.Roots().LastOrDefault(r => r.name == parts[0]);
		if (root == null || parts.Length == 1) return root;
		// Transform.Find walks the rest of the path and finds inactive children too; a missing
		// step gives null.
		return root.transform.Find(parts[1])?.gameObject;
	}
}

/// <summary>Scene glue: one offers row per loaded ad and app-install row, once the sheet is loaded.</summary>
public class OfferList : MonoBehaviour
{
	public GameObject template;

	/// <summary>
	/// Start runs as a coroutine and checks once each frame until either table has rows.
	/// </summary>
	IEnumerator Start()
	{
		while (AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length + AD_CPI_CDN.Instance.CPITableFile.Table.Rows.Length == 0)
			yield return null;
		// The count is taken once, so rows added to the tables later get no row here.
		int count = AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length + AD_CPI_CDN.Instance.CPITableFile.Table.Rows.Length;
		for (int i = 0; i < count; i++)
		{
			GameObject row = Instantiate(template);
			row.name = "Row" + i;
			// The indices run from 0 to count-1 over both tables together; each is set while the
			// copy is still inactive, before its components wake at SetActive.
			row.GetComponent<CGetDataFromTableEx>().setTableIdx(i);
			row.transform.parent = transform.Find("Content");
			row.SetActive(true);
		}
	}
}
