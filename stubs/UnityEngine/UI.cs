// Stand-in for Unity's UI components (UnityEngine.UI) and events (UnityEngine.Events): state
// only, nothing is drawn; the host prints it and presses buttons and toggles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public delegate void UnityAction<T0> (T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> persistent = new List<Delegate> ();
		internal readonly List<Delegate> runtime = new List<Delegate> ();

		/// <summary>
		/// A fresh event of the same type whose persistent listeners point where remap says;
		/// runtime listeners are not copied.
		/// </summary>
		internal UnityEventBase CopyWith (Func<object, object> remap)
		{
			var copy = (UnityEventBase) Activator.CreateInstance (GetType ());
			foreach (Delegate listener in persistent) {
				copy.persistent.Add (Delegate.CreateDelegate (listener.GetType (), remap (listener.Target), listener.Method));
			}
			return copy;
		}

		protected IEnumerable<T> Listeners<T> ()
		{
			return persistent.Concat (runtime).Cast<T> ().ToList ();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call)
		{
			runtime.Add (call);
		}

		public void RemoveListener (UnityAction call)
		{
			runtime.Remove (call);
		}

		/// <summary>
		/// Host API: a listener wired in the scene, as the Inspector does; Instantiate re-points it.
		/// </summary>
		public void AddPersistentListener (UnityAction call)
		{
			persistent.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction listener in Listeners<UnityAction> ()) {
				listener ();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> call)
		{
			runtime.Add (call);
		}

		public void RemoveListener (UnityAction<T0> call)
		{
			runtime.Remove (call);
		}

		public void Invoke (T0 arg0)
		{
			foreach (UnityAction<T0> listener in Listeners<UnityAction<T0>> ()) {
				listener (arg0);
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color32 color = Color32.white;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color32 color = Color32.white;
	}

	public class Slider : MonoBehaviour
	{
		[SerializeField]
		float m_Value;

		public float value {
			get { return m_Value; }
			set { m_Value = Math.Clamp (value, 0f, 1f); }
		}
	}

	public class Button : MonoBehaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Toggle : MonoBehaviour
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField]
		bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent ();

		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn != value) {
					m_IsOn = value;
					onValueChanged.Invoke (value);
				}
			}
		}
	}

	public class ScrollRect : MonoBehaviour
	{
		public Vector2 normalizedPosition;
	}

	/// <summary>
	/// Lays its children out each frame in rows of constraintCount cells, 100 units apart.
	/// </summary>
	public class GridLayoutGroup : MonoBehaviour
	{
		public int constraintCount;

		void Update ()
		{
			int columns = Math.Max (1, constraintCount);
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).localPosition = new Vector3 (i % columns * 100, -(i / columns) * 100, 0);
			}
		}
	}
}
