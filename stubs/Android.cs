// Stand-in for the Android device behind AndroidJavaClass / AndroidJavaObject. The Java plug-in
// "ad.cpi.cdn.adcpicdn" answers from a set of installed packages; its answers reach the
// "AD CPI CDN" object by UnitySendMessage on the next frame. A share intent prints what it shares.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class AndroidDevice
	{
		public static HashSet<string> installed = new HashSet<string>();
		public static string packageName = "com.example.game";
	}

	public class AndroidJavaObject
	{
		protected string className;
		Dictionary<string, object> extras = new Dictionary<string, object>();
		string action, type;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }

		public AndroidJavaObject Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return this;
		}

		/// <summary>Intent setters keep their values; startActivity of a send intent prints it.</summary>
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "setAction") action = (string)args[0];
			else if (methodName == "setType") type = (string)args[0];
			else if (methodName == "putExtra") extras[(string)args[0]] = args[1];
			else if (methodName == "startActivity" && args[0] is AndroidJavaObject intent)
				Console.WriteLine("[share] " + intent.action + " " + intent.type + " " + string.Join(" ", intent.extras.Values));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public void CallStatic(string methodName, params object[] args)
		{
			if (className != "ad.cpi.cdn.adcpicdn") return;
			string package = args.Length > 0 ? args[0] as string : null;
			string answer = AndroidDevice.installed.Contains(package ?? string.Empty) ? package : "false";
			switch (methodName)
			{
				case "getName": Reply("getRuntimePackageName", AndroidDevice.packageName); break;
				case "checkInitPackage": Reply("getInitCheckPackage", answer); break;
				case "checkPackage": Reply("getCheckPackage", answer); break;
				case "checkPackageCoroutine": Reply("getCheckPackageCoroutine", answer); break;
				case "makeToast": Console.WriteLine("[toast] " + package); break;
			}
		}

		static void Reply(string method, string value)
		{
			Engine.NextFrame(() =>
			{
				GameObject target = GameObject.Find("AD CPI CDN");
				if (target != null) target.SendMessage(method, value);
			});
		}
	}
}
