// Replacement for the Google Analytics client plug-in: each hit is built as Measurement Protocol
// parameters; the server is not reached, so Send prints the hit as one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SA.Analytics.Google
{
	public enum HitType
	{
		EVENT
	}

	public class GA_Client
	{
		readonly List<KeyValuePair<string, string>> hit = new List<KeyValuePair<string, string>> ();

		void Set (string key, object value)
		{
			hit.Add (new KeyValuePair<string, string> (key, value.ToString ()));
		}

		public void CreateHit (HitType type)
		{
			hit.Clear ();
			Set ("t", type.ToString ().ToLowerInvariant ());
		}

		public void SetEventCategory (string category)
		{
			Set ("ec", category);
		}

		public void SetEventAction (string action)
		{
			Set ("ea", action);
		}

		public void SetEventValue (int value)
		{
			Set ("ev", value);
		}

		public void SetCustomDimension (int index, string value)
		{
			Set ("cd" + index, value);
		}

		public void SetCustomMetric (int index, int value)
		{
			Set ("cm" + index, value);
		}

		public void Send ()
		{
			Console.WriteLine ("[GA] " + string.Join ("&", hit.Select (p => p.Key + "=" + Uri.EscapeDataString (p.Value))));
		}

		public void SendEventHit (string category, string action, string label)
		{
			CreateHit (HitType.EVENT);
			SetEventCategory (category);
			SetEventAction (action);
			Set ("el", label);
			Send ();
		}
	}

	public static class GA_Manager
	{
		public static readonly GA_Client Client = new GA_Client ();
	}
}
