// Stand-in for Unity's PlayerPrefs: kept in memory and, once the host names a file, saved there
// as JSON at each Set and read back when the file is named.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
		}

		static Store store = new Store ();
		static string path;

		/// <summary>
		/// Host API: keeps the preferences in this file from now on, starting from what it holds.
		/// </summary>
		public static void UseFile (string file)
		{
			path = file;
			store = File.Exists (file) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (file)) : new Store ();
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return store.ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			store.ints [key] = value;
			Save ();
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return store.strings.TryGetValue (key, out string value) ? value : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			store.strings [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			store = new Store ();
			Save ();
		}

		static void Save ()
		{
			if (path != null) {
				File.WriteAllText (path, JsonSerializer.Serialize (store));
			}
		}
	}
}
