using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew on the main screen, with its own data folder.</summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	StringWriter output = new StringWriter();
	TextWriter console = Console.Out;

	protected SceneTest() : this(1) { }

	protected SceneTest(int tuto)
	{
		Directory.CreateDirectory(dir);
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("tuto", tuto);
		AndroidDevice.installed.Clear();
		NtpResponder.down = false;
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		CGooglePlayController.Instance.mSaving = CGooglePlayController.Instance.isloading = false;
		Restart();
	}

	/// <summary>A new run of the game over the same data folder; one frame runs.</summary>
	protected void Restart()
	{
		Scenes.Start(dir);
		Engine.Frame();
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	protected static GameObject Obj(string path) { return Scenes.Root(path); }

	protected static T Get<T>(string path) { return Scenes.Root(path).GetComponent<T>(); }

	/// <summary>Missing or destroyed, as Unity's == null tells.</summary>
	protected static void Gone(UnityEngine.Object o) { Assert.True(o == null); }

	protected static bool Active(string path) { return Scenes.Root(path).activeInHierarchy; }

	protected static CUIController UI { get { return Get<CUIController>("UI"); } }

	protected static CPlayerData Player { get { return CPlayerData.Instance; } }

	/// <summary>What the game printed since the last call.</summary>
	protected string Printed()
	{
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
		Directory.Delete(dir, true);
	}
}
