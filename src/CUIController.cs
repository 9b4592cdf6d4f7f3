/*
 * Runs the game's UI root. On start it either resets run state in the shared CPlayerData and
 * CGameSystemManager singletons or carries it into the new scene. Update then syncs pause
 * blocking, the draining back HP bar, the option toggles and the async scene handoff each frame.
 * missionStart, enterArena and enterRaid store a held LoadLevelAsync in
 * CPlayerData.nextlevelprogress, which Update releases once the loading animation is far enough
 * along. Option handlers mirror flags into CUILoadingFromCDN.vd before write(), and
 * setPlayerHitPoint redraws the HP bar and starts game over at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class CUIController: MonoBehaviour {
	/// <summary>
	/// When true, a game over in setPlayerHitPoint also hides the HUD and shows PlayerDeath.
	/// </summary>
	public bool istestmode = false;
	private int playerHP = 0;
	private GameObject lastheart = null;
	/// <summary>
	/// Object group used in level 0. Update hides it while Shop, Info, Map or Dragon is open and
	/// shows it again when none is open and no scene load is pending.
	/// </summary>
	public GameObject objects;
	public Image pethpbar;
	/// <summary>
	/// Front HP bar, which setPlayerHitPoint sets straight to current HP over max HP.
	/// </summary>
	public Image hpbar;//hp
	/// <summary>
	/// Trailing bar filled from playerPrevHitPoint so damage drains visibly. It may be unassigned,
	/// which is why every write to it is guarded by a null check.
	/// </summary>
	public Image hpbar_back;//back hp
	/// <summary>
	/// Update keeps this active exactly while CPlayerData.ispause is set.
	/// </summary>
	public GameObject block;//not touch
	public RectTransform toggle;
	public GameObject retrybutton;
	public GameObject great;
	public GameObject success;
	public GameObject NextSeneLoading;
	public GameObject IdolPopUp;

	/// <summary>
	/// setAniPlay and setAniPlay2 set this to 1. In level 0, Update sets it back to 0 once either
	/// strength clip is no longer enabled.
	/// </summary>
	private int state = 0;

	/// <summary>
	/// Buttons that closeGamePopup makes active again.
	/// </summary>
	public GameObject[] initbuttons;
	// Time server of GetNetworkTime.
	public string ntpServer = "time.windows.com";

	// Use this for initialization
	void Start () {
		// The controller attached to UIManager.UICameraGame skips startup here. Every other
		// instance, or any instance when that camera is unset, runs m_Start.
		if(UIManager.UICameraGame==null){
			m_Start();
		}else{
			if(this!=UIManager.UICameraGame.GetComponent<CUIController>()){
				m_Start();
			}
		}
	}

	/// <summary>
	/// Repeats m_Start's per-scene setup without the level-0 resets, the hit dispatch or the Google
	/// Play init, so it can be called again on a controller that is already running.
	/// </summary>
	public void init(){
		if(Application.loadedLevel>0){
			transform.FindChild("HUD/Canvas2/StageName").gameObject.SetActive(true);
			// A scene name is split on '_', and a second part of "0" marks first entry to a stage.
			// For example, "Level2 Stage 1_0" splits to ["Level2 Stage 1","0"] and logs "Stage
			// Enter" with "Level2 Stage 1".
			string[] _sceneinfo = Application.loadedLevelName.Split('_');
			if(_sceneinfo[1].Equals("0")){
				CGameSystemManager.Instance.googleAnalytics.LogEvent ("Stage Enter" , _sceneinfo[0], "dummy" , 1);
			}
		}
		CPlayerData.Instance.prevgold = 0;
		// Setting previous HP equal to current HP means the back bar starts level with the front
		// bar, and Update has nothing to drain.
		CPlayerData.Instance.playerPrevHitPoint = CPlayerData.Instance.playerHitPoint;
		// Both values are cast to float so the ratio is fractional; for example, 300 of 500 gives
		// a fill of 0.6.
		float hp = (float)CPlayerData.Instance.playerPrevHitPoint / (float)CPlayerData.Instance.playerMaxHitPoint;
		if(hpbar_back==null){
		}else{
			hpbar_back.fillAmount = hp;
		}
		setPlayerHitPoint ();
		// Any pending load handle is dropped so Update won't try to activate a stale scene load.
		CGameSystemManager.Instance.nowPopup.Clear();
		CPlayerData.Instance.nextlevelprogress = null;
	}

	public void m_Start(){
		if(Application.loadedLevel>0){
			transform.FindChild("HUD/Canvas2/StageName").gameObject.SetActive(true);
			string[] _sceneinfo = Application.loadedLevelName.Split('_');
			if(_sceneinfo[1].Equals("0")){
				CGameSystemManager.Instance.googleAnalytics.LogEvent ("Stage Enter" , _sceneinfo[0], "dummy" , 1);
				CGameSystemManager.Instance.googleAnalytics.DispatchHits();
			}
		}else{
			// In scene index 0, run-specific state is wiped and the pet is healed to full before
			// the menu is shown.
			CPlayerData.Instance.nextlevelprogress = null;
			CPlayerData.Instance.prevscene = string.Empty;
			CPlayerData.Instance.isre = false;
			CPlayerData.Instance.pos_y = 0;
			CPlayerData.Instance.isonplay = false;
			CPlayerData.Instance.prevquest = string.Empty;
			CGameSystemManager.Instance.retrycount = 0;
			CPlayerData.Instance.petHitPoint = CPlayerData.Instance.petMaxHitPoint;
			// Restores the device's own sleep behaviour while outside a stage.
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
		CPlayerData.Instance.prevgold = 0;
		CPlayerData.Instance.playerPrevHitPoint = CPlayerData.Instance.playerHitPoint;
		float hp = (float)CPlayerData.Instance.playerPrevHitPoint / (float)CPlayerData.Instance.playerMaxHitPoint;
		if(hpbar_back==null){
		}else{
			hpbar_back.fillAmount = hp;
		}
		if (Application.loadedLevel == 0) {
			// Google Play setup happens only when the scene at index 0 starts.
			CGooglePlayController.Instance.Init();
		}
		setPlayerHitPoint ();
		CGameSystemManager.Instance.nowPopup.Clear();
		CPlayerData.Instance.nextlevelprogress = null;
	}

	/// <summary>
	/// Blocking NTP query on the calling thread. Returns DateTime.MinValue when the DNS lookup
	/// fails, the receive times out or the socket fails.
	/// </summary>
	public System.DateTime GetNetworkTime()
	{
		// NTP message size
		var ntpData = new byte[48];
		
		//Setting the Leap Indicator, Version Number and Mode values
		ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)
		
		// Only the first address returned by the lookup is queried.
		IPAddress[] addresses = null;
		
		try {
			addresses = Dns.GetHostEntry(ntpServer).AddressList;
		} catch {
			return DateTime.MinValue;
		}
		
		//The UDP port number assigned to NTP is 123
		var ipEndPoint = new IPEndPoint(addresses[0], 123);
		//NTP uses UDP
		
		using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
		{
			// An unreachable or silent server counts as no network time, as a failed lookup does.
			try {
				// Connect on a UDP socket only fixes the remote endpoint. The receive timeout set
				// after it still applies to the Receive below.
				socket.Connect(ipEndPoint);
				
				//Stops code hang if NTP is blocked
				socket.ReceiveTimeout = 3000;
				
				socket.Send(ntpData);
				// The reply overwrites the same 48-byte buffer that held the request.
				socket.Receive(ntpData);
			} catch (SocketException) {
				return DateTime.MinValue;
			}
			socket.Close();
		}
		
		//Offset to get to the "Transmit Timestamp" field (time at which the reply 
		//departed the server for the client, in 64-bit timestamp format."
		const byte serverReplyTime = 40;
		
		//Get the seconds part
		ulong intPart = BitConverter.ToUInt32(ntpData, serverReplyTime);
		
		//Get the seconds fraction
		ulong fractPart = BitConverter.ToUInt32(ntpData, serverReplyTime + 4);
		
		//Convert From big-endian to little-endian
		intPart = SwapEndianness(intPart);
		fractPart = SwapEndianness(fractPart);
		
		// Seconds become milliseconds, and the 32-bit fraction is scaled from units of 1/2^32
		// second. For example, fractPart 0x80000000 adds 500 ms.
		var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);
		
		//**UTC** time
		var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);
		
		// The DateTime is already of UTC kind, so this call leaves it unchanged.
		return networkDateTime.ToUniversalTime();
	}

	/// <summary>
	/// Sets the join flag in the stored data and persists it at once.
	/// </summary>
	public void joinCompetive(){
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().vd.isjoin = true;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().write();
	}

	/// <summary>
	/// Reverses the byte order of the low 32 bits; for example, 0x11223344 becomes 0x44332211. Bits
	/// above 32 are dropped by the masks.
	/// </summary>
	static uint SwapEndianness(ulong x)
	{
		return (uint) (((x & 0x000000ff) << 24) +
		               ((x & 0x0000ff00) << 8) +
		               ((x & 0x00ff0000) >> 8) +
		               ((x & 0xff000000) >> 24));
	}
	// Update is called once per frame
	void Update () {
		// isMap is a one-shot request. The map popup opens once in level 0, and then the flag is
		// cleared.
		if (CPlayerData.Instance.isMap && Application.loadedLevel == 0) {
			this.transform.FindChild("PopUpUI").gameObject.SetActive(true);
			transform.FindChild("PopUpUI").FindChild("Map").gameObject.SetActive(true);
			CPlayerData.Instance.isMap = false;
		}
		if (Application.loadedLevel == 0) {
			// The training lock is removed as soon as any chapter or stage has been cleared.
			if(CPlayerData.Instance.clearchapter>0 || CPlayerData.Instance.clearstage>0){
				transform.FindChild("HUD/Canvas/Traing/lock").gameObject.SetActive(false);
			}
		}
		if (CPlayerData.Instance.ispause) {
			block.SetActive (true);
			if (CPlayerData.Instance.playerHitPoint <= 0) {
				CPlayerData.Instance.ispause = true;
			}
			if (Application.loadedLevel > 0) {
				if (transform.FindChild ("PopUpUI/Result").gameObject.activeInHierarchy) {
					// Inside a stage, the background audio stops while the Result popup is shown.
					GetComponent<AudioSource>().Stop ();
					CPlayerData.Instance.ispause = true;
				}
				if(GameObject.Find("Main Camera/Canvas/Lock")!=null){
					if(GameObject.Find("Main Camera/Canvas/Lock").gameObject.activeInHierarchy){
						CPlayerData.Instance.ispause = true;
					}
				}
			}
		} else {
			block.SetActive (false);
		}
		// A non-null nextlevelprogress means a scene load is running with activation held back, so
		// the joystick is hidden.
		if(CPlayerData.Instance.nextlevelprogress!=null)
		{
			transform.FindChild("HUD").FindChild("Joystick").gameObject.SetActive(false);
			// Whichever loading clip is enabled decides the release point: 95% of LoadingAnimation
			// or 50% of LoadingAnimation2. After that, the scene is allowed to activate.
			if(!CPlayerData.Instance.nextlevelprogress.allowSceneActivation){
				Animation loadingani = transform.FindChild("NextSeneLoading").FindChild("PlayerForLoading").GetComponent<Animation>();
				if(loadingani["LoadingAnimation"].enabled){
					if(loadingani["LoadingAnimation"].normalizedTime >= 0.95f)
						CPlayerData.Instance.nextlevelprogress.allowSceneActivation = true;
				}else if(loadingani["LoadingAnimation2"].enabled){
					if(loadingani["LoadingAnimation2"].normalizedTime >= 0.5f)
						CPlayerData.Instance.nextlevelprogress.allowSceneActivation = true;
				}
			}
		}
		//Hp value
		if (CPlayerData.Instance.playerPrevHitPoint != CPlayerData.Instance.playerHitPoint) {
			// The back bar only drains, by hpoffset per frame, and stops at current HP. For example,
			// max 500 gives hpoffset 5, so a 100 HP loss takes 20 frames to catch up.
			if(CPlayerData.Instance.playerPrevHitPoint>CPlayerData.Instance.playerHitPoint){
				// Math.Max stops the step from overshooting. For example, with previous HP 103,
				// current HP 100 and hpoffset 5, the result is 100, not 98.
				CPlayerData.Instance.playerPrevHitPoint=Math.Max(CPlayerData.Instance.playerPrevHitPoint-hpoffset, CPlayerData.Instance.playerHitPoint);
			}
			
			float _hp = (float)CPlayerData.Instance.playerPrevHitPoint / (float)CPlayerData.Instance.playerMaxHitPoint;
			
			if(hpbar_back==null){

			}else{
				hpbar_back.fillAmount = _hp;
			}
		}
		//sound toggle(toggle button being off, and on)
		if (!CPlayerData.Instance.isSound) {
			transform.FindChild("PopUpUI/OptionPopup/Option/Sound/On").gameObject.SetActive (false);
			transform.FindChild("PopUpUI/OptionPopup/Option/Sound/Off").gameObject.SetActive (true);
		}
		//vibration toggle(toggle button being off, and on)
		if (!CPlayerData.Instance.isVibe) {
			transform.FindChild("PopUpUI/OptionPopup/Option/Vibe/On").gameObject.SetActive (false);
			transform.FindChild("PopUpUI/OptionPopup/Option/Vibe/Off").gameObject.SetActive (true);
		}

		if(Application.loadedLevel == 0){
			// Checked every frame, state drops to 0 as soon as either clip stops being enabled.
			if(state==1){
				Animation ani = GetComponent<Animation>();
				if(ani["strength"].enabled==false){
					state=0;
				}
				if(ani["strength_pet"].enabled==false){
					state=0;
				}
			}
			// Both branches hide objects when one of the four popups is open. Only the second
			// branch brings it back, and only when no scene load is pending.
			if(objects.activeInHierarchy){
				if(transform.FindChild("PopUpUI/Shop").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}else if(transform.FindChild("PopUpUI/Info").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}else if(transform.FindChild("PopUpUI/Map").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}else if(transform.FindChild("PopUpUI/Dragon").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}
			}else{
				if(transform.FindChild("PopUpUI/Shop").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}else if(transform.FindChild("PopUpUI/Info").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}else if(transform.FindChild("PopUpUI/Map").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}else if(transform.FindChild("PopUpUI/Dragon").gameObject.activeInHierarchy){
					objects.SetActive(false);
				}else if(CPlayerData.Instance.nextlevelprogress==null){
					objects.SetActive(true);
				}
			}
		}
	}

	public void share(){
		// Passes AndroidManager and the method name "shareSNS" to the public popup.
		CPublicPopup.Instance.setTextshare (AndroidManager.Instance, "shareSNS");
	}

	public void setpause(){
		CPlayerData.Instance.ispause = true;
	}

	/// <summary>
	/// Unpauses only while the player is alive. Then, if Charge's Back, Shop or Info is open under
	/// the root, pause is forced back on.
	/// </summary>
	public void setunPause(){
		if (CPlayerData.Instance.playerHitPoint > 0) {
			CPlayerData.Instance.ispause = false;
		}
		if (transform.root.FindChild("PopUpUI/Charge/Back").gameObject.activeInHierarchy) {
			CPlayerData.Instance.ispause = true;
		}else if(transform.root.FindChild("PopUpUI/Shop").gameObject.activeInHierarchy){
			CPlayerData.Instance.ispause = true;
		}else if(transform.root.FindChild("PopUpUI/Info").gameObject.activeInHierarchy){
			CPlayerData.Instance.ispause = true;
		}
	}

	/// <summary>
	/// Starts a mission only while network time is before the deadline in the first row of
	/// CompetiveTableFile. A disconnect or expired popup is shown otherwise.
	/// </summary>
	public void missionStart(string scene){
		// GetNetworkTime blocks the calling thread for the DNS lookup and up to its 3-second
		// receive timeout.
		System.DateTime time_now = transform.root.GetComponent<CUIController>().GetNetworkTime();
		// Ticks <= 0 catches the DateTime.MinValue returned when no network time can be had and
		// shows the disconnect popup instead of starting.
		if(time_now.Ticks <= 0){
			CPublicPopup.Instance.setTextDissConnect();
			return;
		}
		// The deadline is stored as "year/month/day/hour". The fields become that hour, on the
		// hour, in UTC.
		string[] mtime = CGameSystemManager.Instance.CompetiveTableFile.Table.Rows[0].time.Split(new char[] { '/' });
		System.DateTime time_now_ = transform.root.GetComponent<CUIController>().GetNetworkTime();
		long time_now__ = time_now_.Ticks;
		if(time_now__ <= 0){
			CPublicPopup.Instance.setTextDissConnect();
			return;
		}
		System.DateTime dt = new System.DateTime(int.Parse(mtime[0]), int.Parse(mtime[1]), int.Parse(mtime[2]), int.Parse(mtime[3]),0,0,DateTimeKind.Utc);
		// The deadline check uses the ticks from the second network reading.
		if(time_now__ > dt.Ticks){
			CPublicPopup.Instance.setTextEndMission();
			return;
		}
		// The HUD is hidden before the loading screen is shown, so the two never appear together.
		transform.root.FindChild("HUD").gameObject.SetActive (false);
		transform.root.FindChild("HUD/TreasureBox").gameObject.SetActive(false);
		transform.root.FindChild ("PopUpUI/Map").gameObject.SetActive(false);
		transform.root.FindChild ("NextSeneLoading").gameObject.SetActive (true);
		CGameSystemManager.Instance.writePlayerData ();
		// A new load starts only if none is pending, so repeated taps can't start a second
		// LoadLevelAsync. Activation stays off until Update allows it.
		if (CPlayerData.Instance.nextlevelprogress == null) {
			System.GC.Collect();
			CPlayerData.Instance.nextlevelprogress = Application.LoadLevelAsync (scene);
			CPlayerData.Instance.nextlevelprogress.allowSceneActivation = false;
			CPrefabManager.Instance.isSetting = false;
			transform.root.GetComponent<CUIController>().closeAllPopup();
			transform.root.FindChild("Sound/StartButtonSound").GetComponent<AudioSource>().Play();
		}

		// The last owned pet whose index matches the default pet sets pet HP to base HP plus
		// strength times the per-strength bonus. For example, base 200, strength 3 and bonus 20
		// give 260.
		if (CPrefabManager.Instance.default_pet != null) {
			UserPet _info = null;
			for(int i = 0 ; i < CPrefabManager.Instance.userpets.Count ; i ++){
				if(CPrefabManager.Instance.userpets[i].itemindex.Equals(CPrefabManager.Instance.default_pet.GetComponent<CPetPrebfSettingData>().index)){
					_info = CPrefabManager.Instance.userpets[i];
				}
			}
			CPlayerData.Instance.petHitPoint = CPlayerData.Instance.petMaxHitPoint = (CGameSystemManager.Instance.getPetHp (_info.itemindex) + _info.strength * CGameSystemManager.Instance.getPetUpHp (_info.itemindex));
		}
	}

	/// <summary>
	/// Hides every PopUpUI child except Popup_Item_L, Popup_Item_R and Popup_Item_P, and plays the
	/// close sound. In level 0 it hides PopUpUI itself. It always unpauses and re-shows Tutorial
	/// step "4" when that object exists.
	/// </summary>
	public void closeAllPopup(){
		for(int i = 0 ; i < this.transform.FindChild("PopUpUI").childCount ; i ++){
			if((transform.FindChild("PopUpUI").GetChild(i)).name.Equals("Popup_Item_L")){
				continue;
			}else if((transform.FindChild("PopUpUI").GetChild(i)).name.Equals("Popup_Item_R")){
				continue;
			}
			if((transform.FindChild("PopUpUI").GetChild(i)).name.Equals("Popup_Item_P")){
				continue;
			}
			(transform.FindChild("PopUpUI").GetChild(i)).gameObject.SetActive(false);
		}
		transform.FindChild ("Sound/CloseSound").GetComponent<AudioSource>().Play();
		if(Application.loadedLevel==0){
			transform.FindChild("PopUpUI").gameObject.SetActive(false);
		}
		CPlayerData.Instance.ispause = false;
		if (GameObject.Find ("Tutorial") != null) {
			if (GameObject.Find ("Tutorial").transform.FindChild ("4") != null)
				GameObject.Find ("Tutorial").transform.FindChild ("4").gameObject.SetActive (true);
		}
		System.GC.Collect();
	}

	/// <summary>
	/// Resets the in-stage UI. Popup_Item_L and Charge stay active (Charge with its first child
	/// hidden), and every other popup is hidden. The HUD quest and lap-time parts are reset, and
	/// the left and right buttons' touched flags are cleared so no held input carries over.
	/// </summary>
	public void closeGamePopup(){
		for(int i = 0 ; i < this.transform.FindChild("PopUpUI").childCount ; i ++){
			if((transform.FindChild("PopUpUI").GetChild(i)).name.Equals("Popup_Item_L")){
				(transform.FindChild("PopUpUI").GetChild(i)).gameObject.SetActive(true);
				continue;
			}
			if((transform.FindChild("PopUpUI").GetChild(i)).name.Equals("Charge")){
				(transform.FindChild("PopUpUI").GetChild(i)).gameObject.SetActive(true);
				(transform.FindChild("PopUpUI").GetChild(i).GetChild(0)).gameObject.SetActive(false);
				continue;
			}
			(transform.FindChild("PopUpUI").GetChild(i)).gameObject.SetActive(false);
		}
		transform.Find ("NextSeneLoading").gameObject.SetActive (false);
		transform.Find ("FireWork").gameObject.SetActive (false);
		transform.Find ("HUD/Canvas2/Resource_tap/Option/Button").GetComponent<Button> ().enabled = true;
		transform.Find ("HUD/Joystick/Canvas/Quest_Tap/Icon/Clear").gameObject.SetActive (false);
		transform.Find ("HUD/Joystick/Canvas/LapTime").gameObject.SetActive(false);
		transform.Find ("HUD/Joystick/Canvas/Quest_Tap").gameObject.SetActive (true);
		transform.Find ("HUD/Joystick/Canvas/Right").GetComponent<CButtonGetEvent> ().touched = false;
		transform.Find ("HUD/Joystick/Canvas/Left").GetComponent<CButtonGetEvent> ().touched = false;

		foreach (GameObject _btn in initbuttons) {
			_btn.SetActive(true);
		}
	}

	public void touchscreenkeyboardopen(){
		TouchScreenKeyboard.Open("");
	}

	public void openURL(string s){
		Application.OpenURL (s);
	}

	/// <summary>
	/// Adds i and clamps at max; for example, 450 + 100 with max 500 leaves 500. The bars are not
	/// redrawn here.
	/// </summary>
	public void restoreHealth(int i){
		CPlayerData.Instance.playerHitPoint += i;
		if (CPlayerData.Instance.playerHitPoint > CPlayerData.Instance.playerMaxHitPoint) {
			CPlayerData.Instance.playerHitPoint = CPlayerData.Instance.playerMaxHitPoint;
		}
	}

	public void showLeaderBoard(){
		CGooglePlayController.Instance.showLeaderBoard();
	}

	public void showAchievement(){
		CGooglePlayController.Instance.ShowAchievement();
	}

	/// <summary>
	/// Does nothing while a cloud save or load is already running. Otherwise it plays the save
	/// animation and then starts the save.
	/// </summary>
	public void saveCloud(){
		if (CGooglePlayController.Instance.mSaving) {
			return;
		}
		if(CGooglePlayController.Instance.isloading){
			return;
		}
		transform.FindChild ("HUD/Toggle/Toggle_Save").GetComponent<Animation> ().Play ();
		CGooglePlayController.Instance.SaveToCloud ();
	}

	public void LoadCloud(){
		CGooglePlayController.Instance.LoadFromCloud ();
	}

	public void deletesave(){
		CGooglePlayController.Instance.ShowSelectUI ();
	}

	public void viberationOn(){
		// Each option handler sets the runtime flag, mirrors it into vd, and calls write() to
		// persist it.
		CPlayerData.Instance.isVibe = true;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().vd.vibe = true;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().write();
	}

	public void viberationOff(){
		CPlayerData.Instance.isVibe = false;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().vd.vibe = false;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().write ();
	}

	public void soundOn(){
		CPlayerData.Instance.isSound = true;
		AudioListener.pause = false;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().vd.sound = true;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().write ();
	}


	public void soundOff(){
		CPlayerData.Instance.isSound = false;
		// Pausing AudioListener silences all audio, not just music.
		AudioListener.pause = true;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().vd.sound = false;
		CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().write ();
	}

	public void popupgacha(){
		string gachaquestion = CTransLateSystemManager.Instance.getTransLation ("ui_0006");
		// With 19 or more weapons, the inventory-full popup is shown and this object is
		// deactivated instead of a draw being offered.
		if (CPrefabManager.Instance.userweapons.Count >= 19) {
			CPublicPopup.Instance.transform.parent.gameObject.SetActive(true);
			CPublicPopup.Instance.gameObject.SetActive (true);
			CPublicPopup.Instance.setTextInvenFull();
			gameObject.SetActive(false);
			return;
		}
		int diasum = 12;
		CPublicPopup.Instance.transform.parent.gameObject.SetActive(true);
		// With at least 12 dia, a confirmation is shown that is given this controller and the
		// method name "gacha1". Otherwise the no-argument setTextDia is called.
		if (CPlayerData.Instance.dia >= diasum) {
			CPublicPopup.Instance.setTextDia (this, "gacha1", gachaquestion , diasum.ToString () , CTransLateSystemManager.Instance.getTransLation ("popup_0035"));
		} else {
			CPublicPopup.Instance.setTextDia ();
		}
	}

	public void gacha1(){
		transform.FindChild ("DepthGacha").gameObject.SetActive (false);
		transform.FindChild ("gacha").gameObject.SetActive (true);
	}
	public void popuppet(){
		string gachaquestion = CTransLateSystemManager.Instance.getTransLation ("ui_0038");
		// Pet draws cost 20 dia and pass "pet1", while popupgoldpet below passes "petgold1" with
		// the same cost and text.
		int diasum = 20;
		CPublicPopup.Instance.transform.parent.gameObject.SetActive(true);
		if (CPlayerData.Instance.dia >= diasum) {
			CPublicPopup.Instance.setTextDia (this, "pet1", gachaquestion, diasum.ToString (), CTransLateSystemManager.Instance.getTransLation ("popup_0035"));
		} else {
			CPublicPopup.Instance.setTextDia ();
		}
	}

	public void popupgoldpet(){
		string gachaquestion = CTransLateSystemManager.Instance.getTransLation ("ui_0038");
		int diasum = 20;
		CPublicPopup.Instance.transform.parent.gameObject.SetActive(true);
		if (CPlayerData.Instance.dia >= diasum) {
			CPublicPopup.Instance.setTextDia (this, "petgold1", gachaquestion, diasum.ToString (), CTransLateSystemManager.Instance.getTransLation ("popup_0035"));
		} else {
			CPublicPopup.Instance.setTextDia ();
		}
	}

	public void pet1(){
		transform.FindChild ("DepthGacha").gameObject.SetActive (false);
		transform.FindChild ("PetGacha").gameObject.SetActive (true);
		Select ("nomal");
	}

	public void petgold1(){
		transform.FindChild ("DepthGacha").gameObject.SetActive (false);
		transform.FindChild ("PetGacha").gameObject.SetActive (true);
		Select ("gold");
	}

	private void Select(string mode){
		// With int arguments, Random.Range returns 0 to 99, so the pet branch covers 5 of 100
		// values and any other value runs the weapon draw.
		float val = UnityEngine.Random.Range (0, 100);
		transform.FindChild ("PetGacha").GetComponent<CUIPetGacha> ().ChangeMatarialTextuer (mode);
		if (val < 5) {
			transform.FindChild ("PetGacha").GetComponent<CUIPetGacha> ().PetGachaStart (mode);
		} else {
			transform.FindChild ("PetGacha").GetComponent<CUIPetGacha> ().WeaponGachaStart (mode);
		}
	}

	/// <summary>
	/// In level 0, the player must be logged in; otherwise the login prompt plays and Init runs
	/// again. Entry is also refused with the popup_0074 animation when any listed limit on gold,
	/// dia, tickets, HP, pet max HP or pet strength is reached.
	/// </summary>
	public void enterArena(){
		if (Application.loadedLevel == 0) {
			if (CGooglePlayController.Instance.isLogin() == false) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0080").GetComponent<CTargetPlayAnimation>().playanimation();
				CGooglePlayController.Instance.Init();
				return;
			}
			if (CPlayerData.Instance.gold > 10000000) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.dia >= 700) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.ticektcount >= 1000) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.playerHitPoint >= 2500) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.petMaxHitPoint >= 1100) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			for (int i = 0; i < CPrefabManager.Instance.userpets.Count; i ++) {
				if (CPrefabManager.Instance.userpets [i].strength > 25) {
					transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
					return;
				}
			}
		}
		//gold setting
		int gold = 500;
		string stage = "Level1 Stage 1_0";
		// The part of body_idx before the first '_' is the level. For example, level 7 gives cost
		// 500 and "Level2 Stage 1_0", while level 8 or above gives cost 2000 and "Level3 Stage
		// 1_0".
		string[] separate_body_index = CPrefabManager.Instance.body_idx.Split (new char[]{'_'});
		int level = int.Parse (separate_body_index[0]);
		//lv up gold matching
		if (level < 8) {
			gold = 500;
			stage = "Level2 Stage 1_0";
		} else if (level >= 8) {
			gold = 2000;
			stage = "Level3 Stage 1_0";
		}
		// Gold must be strictly above the cost. With gold equal to the cost, the charge popup's
		// gold tab opens instead.
		if (CPlayerData.Instance.gold <= gold) {
			transform.FindChild("PopUpUI").gameObject.SetActive(true);
			transform.FindChild("PopUpUI/Charge").GetComponent<CUICharge>().onGoldTap();
			return;
		}
		if (Application.loadedLevel > 0) {
			// Inside a stage, the real-time session is disconnected before the new scene loads.
			CRealTimeManager.Instance.disconnected ();
		}
		CPrefabManager.Instance.isSetting = false;
		transform.root.FindChild("HUD").gameObject.SetActive (false);
		if (Application.loadedLevel == 0) {
			transform.root.FindChild("HUD/TreasureBox").gameObject.SetActive(false);
			transform.root.FindChild ("PopUpUI/Map").gameObject.SetActive(false);
			transform.root.FindChild("MissionPopup").gameObject.SetActive(false);
		}
		transform.root.FindChild("NextSeneLoading").gameObject.SetActive (true);
		if (CPlayerData.Instance.nextlevelprogress == null) {
			System.GC.Collect();
			CPlayerData.Instance.nextlevelprogress = Application.LoadLevelAsync (stage);
			CPlayerData.Instance.nextlevelprogress.allowSceneActivation = false;
			CPrefabManager.Instance.isSetting = false;
			transform.root.GetComponent<CUIController>().closeAllPopup();
			transform.root.FindChild("Sound/StartButtonSound").GetComponent<AudioSource>().Play();
		}

		if (CPrefabManager.Instance.default_pet != null) {
			UserPet _info = null;
			for(int i = 0 ; i < CPrefabManager.Instance.userpets.Count ; i ++){
				if(CPrefabManager.Instance.userpets[i].itemindex.Equals(CPrefabManager.Instance.default_pet.GetComponent<CPetPrebfSettingData>().index)){
					_info = CPrefabManager.Instance.userpets[i];
				}
			}
			CPlayerData.Instance.petHitPoint = CPlayerData.Instance.petMaxHitPoint = (CGameSystemManager.Instance.getPetHp (_info.itemindex) + _info.strength * CGameSystemManager.Instance.getPetUpHp (_info.itemindex));
		}
	}

	/// <summary>
	/// Needs at least one raid coin, or the charge popup's Ex tab opens. In level 0 it applies the
	/// same login and limit checks as enterArena, but with lower gold, dia and ticket limits. It
	/// then loads the fixed raid scene the same way.
	/// </summary>
	public void enterRaid(){
		if (CPlayerData.Instance.raidcoin <= 0) {
			transform.FindChild("PopUpUI").gameObject.SetActive(true);
			transform.FindChild("PopUpUI/Charge").GetComponent<CUICharge>().onExTap();
			return;
		}
		if (Application.loadedLevel == 0) {
			if (CGooglePlayController.Instance.isLogin() == false) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0080").GetComponent<CTargetPlayAnimation>().playanimation();
				CGooglePlayController.Instance.Init();
				return;
			}
			if (CPlayerData.Instance.gold > 5000000) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.dia >= 567) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.ticektcount >= 300) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.playerHitPoint >= 2500) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			if (CPlayerData.Instance.petMaxHitPoint >= 1100) {
				transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
				return;
			}
			for (int i = 0; i < CPrefabManager.Instance.userpets.Count; i ++) {
				if (CPrefabManager.Instance.userpets [i].strength > 25) {
					transform.FindChild ("HUD/Canvas/Arena/Toggle_popup_0074").GetComponent<CTargetPlayAnimation>().playanimation();
					return;
				}
			}
		}
		if (Application.loadedLevel > 0) {
			CRealTimeRaidManager.Instance.disconnected ();
		}
		CPrefabManager.Instance.isSetting = false;
		transform.root.FindChild("HUD").gameObject.SetActive (false);
		if (Application.loadedLevel == 0) {
			transform.root.FindChild("HUD/TreasureBox").gameObject.SetActive(false);
			transform.root.FindChild ("PopUpUI/Map").gameObject.SetActive(false);
			transform.root.FindChild("MissionPopup").gameObject.SetActive(false);
		}
		transform.root.FindChild("NextSeneLoading").gameObject.SetActive (true);
		if (CPlayerData.Instance.nextlevelprogress == null) {
			System.GC.Collect();
			CPlayerData.Instance.nextlevelprogress = Application.LoadLevelAsync ("Raid1 Stage 1_0");
			CPlayerData.Instance.nextlevelprogress.allowSceneActivation = false;
			CPrefabManager.Instance.isSetting = false;
			transform.root.GetComponent<CUIController>().closeAllPopup();
			transform.root.FindChild("Sound/StartButtonSound").GetComponent<AudioSource>().Play();
		}

		if (CPrefabManager.Instance.default_pet != null) {
			UserPet _info = null;
			for(int i = 0 ; i < CPrefabManager.Instance.userpets.Count ; i ++){
				if(CPrefabManager.Instance.userpets[i].itemindex.Equals(CPrefabManager.Instance.default_pet.GetComponent<CPetPrebfSettingData>().index)){
					_info = CPrefabManager.Instance.userpets[i];
				}
			}
			CPlayerData.Instance.petHitPoint = CPlayerData.Instance.petMaxHitPoint = (CGameSystemManager.Instance.getPetHp (_info.itemindex) + _info.strength * CGameSystemManager.Instance.getPetUpHp (_info.itemindex));
		}
	}

	/// <summary>
	/// Per-frame drain step for the back bar. setPlayerHitPoint recomputes it as max HP / 100 with
	/// a floor of 1; for example, max 50 gives 0, which is raised to 1.
	/// </summary>
	int hpoffset = 1;

	/// <summary>
	/// Recomputes the drain step and either runs the game-over sequence at zero HP or redraws the
	/// front bar. Call it after each HP change.
	/// </summary>
	public void setPlayerHitPoint(){
		hpoffset = CPlayerData.Instance.playerMaxHitPoint / 100;
		if (hpoffset <= 0) {
			hpoffset = 1;
		}
		if (CPlayerData.Instance.playerHitPoint <= 0) {
			// Counts a retry, clamps HP to 0 and pauses before the Gameover popup is shown.
			CGameSystemManager.Instance.retrycount ++;
			CPlayerData.Instance.playerHitPoint = 0;
			CPlayerData.Instance.ispause = true;
			transform.FindChild ("PopUpUI").gameObject.SetActive(true);
			if(CRealTimeManager.Instance!=null && transform.FindChild("PopUpUI/Gameover").GetComponent<CRealTimeSetResult>()!=null){
				// The real-time result total is the negated gold spent; for example, usegold 500
				// gives -500.
				transform.FindChild("PopUpUI/Gameover").GetComponent<CRealTimeSetResult>()._total = CRealTimeManager.Instance.usegold * -1;
			}
			transform.FindChild ("PopUpUI/Gameover").gameObject.SetActive (true);
			transform.FindChild ("AmbientSound/Forest").gameObject.SetActive (false);
			
			Scene scenename = SceneManager.GetActiveScene();
			// Outside "Chapter0 Stage 1_0", failures are counted and autosaved. The purchase popup
			// appears on the 1st, 5th and 10th failure.
			if(scenename.name != "Chapter0 Stage 1_0"){
				CPlayerData.Instance.failureNum++;
				Debug.Log("User failed "+CPlayerData.Instance.failureNum+" times");
				CGooglePlayController.Instance.AutoSaveToCloud();
				if(CPlayerData.Instance.failureNum == 1 || CPlayerData.Instance.failureNum == 5 || CPlayerData.Instance.failureNum == 10){
					transform.FindChild("PurchasePopup").gameObject.SetActive(true);
				}
			}
			
			if (!istestmode) {
			} else {
				CPlayerData.Instance.ispause = true;
				transform.FindChild ("HUD").gameObject.SetActive(false);
				transform.FindChild ("PlayerDeath").gameObject.SetActive(true);
			}
			GetComponent<AudioSource>().Stop ();
			hpbar.fillAmount = 0;
			System.GC.Collect();
		} else {
			// While alive, the front bar shows the current ratio, and background audio restarts if
			// it was stopped.
			float value = (float)CPlayerData.Instance.playerHitPoint / (float)CPlayerData.Instance.playerMaxHitPoint;
			hpbar.fillAmount = value;
			if(GetComponent<AudioSource>().isPlaying == false)
				GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// The pet bar's parent is hidden at zero or lower pet HP, but the fill is still updated from
	/// the pet's current and max HP.
	/// </summary>
	public void setPetHitPoint(){
		pethpbar.transform.parent.gameObject.SetActive (true);
		if (CPlayerData.Instance.petHitPoint <= 0) {
			pethpbar.transform.parent.gameObject.SetActive (false);
		}

		float value = (float)CPlayerData.Instance.petHitPoint / (float)CPlayerData.Instance.petMaxHitPoint;
		pethpbar.fillAmount = value;
		if(GetComponent<AudioSource>().isPlaying == false)
			GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Plays the default clip and marks state 1, which Update clears once the clip ends.
	/// </summary>
	public void setAniPlay(){
		GetComponent<Animation>().Play ();
		state = 1;
	}

	public void setAniPlay2(){
		GetComponent<Animation>().Play ("strength_pet");
		state = 1;
	}

	public void setSuccess(){
		// When addatk equals addmin, a success effect is spawned; otherwise a great effect is.
		// Both are placed at the success template's position, and the three add values are then
		// reset to 0.
		if (CPlayerData.Instance.addatk == CPlayerData.Instance.addmin) {
			GameObject s = UnityEngine.Object.Instantiate (success);
			s.transform.position = success.transform.position;
			s.SetActive (true);
		} else {
			GameObject gr = UnityEngine.Object.Instantiate (great);
			gr.transform.position = success.transform.position;
			gr.SetActive (true);
		}
		CPlayerData.Instance.addatk = 0;
		CPlayerData.Instance.addmin = 0;
		CPlayerData.Instance.addmax = 0;
	}
}
