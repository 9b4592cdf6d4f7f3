/*
 * Drives the offers panel built from a sheet of ad rows and app-install rows: parsing and lookups,
 * row labels and icons, ad rewards with cooldowns, and install rewards checked against
 * AndroidDevice.installed. Rows 0 and 1 are the Unity Ads and AdMob rows, rows 2 and 3 the two app
 * installs, and no row 4 exists. AdRewardKindTests writes its own sheet from its static
 * constructor, which runs before the base constructor loads the scene, so that scene reads three
 * Unity Ads rows instead.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfferTests : SceneTest
{
	/// <summary>
	/// Two frames let the panel build its rows before any test reads them.
	/// </summary>
	public OfferTests() { Frames(2); }

	static AD_CPI_CDN Offers { get { return AD_CPI_CDN.Instance; } }

	static void Tap(int row) { Get<Button>("Offers/Content/Row" + row + "/Button").onClick.Invoke(); }

	/// <summary>Closes and reopens the offers panel, which enables each row again.</summary>
	static void Reopen() { Obj("Offers").SetActive(false); Obj("Offers").SetActive(true); }

	static string Label(int row, string part) { return Get<Text>("Offers/Content/Row" + row + "/Label/" + part).text; }

	[Fact]
	public void SheetRowsSplitIntoAdsAndAppsWithoutThisGame()
	{
		Assert.Equal(new[] { "unityad", "admob" }, Array.ConvertAll(Offers.ADTableFile.Table.Rows, r => r.ads));
		Assert.Equal(new[] { "com.example.puzzle", "com.example.runner" }, Array.ConvertAll(Offers.CPITableFile.Table.Rows, r => r.package));
		Assert.Equal(30f, Offers.getAdvertiserLoopTime(0));
		Assert.Equal("ca-app-pub-0000000000000000/0000000000", Offers.getAdvertiserID(1));
		// Language codes without their own column, ja and vi here, return the English text.
		Assert.Equal("영상 보고 골드 받기", Offers.getAdvertiserDscription("KO", 0));
		Assert.Equal("Watch a video, get gold", Offers.getAdvertiserDscription("ja", 0));
		Assert.Equal("Install Runner", Offers.getCPIDscription("vi", 1));
		// Reward type 3 is tickets, the kind row 3 shows with its Ticket icon.
		Assert.Equal(3, Offers.getCPIRewardType("com.example.runner"));
		Assert.True(Offers.isUnityAdsReady());
		Assert.Null(Obj("Offers/Content/Row4"));
	}

	[Fact]
	public void RowsShowTextIconAndRewardKind()
	{
		Assert.Equal("Watch a video, get gold", Label(0, "DesText"));
		Assert.Equal("100", Label(0, "ButtonText"));
		Assert.Equal("icon_video", Get<Image>("Offers/Content/Row0/Icon").sprite.name);
		// The reward type picks which one of the Coin, Dia and Ticket icons a row shows.
		Assert.True(Obj("Offers/Content/Row0/Label/ButtonText/Coin").activeSelf);
		Assert.True(Obj("Offers/Content/Row1/Label/ButtonText/Dia").activeSelf);
		Assert.False(Obj("Offers/Content/Row1/Label/ButtonText/Coin").activeSelf);
		Assert.Equal("Install Puzzle", Label(2, "DesText"));
		Assert.True(Obj("Offers/Content/Row3/Label/ButtonText/Ticket").activeSelf);
		Assert.Equal("icon_runner", Get<Image>("Offers/Content/Row3/Icon").sprite.name);
	}

	[Fact]
	public void UnityAdsRowPaysThenCoolsDown()
	{
		Reopen();
		Tap(0);
		Assert.Equal(100, Player.gold);
		Frames(1);
		Assert.False(Get<Button>("Offers/Content/Row0/Button").interactable);
		// One frame after the tap the timer reads 29 of the 30-second loop time; the button and
		// reward text stay off until the 1500 frames have passed.
		Assert.Equal("29", Label(0, "TimeText"));
		Assert.False(Obj("Offers/Content/Row0/Label/ButtonText").activeSelf);
		Assert.True(Get<Button>("Offers/Content/Row1/Button").interactable);
		Frames(1500);
		Assert.True(Get<Button>("Offers/Content/Row0/Button").interactable);
		Assert.True(Obj("Offers/Content/Row0/Label/ButtonText").activeSelf);
		Restart();
		// The gold reward is saved, so it survives a restart.
		Assert.Equal(100, Player.gold);
	}

	[Fact]
	public void AdMobRowPaysThenCoolsDown()
	{
		Tap(1);
		Assert.Equal(5, Player.dia);
		Frames(1);
		Assert.False(Get<Button>("Offers/Content/Row1/Button").interactable);
		// The AdMob row counts down its own 60 seconds and leaves the Unity Ads row usable.
		Assert.Equal("59", Label(1, "TimeText"));
		Assert.True(Get<Button>("Offers/Content/Row0/Button").interactable);
		Frames(3000);
		Assert.True(Get<Button>("Offers/Content/Row1/Button").interactable);
	}

	[Fact]
	public void AppInstallPaysOnceAndTheRowGoes()
	{
		Reopen();
		Printed();
		Tap(2);
		Frames(1);
		// Tapping an install row opens the store page for its package but pays nothing yet.
		Assert.Contains("[open url] market://details?id=com.example.puzzle", Printed());
		Assert.True(Obj("Offers/Content/Row2") != null);
		Frames(100);
		Assert.Equal(0, Player.dia);
		// The reward comes only once the package shows up as installed, at most 52 frames later:
		// 10 dia, and the row is destroyed.
		AndroidDevice.installed.Add("com.example.puzzle");
		Frames(52);
		Assert.Equal(10, Player.dia);
		Gone(Obj("Offers/Content/Row2"));
		Assert.True(Offers.checkRewardPackageInstalled("com.example.puzzle"));
		// Another 100 frames pay nothing more, so each install pays once.
		Frames(100);
		Assert.Equal(10, Player.dia);
	}

	[Fact]
	public void AppAlreadyInstalledGivesNoReward()
	{
		// A package already installed before the tap gives a toast, no tickets, and removes its
		// row.
		AndroidDevice.installed.Add("com.example.runner");
		Printed();
		Tap(3);
		Frames(2);
		Assert.Contains("[toast] 이미 설치된 앱입니다.", Printed());
		Assert.Equal(0, Player.ticektcount);
		Gone(Obj("Offers/Content/Row3"));
	}

	[Fact]
	public void AppInstalledAtLoadGivesNoReward()
	{
		// A package installed before the scene loads has its row removed at load, without any
		// reward.
		AndroidDevice.installed.Add("com.example.puzzle");
		Restart();
		Frames(3);
		Assert.True(Offers.checkPackageInstalled("com.example.puzzle"));
		Gone(Obj("Offers/Content/Row2"));
		Assert.NotNull(Obj("Offers/Content/Row3"));
		Assert.Equal(0, Player.dia);
	}
}

public class AdRewardKindTests : SceneTest
{
	// A sheet of three Unity Ads rows, one per reward type, read by this class's scene.
	static AdRewardKindTests()
	{
		string sheets = Path.Combine(Path.GetTempPath(), "game-test-sheets");
		Directory.CreateDirectory(Path.Combine(sheets, "myspreadsheet"));
		// Reward types 1, 2 and 3 fill gold, dia and tickets, and each row has its own reward and
		// Idx so the test can tell which row paid.
		File.WriteAllText(Path.Combine(sheets, "myspreadsheet", "adcpi.csv"),
			"Ads,Idx,Reward,Rewardtype,Time,En\nunityad,111,7,1,10,Gold\nunityad,222,8,2,10,Dia\nunityad,333,9,3,10,Tickets\n");
		Environment.SetEnvironmentVariable("GAME_SHEETS_DIR", sheets);
	}

	public AdRewardKindTests() { Frames(2); }

	[Fact]
	public void EachRewardTypeFillsItsCurrency()
	{
		// Clearing the variable after the scene has loaded keeps this sheet out of later test
		// classes.
		Environment.SetEnvironmentVariable("GAME_SHEETS_DIR", null);
		AD_CPI_CDN.Instance.showUnityAds(2);
		Assert.Equal(9, Player.ticektcount);
		AD_CPI_CDN.Instance.showUnityAds(1);
		Assert.Equal(8, Player.dia);
		AD_CPI_CDN.Instance.showUnityAds(0);
		Assert.Equal(7, Player.gold);
		// gameId ends as the Idx of the row shown first, 333, not the row shown last.
		Assert.Equal("333", UnityEngine.Advertisements.Advertisement.gameId);
	}
}
