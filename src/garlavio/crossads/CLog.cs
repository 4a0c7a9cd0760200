using UnityEngine;

namespace garlavio.crossads
{
	/// <summary>
	/// Logs with the name of the sender's type in front.
	/// </summary>
	public static class CLog
	{
		public static void Log (object sender, string message)
		{
			Debug.Log ("[" + sender.GetType ().Name + "] " + message);
		}

		public static void Warn (object sender, string message)
		{
			Debug.LogWarning ("[" + sender.GetType ().Name + "] " + message);
		}
	}
}
