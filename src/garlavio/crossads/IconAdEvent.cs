using System;
using UnityEngine.Events;

namespace garlavio.crossads
{
	/// <summary>
	/// A concrete non-generic subclass lets Unity serialize the event and show it in the Inspector.
	/// </summary>
	[Serializable]
	public class IconAdEvent : UnityEvent<IconAd>
	{
	}
}
