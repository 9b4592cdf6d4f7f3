// The start: builds the main screen, runs frames and answers typed lines (see README.md).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// The data folder is the first argument, or a game-example folder under the temp
		// directory; CreateDirectory does nothing when the folder already exists.
		string data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-example");
		Directory.CreateDirectory(data);
		PlayerPrefs.SetInt("tuto", 1);
		// A fixed seed makes Random draws, such as the gacha's, come out the same on every run.
		UnityEngine.Random.InitState(1);
		Scenes.Start(data);
		// The first frames: the scene starts, the device answers and the offers sheet loads.
		for (int i = 0; i < 3; i++) Engine.Frame();
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				// A query such as show returns false, which skips the frame and the status line
				// below.
				if (!Run(line)) continue;
			}
			catch (Exception e)
			{
				Console.WriteLine("[failed] " + e.GetType().Name + ": " + e.Message);
			}
			// Each command that ran or failed is followed by exactly one frame and one status
			// line.
			Engine.Frame();
			Console.WriteLine(Status());
		}
	}

	/// <summary>One typed line; false when it was only a query.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(' ');
		switch (words[0])
		{
			case "frames":
				// The loop starts at 1, so it runs words[1] minus one frames here; with the frame
				// Main runs after every command, "frames 5" advances exactly five.
				for (int i = 1; i < int.Parse(words[1]); i++) Engine.Frame();
				return true;
			case "install":
				AndroidDevice.installed.Add(words[1]);
				return true;
			case "click":
				// Substring(6) drops "click " so the rest of the line, spaces included, is the
				// object path.
				Find(line.Substring(6)).GetComponent<Button>().onClick.Invoke();
				return true;
			case "show":
				Show(Find(line.Substring(5)).transform, "");
				return false;
		}
		// "<object path> <Component>.<method> [argument]": the path may hold spaces.
		int at = Array.FindLastIndex(words, w => w.Contains('.') && char.IsUpper(w[0]));
		// FindLastIndex gives -1 when no word looks like Component.method, and 0 when that word
		// comes first with no path before it; "UI/PetGacha CUIPetGacha.close" gives 1, so the path
		// is "UI/PetGacha".
		if (at < 1) throw new ArgumentException("expected <object path> <Component>.<method> [argument]");
		GameObject target = Find(string.Join(" ", words.Take(at)));
		string[] call = words[at].Split('.');
		Component c = target.GetComponents<Component>().First(x => x.GetType().Name == call[0]);
		MethodInfo m = c.GetType().GetMethod(call[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		string arg = string.Join(" ", words.Skip(at + 1));
		// Every parameter receives the whole argument text converted to its own type; a method
		// with no parameters gets an empty array.
		object[] a = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray();
		// The reflection wrapper is removed so that the failure line in Main names the method's
		// own exception type.
		try { m.Invoke(c, a); }
		catch (TargetInvocationException e) { throw e.InnerException; }
		return true;
	}

	static GameObject Find(string path)
	{
		GameObject g = Scenes.Root(path.Trim());
		if (g == null) throw new ArgumentException("no object " + path);
		return g;
	}

	/// <summary>
	/// Prints t and then its children depth first, indenting two more spaces per level, and marks
	/// objects switched off on their own as (inactive); it adds text, interactable, fill and sprite
	/// where those components are present.
	/// </summary>
	static void Show(Transform t, string indent)
	{
		string extra = "";
		if (t.GetComponent<Text>() != null) extra += " text=\"" + t.GetComponent<Text>().text + "\"";
		if (t.GetComponent<TextMesh>() != null) extra += " text=\"" + t.GetComponent<TextMesh>().text + "\"";
		if (t.GetComponent<Button>() != null) extra += " interactable=" + t.GetComponent<Button>().interactable;
		if (t.GetComponent<Image>() != null) extra += " fill=" + t.GetComponent<Image>().fillAmount + (t.GetComponent<Image>().sprite != null ? " sprite=" + t.GetComponent<Image>().sprite.name : "");
		Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + extra);
		foreach (Transform c in t) Show(c, indent + "  ");
	}

	public static string Status()
	{
		CPlayerData p = CPlayerData.Instance;
		return "[" + Application.loadedLevelName + "] gold " + p.gold + " dia " + p.dia + " tickets " + p.ticektcount + " raidcoin " + p.raidcoin
			+ " hp " + p.playerHitPoint + "/" + p.playerMaxHitPoint + " pet " + p.petHitPoint + "/" + p.petMaxHitPoint + " pause " + p.ispause
			+ " pets " + string.Join(",", CPrefabManager.Instance.userpets.Select(x => x.itemindex + "+" + x.strength))
			+ " weapons " + string.Join(",", CPrefabManager.Instance.userweapons.Select(x => x.itemindex + "+" + x.strength));
	}
}
