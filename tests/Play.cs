using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using garlavio.crossads;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes as a player would, through the console's own commands, and keeps
/// what the game prints. Each test starts from empty PlayerPrefs and must raise no exception.
/// </summary>
public abstract class PlayTest : IDisposable
{
	static readonly StringWriter output = new StringWriter ();
	readonly int exceptions;

	static PlayTest ()
	{
		string icon = Path.Combine (AppContext.BaseDirectory, "icon.png");
		string store = "https://play.google.com/store/apps/details?id=";
		string config = Path.Combine (Path.GetTempPath (), "crossads-" + Environment.ProcessId + ".json");
		File.WriteAllText (config, "{\"pickAdMode\": 1, \"ads\": [" + string.Join (",",
			Ad ("low", true, 1, 0, store + "com.other.low", icon),
			Ad ("high", true, 5, 0, store + "com.other.high", icon),
			Ad ("wide", true, 3, 2, store + "com.other.wide", icon),
			Ad ("inactive", false, 9, 0, store + "com.other.inactive", icon),
			Ad ("nostore", true, 8, 0, "", icon),
			Ad ("self", true, 7, 0, store + "com.example.match3", icon)) + "]}");
		Scenes.CrossAdsUrl = config;
		Scenes.Register ();
		Application.isEditor = true;
		Console.SetOut (output);
	}

	static string Ad (string id, bool active, int priority, int ratio, string store, string image)
	{
		return "{\"Active\": " + active.ToString ().ToLowerInvariant () + ", \"Id\": \"" + id + "\", \"Priority\": " + priority + ", \"Ratio\": " + ratio + ", \"PlayStoreUrl\": \"" + store + "\", \"ImageUrl\": " + System.Text.Json.JsonSerializer.Serialize (image) + "}";
	}

	protected PlayTest ()
	{
		PlayerPrefs.DeleteAll ();
		output.GetStringBuilder ().Clear ();
		exceptions = Engine.exceptionCount;
	}

	public void Dispose ()
	{
		Assert.Equal (exceptions, Engine.exceptionCount);
	}

	protected static string Output {
		get { return output.ToString (); }
	}

	protected static void Load (string scene)
	{
		Engine.LoadScene (scene);
	}

	protected static void Wait (float seconds)
	{
		Program.Command ("wait " + seconds);
	}

	/// <summary>
	/// Clicks the index-th clickable on screen whose object has this name.
	/// </summary>
	protected static void Click (string name, int index = 0)
	{
		Program.Command ("click " + Clickables (name) [index]);
	}

	protected static string[] Clickables (string name)
	{
		return Regex.Matches (Program.Screen (), "^ *" + Regex.Escape (name) + ":.*?#(\\d+)", RegexOptions.Multiline).Select (m => m.Groups [1].Value).ToArray ();
	}

	protected static bool OnScreen (string line)
	{
		return Program.Screen ().Split ('\n').Any (l => l.Trim () == line);
	}

	/// <summary>
	/// Runs frames until the condition holds, giving downloads real time to finish.
	/// </summary>
	protected static void WaitFor (Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition (); i++) {
			System.Threading.Thread.Sleep (10);
			Engine.Step (Program.FrameTime);
		}
		Assert.True (condition ());
	}

	/// <summary>
	/// Starts the cross-ads download from the Splash scene and waits until every kept icon is in.
	/// </summary>
	protected static void LoadAds ()
	{
		Load ("Splash");
		FieldInfo config = typeof (CrossAd).GetField ("loadedAdConfig", BindingFlags.NonPublic | BindingFlags.Static);
		WaitFor (() => config.GetValue (null) is IconAdsConfig loaded && loaded.ads.All (ad => ad.texture != null));
	}

	protected static T Find<T> (string name) where T : Component
	{
		return Engine.AllObjects ().Where (go => go.name == name && go.activeInHierarchy).Select (go => go.GetComponent<T> ()).First (c => c != null);
	}

	/// <summary>
	/// Home after the splash, with the scene opened on the given screen: "Play" leads to the
	/// maps, "Door N" to a map's levels.
	/// </summary>
	protected static void Home (params string[] clicks)
	{
		Load ("Home");
		Wait (0.1f);
		while (!OnScreen ("Caption: \"More games\"")) {
			Click ("Back");
		}
		foreach (string click in clicks) {
			Click (click);
		}
		Wait (0.6f);
	}
}
