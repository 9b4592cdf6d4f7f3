/*
 * Covers player state held in Player statics and driven by the UI singleton: options saved across
 * Restart, pause guards, popup closing, hit point clamping and death handling, upgrade effects,
 * per-frame HUD updates, and saving. Tests set Player fields directly, call UI methods, and step
 * Frames where the behavior runs once a frame; Restart reloads to show what was saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionTests : SceneTest
{
	[Fact]
	public void SoundAndVibrationChoicesSurviveARestart()
	{
		// Sound off also pauses the AudioListener, and after a restart the option toggles show the
		// saved choices.
		UI.soundOff();
		UI.viberationOff();
		Restart();
		Assert.False(Player.isSound);
		Assert.False(Player.isVibe);
		Assert.True(AudioListener.pause);
		Assert.True(Obj("UI/PopUpUI/OptionPopup/Option/Sound/Off").activeSelf);
		Assert.False(Obj("UI/PopUpUI/OptionPopup/Option/Vibe/On").activeSelf);

		UI.soundOn();
		UI.viberationOn();
		Restart();
		Assert.True(Player.isSound);
		Assert.True(Player.isVibe);
		Assert.False(AudioListener.pause);
	}
}

public class PauseTests : SceneTest
{
	[Fact]
	public void UnpauseStaysPausedWhileChargeShopOrInfoIsOpen()
	{
		UI.setpause();
		Frames(1);
		Assert.True(Obj("UI/Block").activeSelf);
		UI.setunPause();
		Frames(1);
		Assert.False(Player.ispause);
		Assert.False(Obj("UI/Block").activeSelf);

		Obj("UI/PopUpUI").SetActive(true);
		// With Shop or Info open, unpausing is refused; the same holds after onGoldTap opens the
		// charge view.
		foreach (string popup in new[] { "Shop", "Info" })
		{
			Obj("UI/PopUpUI/" + popup).SetActive(true);
			UI.setunPause();
			Assert.True(Player.ispause);
			Obj("UI/PopUpUI/" + popup).SetActive(false);
		}
		Get<CUICharge>("UI/PopUpUI/Charge").onGoldTap();
		UI.setunPause();
		Assert.True(Player.ispause);
	}

	[Fact]
	public void NoUnpauseAtZeroHitPoints()
	{
		Player.ispause = true;
		// At zero hit points the game stays paused.
		Player.playerHitPoint = 0;
		UI.setunPause();
		Assert.True(Player.ispause);
	}

	[Fact]
	public void CloseAllPopupKeepsTheItemPopups()
	{
		Obj("UI/PopUpUI").SetActive(true);
		Obj("UI/PopUpUI/Map").SetActive(true);
		Obj("UI/PopUpUI/Popup_Item_L").SetActive(true);
		Obj("UI/PopUpUI/Popup_Item_P").SetActive(true);
		Player.ispause = true;
		// Closing all popups leaves the two item popups open, but still hides PopUpUI, unpauses
		// and plays the close sound.
		UI.closeAllPopup();
		Assert.False(Obj("UI/PopUpUI/Map").activeSelf);
		Assert.True(Obj("UI/PopUpUI/Popup_Item_L").activeSelf);
		Assert.True(Obj("UI/PopUpUI/Popup_Item_P").activeSelf);
		Assert.False(Obj("UI/PopUpUI").activeSelf);
		Assert.False(Player.ispause);
		Assert.True(Get<AudioSource>("UI/Sound/CloseSound").isPlaying);
	}

	[Fact]
	public void CloseGamePopupResetsTheGameHud()
	{
		Obj("UI/PopUpUI/Result").SetActive(true);
		Obj("UI/NextSeneLoading").SetActive(true);
		Get<CButtonGetEvent>("UI/HUD/Joystick/Canvas/Right").touched = true;
		Obj("UI/HUD/Joystick/Canvas/Left").SetActive(false);
		Get<Button>("UI/HUD/Canvas2/Resource_tap/Option/Button").enabled = false;
		// Besides closing the popups, closeGamePopup clears the right stick's touched flag and
		// turns the left stick and option button back on.
		UI.closeGamePopup();
		Assert.False(Obj("UI/PopUpUI/Result").activeSelf);
		Assert.False(Obj("UI/PopUpUI/Charge/Back").activeSelf);
		Assert.False(Obj("UI/NextSeneLoading").activeSelf);
		Assert.False(Get<CButtonGetEvent>("UI/HUD/Joystick/Canvas/Right").touched);
		Assert.True(Obj("UI/HUD/Joystick/Canvas/Left").activeSelf);
		Assert.True(Get<Button>("UI/HUD/Canvas2/Resource_tap/Option/Button").enabled);
	}
}

public class HitPointTests : SceneTest
{
	[Fact]
	public void RestoreHealthStopsAtMax()
	{
		Player.playerHitPoint = 400;
		// 400 + 50 gives 450, and 450 + 200 is clamped to the 500 maximum.
		UI.restoreHealth(50);
		Assert.Equal(450, Player.playerHitPoint);
		UI.restoreHealth(200);
		Assert.Equal(500, Player.playerHitPoint);
	}

	[Fact]
	public void DeathCountsFailuresAndOffersThePurchaseOnTheFirstFifthAndTenth()
	{
		// The arena's usegold of 300 appears on the game-over result as a total of -300.
		Scenes.Node(null, "Arena").AddComponent<CRealTimeManager>().usegold = 300;
		// A negative value is clamped to zero and counted as a death: pause, one retry, one
		// failure, game over.
		Player.playerHitPoint = -20;
		UI.setPlayerHitPoint();
		Assert.Equal(0, Player.playerHitPoint);
		Assert.True(Player.ispause);
		Assert.Equal(1, CGameSystemManager.Instance.retrycount);
		Assert.Equal(1, Player.failureNum);
		Assert.True(Obj("UI/PopUpUI/Gameover").activeSelf);
		Assert.Equal(-300, Get<CRealTimeSetResult>("UI/PopUpUI/Gameover")._total);
		Assert.False(Obj("UI/AmbientSound/Forest").activeSelf);
		Assert.Equal(0f, UI.hpbar.fillAmount);
		Assert.False(UI.GetComponent<AudioSource>().isPlaying);
		// The popup is reset before each death, so the loop shows it opens again only on failures
		// 5 and 10.
		for (int n = 2; n <= 10; n++)
		{
			Obj("UI/PurchasePopup").SetActive(false);
			UI.setPlayerHitPoint();
			Assert.Equal(n == 5 || n == 10, Obj("UI/PurchasePopup").activeSelf);
		}
		Assert.Equal(10, Player.failureNum);
		Assert.Equal(10, CGameSystemManager.Instance.retrycount);
	}

	[Fact]
	public void DeathInTheTutorialStageIsNoFailure()
	{
		// In the tutorial stage a death still shows game over but counts no failure and offers no
		// purchase.
		Player.nextlevelprogress = Application.LoadLevelAsync("Chapter0 Stage 1_0");
		Frames(3);
		Player.playerHitPoint = 0;
		UI.setPlayerHitPoint();
		Assert.Equal(0, Player.failureNum);
		Assert.False(Obj("UI/PurchasePopup").activeSelf);
		Assert.True(Obj("UI/PopUpUI/Gameover").activeSelf);
	}

	[Fact]
	public void PetBarShowsHitPointsAndHidesAtZero()
	{
		Player.petHitPoint = 150;
		UI.setPetHitPoint();
		// 150 hit points fill half the pet bar, so the bar's maximum is 300.
		Assert.Equal(0.5f, UI.pethpbar.fillAmount);
		Assert.True(Obj("UI/HUD/Canvas2/PetHP").activeSelf);
		Player.petHitPoint = 0;
		UI.setPetHitPoint();
		Assert.False(Obj("UI/HUD/Canvas2/PetHP").activeSelf);
	}
}

public class EffectTests : SceneTest
{
	[Fact]
	public void UpgradeAnimationsAndSuccessOrGreat()
	{
		UI.setAniPlay();
		Assert.True(UI.GetComponent<Animation>()["strength"].enabled);
		UI.setAniPlay2();
		Assert.True(UI.GetComponent<Animation>()["strength_pet"].enabled);

		// A gain equal to addmin gives Success; 9 against an addmin of 3 gives Great, and the call
		// resets all three values to zero.
		Player.addatk = Player.addmin = 3;
		UI.setSuccess();
		Assert.True(Obj("Success(Clone)").activeSelf);
		Player.addatk = 9;
		UI.setSuccess();
		Assert.True(Obj("Great(Clone)").activeSelf);
		Assert.Equal(0, Player.addatk + Player.addmin + Player.addmax);
	}
}

public class HudTests : SceneTest
{
	[Fact]
	public void MapRequestTrainingLockAndHiddenTown()
	{
		// The isMap request opens the map once and clears itself; clearing stage 1 unlocks
		// training, and the town objects hide while Map or Dragon is open.
		Player.isMap = true;
		Player.clearstage = 1;
		Frames(1);
		Assert.True(Obj("UI/PopUpUI/Map").activeInHierarchy);
		Assert.False(Player.isMap);
		Assert.False(Obj("UI/HUD/Canvas/Traing/lock").activeSelf);
		Assert.False(UI.objects.activeSelf);
		Obj("UI/PopUpUI/Map").SetActive(false);
		Frames(1);
		Assert.True(UI.objects.activeSelf);
		Obj("UI/PopUpUI/Dragon").SetActive(true);
		Frames(1);
		Assert.False(UI.objects.activeSelf);
	}

	[Fact]
	public void BackBarDrainsOnePercentAFrame()
	{
		// The back value falls 5 a frame, one percent of the 500 maximum, so it reaches 400 after
		// 20 frames and stops there.
		Player.playerHitPoint = 400;
		Frames(1);
		Assert.Equal(495, Player.playerPrevHitPoint);
		Assert.Equal(0.99f, UI.hpbar_back.fillAmount, 3);
		Frames(19);
		Assert.Equal(400, Player.playerPrevHitPoint);
		Frames(1);
		Assert.Equal(400, Player.playerPrevHitPoint);
	}

	[Fact]
	public void PendingSceneWaitsForTheLoadingClip()
	{
		// The scene is released between frames 45 and 49 of the loading clip, with the joystick
		// hidden, and becomes the loaded level one frame after release.
		AsyncOperation load = Player.nextlevelprogress = Application.LoadLevelAsync("Level1 Stage 1_0");
		load.allowSceneActivation = false;
		UI.NextSeneLoading.SetActive(true);
		Frames(45);
		Assert.False(load.allowSceneActivation);
		Assert.False(Obj("UI/HUD/Joystick").activeSelf);
		Frames(4);
		Assert.True(load.allowSceneActivation);
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Frames(1);
		Assert.Equal("Level1 Stage 1_0", Application.loadedLevelName);
	}

	[Fact]
	public void SecondLoadingClipReleasesAtHalf()
	{
		Player.nextlevelprogress = Application.LoadLevelAsync("Level1 Stage 1_0");
		Player.nextlevelprogress.allowSceneActivation = false;
		UI.NextSeneLoading.SetActive(true);
		// LoadingAnimation2 releases the scene between frames 23 and 26.
		Get<Animation>("UI/NextSeneLoading/PlayerForLoading").Play("LoadingAnimation2");
		Frames(23);
		Assert.False(Player.nextlevelprogress.allowSceneActivation);
		Frames(3);
		Assert.True(Player.nextlevelprogress.allowSceneActivation);
	}
}

public class SaveTests : SceneTest
{
	[Fact]
	public void ANewStartReadsTheSavedProgressBack()
	{
		Player.gold = 1234;
		Player.dia = 56;
		Player.clearchapter = 2;
		CPrefabManager.Instance.userpets.Add(new UserPet("Cat", "pet_cat", 3, 2));
		CPrefabManager.Instance.userweapons.Add(new UserWeapon("Fire Sword", "sw_fire", 300, 2, 1, 22, 1));
		CPrefabManager.Instance.default_w_idx = 1;
		// writePlayerData saves before gold is zeroed, so the restart reads back 1234 and the
		// owned items.
		CGameSystemManager.Instance.writePlayerData();
		Player.gold = 0;
		Restart();
		Assert.Equal(1234, Player.gold);
		Assert.Equal(56, Player.dia);
		Assert.Equal(2, Player.clearchapter);
		Assert.Equal("pet_cat", Assert.Single(CPrefabManager.Instance.userpets).itemindex);
		Assert.Equal(2, CPrefabManager.Instance.userpets[0].strength);
		Assert.Equal(22, Assert.Single(CPrefabManager.Instance.userweapons).atk);
		Assert.Equal("sw_fire", CPrefabManager.Instance.default_weapone.name);
	}
}
