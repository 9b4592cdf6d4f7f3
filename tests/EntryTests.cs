/*
 * Xunit tests that drive the game's scripts through the stub engine and check the results in
 * static player state, scene objects, the loaded level name and the lines printed to the console.
 * Each class derives from SceneTest, and xUnit builds a new instance for every test, so a
 * constructor such as the one in GooglePlayTests runs before each test. Level switches go through
 * Application.LoadLevelAsync, which the engine applies only across frames, so tests advance frames
 * before they check the loaded level. Values such as gold, the join flag and cloud data are
 * checked again after Restart to show that they are kept.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void MainScreenStartResetsTheRunAndSignsIn()
	{
		Scenes.Start(dir);
		CGameSystemManager.Instance.retrycount = 3;
		Player.prevscene = "Level1 Stage 1_0";
		Player.isonplay = true;
		Player.petHitPoint = 10;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The first frame runs Start on the main screen's scripts; sign-in is expected to finish
		// only one frame later, so isLogin is false here and true after the next frame.
		Frames(1);
		Assert.Equal(0, CGameSystemManager.Instance.retrycount);
		Assert.Equal("", Player.prevscene);
		Assert.False(Player.isonplay);
		Assert.Equal(300, Player.petHitPoint);
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		Assert.False(Obj("UI/HUD/Canvas2/StageName").activeSelf);
		Assert.False(CGooglePlayController.Instance.isLogin());
		Frames(1);
		Assert.True(CGooglePlayController.Instance.isLogin());
	}

	[Fact]
	public void StageStartShowsTheStageAndLogsItsEntry()
	{
		// The result is discarded, so the log checked below holds only what this stage prints.
		Printed();
		Player.nextlevelprogress = Application.LoadLevelAsync("Level1 Stage 1_0");
		// LoadLevelAsync only records a pending load: the first Engine.Frame marks it ready at its
		// end, and the second switches the scene and builds it.
		Frames(2);
		Assert.True(Obj("UI/HUD/Canvas2/StageName").activeSelf);
		string log = Printed();
		Assert.Contains("[analytics] event Stage Enter / Level1 Stage 1 / dummy / 1", log);
		Assert.Contains("[analytics] dispatch", log);
	}

	[Fact]
	public void UICameraInitShowsTheKeptCameraWithItsStageSetup()
	{
		Player.nextlevelprogress = Application.LoadLevelAsync("Level2 Stage 1_0");
		Frames(2);
		Printed();
		UIManager.UICamerainit();
		Frames(2);
		Assert.True(UIManager.UICameraGame.activeSelf);
		Assert.True(UIManager.UICameraGame.transform.Find("HUD/Canvas2/StageName").gameObject.activeSelf);
		string log = Printed();
		Assert.Contains("Stage Enter / Level2 Stage 1", log);
		// The kept camera shows the stage without a second analytics dispatch, although the stage
		// test above does log one.
		Assert.DoesNotContain("dispatch", log);
	}
}

public class GooglePlayTests : SceneTest
{
	public GooglePlayTests() { Frames(1); }

	[Fact]
	public void LeaderboardAndAchievementsOpen()
	{
		UI.showLeaderBoard();
		UI.showAchievement();
		string log = Printed();
		Assert.Contains("[play games] leaderboard UI", log);
		Assert.Contains("[play games] achievements UI", log);
	}

	[Fact]
	public void CloudSaveLoadAndDelete()
	{
		Player.gold = 77;
		CPrefabManager.Instance.userpets.Add(new UserPet("Dog", "pet_dog", 3, 1));
		UI.saveCloud();
		Assert.True(Get<Animation>("UI/HUD/Toggle/Toggle_Save").isPlaying);
		Player.gold = 0;
		CPrefabManager.Instance.userpets.Clear();
		UI.LoadCloud();
		Assert.Equal(77, Player.gold);
		Assert.Equal("pet_dog", Assert.Single(CPrefabManager.Instance.userpets).itemindex);
		Restart();
		Assert.Equal(77, Player.gold);

		// Once the save is deleted, loading must leave the newly set 5 gold in place.
		UI.deletesave();
		Player.gold = 5;
		UI.LoadCloud();
		Assert.Equal(5, Player.gold);
	}

	[Fact]
	public void SaveIsSkippedWhileASaveOrLoadRuns()
	{
		Player.gold = 10;
		UI.saveCloud();
		// 60 frames of 0.02 s make 1.2 s, longer than the stub's default clip length of 1 s, so
		// the first save's animation has ended before the refused saves are checked.
		Frames(60);
		Player.gold = 99;
		CGooglePlayController.Instance.isloading = true;
		UI.saveCloud();
		Assert.False(Get<Animation>("UI/HUD/Toggle/Toggle_Save").isPlaying);
		CGooglePlayController.Instance.isloading = false;
		CGooglePlayController.Instance.mSaving = true;
		UI.saveCloud();
		CGooglePlayController.Instance.mSaving = false;
		UI.LoadCloud();
		// Neither refused save of 99 reached the cloud, so loading gives back the 10 saved first.
		Assert.Equal(10, Player.gold);
	}
}

public class MissionTests : SceneTest
{
	[Fact]
	public void JoiningIsKept()
	{
		UI.joinCompetive();
		Restart();
		Assert.True(CGameSystemManager.Instance.GetComponent<CUILoadingFromCDN>().vd.isjoin);
	}

	[Fact]
	public void MissionBeforeItsDeadlineLoadsAfterTheLoadingClip()
	{
		GameObject cat = Obj("UI/PetGacha/petbody/pet_cat");
		CPrefabManager.Instance.default_pet = cat;
		CPrefabManager.Instance.userpets.Add(new UserPet("Cat", "pet_cat", 3, 5));
		Player.gold = 42;
		UI.missionStart("Mission1 Stage 1_0");
		Assert.False(Obj("UI/HUD").activeSelf);
		Assert.True(Obj("UI/NextSeneLoading").activeSelf);
		Assert.True(Get<AudioSource>("UI/Sound/StartButtonSound").isPlaying);
		Assert.Equal(400, Player.petMaxHitPoint);
		Assert.Equal(400, Player.petHitPoint);
		// After 40 frames the main scene is still loaded; the mission stage follows only within
		// the next ten frames.
		Frames(40);
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Frames(10);
		Assert.Equal("Mission1 Stage 1_0", Application.loadedLevelName);
		Restart();
		Assert.Equal(42, Player.gold);
	}

	[Fact]
	public void MissionAfterItsDeadlineHasEnded()
	{
		CompetiveContent[] rows = CGameSystemManager.Instance.CompetiveTableFile.Table.Rows;
		// A deadline in the past must end the mission before any level load is requested.
		rows[0].time = "2020/1/1/0";
		UI.missionStart("Mission1 Stage 1_0");
		Assert.Equal("The mission has ended.", CPublicPopup.Instance.text.text);
		Assert.True(CPublicPopup.Instance.gameObject.activeInHierarchy);
		Assert.Null(Player.nextlevelprogress);
		Assert.True(Obj("UI/HUD").activeSelf);
	}

	[Fact]
	public void MissionWithoutNetworkTimeTellsOfTheDisconnect()
	{
		// A name that no lookup finds, then a time server that never answers.
		UI.ntpServer = new string('x', 300);
		UI.missionStart("Mission1 Stage 1_0");
		Assert.Equal("No network.", CPublicPopup.Instance.text.text);
		Assert.Null(Player.nextlevelprogress);
		// Cleared so that the second check cannot pass on the first popup's text.
		CPublicPopup.Instance.text.text = "";
		UI.ntpServer = "127.0.0.1";
		// While down, NtpResponder reads each request and sends nothing back, so the client on
		// loopback gets no reply.
		NtpResponder.down = true;
		UI.missionStart("Mission1 Stage 1_0");
		Assert.Equal("No network.", CPublicPopup.Instance.text.text);
		Assert.Null(Player.nextlevelprogress);
	}
}

public class ArenaTests : SceneTest
{
	bool Refused()
	{
		Animation popup = Get<Animation>("UI/HUD/Canvas/Arena/Toggle_popup_0074/Popup");
		bool played = popup.isPlaying;
		// Stopped so that the next pass starts with the popup still, and it must play again to
		// count as a refusal.
		popup.Stop();
		return played && Player.nextlevelprogress == null;
	}

	[Fact]
	public void ArenaNeedsSignInFirst()
	{
		Player.gold = 1000;
		UI.enterArena();
		Assert.True(Get<Animation>("UI/HUD/Canvas/Arena/Toggle_popup_0080/Popup").isPlaying);
		Assert.Null(Player.nextlevelprogress);
		Frames(1);
		Assert.True(CGooglePlayController.Instance.isLogin());
	}

	[Fact]
	public void ArenaRefusesPlayersOverEachLimit()
	{
		System.Action[] overLimits = {
			() => Player.gold = 10000001, () => Player.dia = 700, () => Player.ticektcount = 1000,
			() => Player.playerHitPoint = 2500, () => Player.petMaxHitPoint = 1100,
			() => CPrefabManager.Instance.userpets.Add(new UserPet("Cat", "pet_cat", 30, 26)) };
		foreach (System.Action over in overLimits)
		{
			Restart();
			Frames(1);
			// Each pass starts from 1000 gold before its single over-limit change is applied.
			Player.gold = 1000;
			over();
			UI.enterArena();
			Assert.True(Refused());
		}
	}

	[Fact]
	public void ArenaStageAndFeeFollowTheBodyLevel()
	{
		Frames(1);
		Player.gold = 500;
		UI.enterArena();
		Assert.True(Obj("UI/PopUpUI/Charge/Back/Gold").activeInHierarchy);
		Assert.False(Obj("UI/PopUpUI/Charge/Back/Ex").activeSelf);
		Assert.Null(Player.nextlevelprogress);
		// 500 gold is refused with the gold charge popup and 501 is admitted, which fixes the fee
		// boundary for the default body; after 50 frames the Level2 stage is loaded.
		Player.gold = 501;
		UI.enterArena();
		Assert.False(Obj("UI/HUD").activeSelf);
		Frames(50);
		Assert.Equal("Level2 Stage 1_0", Application.loadedLevelName);
	}

	[Fact]
	public void HighLevelBodiesPayMoreForTheThirdArena()
	{
		Frames(1);
		CPrefabManager.Instance.body_idx = "8_1";
		Player.gold = 2000;
		UI.enterArena();
		Assert.Null(Player.nextlevelprogress);
		// With body 8_1 the boundary moves to 2000 refused and 2001 admitted, and the stage
		// becomes Level3.
		Player.gold = 2001;
		UI.enterArena();
		Frames(50);
		Assert.Equal("Level3 Stage 1_0", Application.loadedLevelName);
	}

	[Fact]
	public void RaidNeedsARaidCoin()
	{
		UI.enterRaid();
		// Without a raid coin, the Ex charge popup opens instead of the gold one.
		Assert.True(Obj("UI/PopUpUI/Charge/Back/Ex").activeInHierarchy);
		Assert.False(Obj("UI/PopUpUI/Charge/Back/Gold").activeSelf);
		Frames(1);
		Player.raidcoin = 1;
		UI.enterRaid();
		Frames(50);
		Assert.Equal("Raid1 Stage 1_0", Application.loadedLevelName);
	}
}

public class ShareTests : SceneTest
{
	[Fact]
	public void ShareAsksThenSharesTheStorePage()
	{
		UI.share();
		Assert.Equal("Share the game?", CPublicPopup.Instance.text.text);
		Printed();
		CPublicPopup.Instance.ok();
		Assert.Contains("[share] android.intent.action.SEND text/plain Play with me! https://play.google.com/store/apps/details?id=com.example.game", Printed());
	}

	[Fact]
	public void UrlAndKeyboard()
	{
		UI.openURL("https://example.com/help");
		Assert.Contains("[open url] https://example.com/help", Printed());
		UI.touchscreenkeyboardopen();
		Assert.True(TouchScreenKeyboard.visible);
	}
}
