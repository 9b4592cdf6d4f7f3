/*
 * Checks scene-lifetime components: singletons that survive a level load and remove duplicates,
 * the scroll list's lock to the top, and objects that expire or persist.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

public class GeneralCanvasTests : SceneTest
{
	[Fact]
	public void SecondCanvasHandsItsCameraToTheFirstAndGoes()
	{
		GeneralCanvas first = GeneralCanvas.instance;
		Assert.Null(first.GetComponent<Canvas>().worldCamera);
		// After a load, the second canvas gives its camera to the first and removes itself,
		// leaving one.
		Player.nextlevelprogress = Application.LoadLevelAsync("Level1 Stage 1_0");
		Frames(2);
		Assert.Equal("Level1 Stage 1_0", Application.loadedLevelName);
		Assert.Same(first, GeneralCanvas.instance);
		Assert.Single(Object.FindObjectsOfType<GeneralCanvas>());
		Assert.Same(Camera.main, first.GetComponent<Canvas>().worldCamera);

		// The laser clip plays on the second audio source and leaves the first idle.
		first.PlayLazerSound();
		Assert.True(first.audioSources[1].isPlaying);
		Assert.Equal("lazer", first.audioSources[1].clip.name);
		Assert.False(first.audioSources[0].isPlaying);
	}
}

public class UIManagerTests : SceneTest
{
	[Fact]
	public void ClaimsTheUICameraAndRemovesAddedObjects()
	{
		Assert.NotNull(UIManager.m_UIManager);
		Assert.False(UIManager.UICameraGame.activeSelf);
		// Removeaddobj destroys bosshp, and the object is gone from the scene after one frame.
		UIManager.bosshp = new GameObject("bosshp");
		UIManager.Removeaddobj();
		Gone(UIManager.bosshp);
		Frames(1);
		Gone(Obj("bosshp"));

		// A second scene's UIManager leaves the kept camera alone and removes itself.
		GameObject kept = UIManager.UICameraGame;
		Player.nextlevelprogress = Application.LoadLevelAsync("Level1 Stage 1_0");
		Frames(3);
		Assert.Same(kept, UIManager.UICameraGame);
		Gone(Get<UIManager>("UIManager"));
	}
}

public class UIManagerWithoutTutorialTests : SceneTest
{
	/// <summary>
	/// With the base given 0, UIManager and its camera are gone from the start.
	/// </summary>
	public UIManagerWithoutTutorialTests() : base(0) { }

	[Fact]
	public void RemovesItselfBeforeTheTutorialIsDone()
	{
		Gone(UIManager.m_UIManager);
		Gone(UIManager.UICameraGame);
		Assert.NotNull(Obj("UIManager"));
		Gone(Get<UIManager>("UIManager"));
	}

	[Fact]
	public void RemovesItselfInTheTutorialChapter()
	{
		// Even with tuto set to 1, the tutorial chapter removes the camera and the manager.
		PlayerPrefs.SetInt("tuto", 1);
		Player.nextlevelprogress = Application.LoadLevelAsync("Chapter0 Stage 1_0");
		Frames(3);
		Gone(UIManager.UICameraGame);
		Gone(Get<UIManager>("UIManager"));
	}
}

public class ScrollTests : SceneTest
{
	[Fact]
	public void ListStaysAtTheTopUntilADragBeginsAndAgainAfterReenabling()
	{
		ScrollRect list = Get<ScrollRect>("Offers");
		// The list stays pinned at 1 until a drag begins, and re-enabling the panel pins it again.
		list.verticalNormalizedPosition = 0.4f;
		Assert.Equal(1f, list.verticalNormalizedPosition);
		Get<ScrollControll>("Offers").OnBeginDrag(new PointerEventData());
		list.verticalNormalizedPosition = 0.4f;
		Assert.Equal(0.4f, list.verticalNormalizedPosition);
		Obj("Offers").SetActive(false);
		Obj("Offers").SetActive(true);
		list.verticalNormalizedPosition = 0.2f;
		Assert.Equal(1f, list.verticalNormalizedPosition);
	}
}

public class LifetimeTests : SceneTest
{
	[Fact]
	public void DestroyAfterCountsFromStart()
	{
		GameObject fx = Scenes.Node(null, "Effect", false);
		fx.AddComponent<DestroyAfter>().time = 1;
		// The countdown starts only on activation: 10 inactive frames do not count, the object
		// survives 50 frames, and is gone by frame 52.
		Frames(10);
		fx.SetActive(true);
		Frames(50);
		Assert.NotNull(Obj("Effect"));
		Frames(2);
		Gone(Obj("Effect"));
	}

	[Fact]
	public void DontDestroyOnLoadKeepsTheObjectAndItsChildren()
	{
		GameObject music = Scenes.Node(null, "Music");
		Scenes.Node(music.transform, "Track");
		music.AddComponent<DontDestroyOnLoad>();
		Player.nextlevelprogress = Application.LoadLevelAsync("Level1 Stage 1_0");
		Frames(2);
		// The marked object and its child survive the load while the offers panel does not.
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Obj("Music/Track"));
		Gone(Obj("Offers"));
	}

	[Fact]
	public void ShapeCounterStartsAtZero()
	{
		Shape shape = Scenes.Node(null, "Shape").AddComponent<Shape>();
		shape.counter = 7;
		Frames(1);
		// Start resets counter to zero, overwriting the 7 set before it ran.
		Assert.Equal(0, shape.counter);
		Assert.Equal(10, shape.threeStarsTimePeriod);
	}
}
