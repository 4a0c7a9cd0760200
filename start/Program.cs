using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads the scenes that Scenes builds, runs the frame loop, passes a player's
/// clicks and keys in, and prints the current scene after each command.
/// </summary>
public static class Program
{
	public const float FrameTime = 0.05f;
	static readonly List<MonoBehaviour> clickables = new List<MonoBehaviour> ();

	public static void Main (string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string scene = "Splash", prefs = "PlayerPrefs.json";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args [i] == "--scene") {
				scene = args [i + 1];
			} else if (args [i] == "--prefs") {
				prefs = args [i + 1];
			} else if (args [i] == "--crossads") {
				Scenes.CrossAdsUrl = args [i + 1];
			}
		}
		PlayerPrefs.UseFile (prefs);
		Scenes.Register ();
		Engine.LoadScene (scene);
		Engine.Step (FrameTime);
		Console.Write (Screen ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (line.Trim ().Length > 0) {
				Console.WriteLine ("> " + line.Trim ());
				Command (line);
				Console.Write (Screen ());
			}
		}
	}

	/// <summary>
	/// Runs one console command: wait S, click N, key NAME, set NAME [INDEX] VALUE, combo N.
	/// </summary>
	public static void Command (string line)
	{
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words [0]) {
			case "wait":
				Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
				break;
			case "click":
				Click (clickables [int.Parse (words [1]) - 1]);
				Engine.Step (FrameTime);
				break;
			case "key":
				Engine.PressKey (Enum.Parse<KeyCode> (words [1], true));
				Engine.Step (FrameTime);
				break;
			case "set":
				Set (words [1], words.Length > 3 ? int.Parse (words [2]) : -1, int.Parse (words [words.Length - 1]));
				break;
			case "combo":
				Engine.Run (() => JMFRelay.OnEndComboListener?.Invoke (int.Parse (words [1])));
				break;
			default:
				Console.WriteLine ("Unknown command: " + words [0]);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Console.WriteLine ("Cannot do that: " + e.Message);
		}
	}

	public static void Wait (float seconds)
	{
		for (int i = (int) Math.Round (seconds / FrameTime); i > 0; i--) {
			Engine.Step (FrameTime);
		}
	}

	static void Click (MonoBehaviour clickable)
	{
		if (clickable is Toggle toggle) {
			Engine.Run (() => toggle.isOn = !toggle.isOn);
		} else {
			Engine.Run (((Button) clickable).onClick.Invoke);
		}
	}

	/// <summary>
	/// The board's part: sets an int field, or an element of an int array, of GameManager or
	/// WinningConditions.
	/// </summary>
	static void Set (string name, int index, int value)
	{
		foreach (GameObject go in Engine.AllObjects ()) {
			foreach (Component component in new Component[] { go.GetComponent<GameManager> (), go.GetComponent<WinningConditions> () }) {
				FieldInfo field = component?.GetType ().GetField (name);
				if (field == null) {
					continue;
				}
				if (index < 0) {
					field.SetValue (component, Convert.ChangeType (value, field.FieldType));
				} else {
					((int[]) field.GetValue (component)) [index] = value;
				}
				return;
			}
		}
		Console.WriteLine ("No board field " + name);
	}

	/// <summary>
	/// Each active object on the screen that shows something, indented by depth; clickables are
	/// numbered. The screen spans 1000 units around the origin, so pages and popups that slid
	/// 1000 units away are off it.
	/// </summary>
	public static string Screen ()
	{
		clickables.Clear ();
		var text = new StringBuilder ("== " + Engine.sceneName + " ==\n");
		foreach (GameObject go in Engine.RootObjects ()) {
			Print (go, 0, text);
		}
		return text.ToString ();
	}

	static void Print (GameObject go, int depth, StringBuilder text)
	{
		if (!go.activeSelf) {
			return;
		}
		Vector3 position = go.transform.position;
		bool onScreen = Math.Abs (position.x) < 500 && Math.Abs (position.y) < 500;
		var parts = new List<string> ();
		foreach (Component c in go.GetComponents<Component> ()) {
			if (c is Text label) {
				parts.Add ("\"" + label.text + "\"" + Tint (label.color));
			} else if (c is Image image) {
				parts.Add ("[" + (image.sprite == null ? "" : image.sprite.name) + "]" + Tint (image.color));
			} else if (c is Slider slider) {
				parts.Add ("slider " + slider.value.ToString ("0.##"));
			} else if (c is Toggle toggle) {
				parts.Add (toggle.isOn ? "on" : "off");
			} else if (c is AudioSource audio) {
				parts.Add (audio.mute ? "muted" : "playing");
			} else if (c is ScrollRect scroll) {
				parts.Add ("scroll " + scroll.normalizedPosition);
			}
			if ((c is Button || c is Toggle) && onScreen) {
				clickables.Add ((MonoBehaviour) c);
				parts.Add ("#" + clickables.Count);
			}
		}
		if (parts.Count > 0 && onScreen) {
			text.Append (new string (' ', depth * 2)).Append (go.name).Append (": ").AppendLine (string.Join (" ", parts));
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			Print (go.transform.GetChild (i).gameObject, depth + 1, text);
		}
	}

	static string Tint (Color32 color)
	{
		return color.r == 255 && color.g == 255 && color.b == 255 && color.a == 255 ? "" : " tint " + color;
	}
}
