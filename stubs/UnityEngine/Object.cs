// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour). Plain C# objects; their lifecycle is driven by Engine, the host's
// frame loop that takes Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static void Destroy (Object obj, float t = 0f)
		{
			Engine.ScheduleDestroy (obj, t);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return Cloner.Clone (original);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component) target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, keepOnLoad, isPrefab;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.roots.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				if (!active || destroyed) {
					return false;
				}
				return transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value)
		{
			if (value == active) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				Engine.ActiveChanged (this, !was);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T) AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent> (true)) {
				if (GetComponent (required.requiredComponent) == null) {
					AddComponent (required.requiredComponent);
				}
			}
			Component component = Attach (type);
			Cloner.FillSerializable (component);
			if (component is MonoBehaviour behaviour && activeInHierarchy && !Engine.loading) {
				Engine.Wake (behaviour);
			}
			return component;
		}

		internal Component Attach (Type type)
		{
			var component = (Component) Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		/// <summary>
		/// A tag that no active object carries gives null. An undefined tag also gives null in this
		/// stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.AllObjects ().FirstOrDefault (go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return _parent; }
		}

		public Transform root {
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Rotation is not modelled here: world position is the parent's position plus the parent's
		/// lossy scale times the local position. A parent at (10,0,0) with scale 2 and local
		/// (1,1,0) gives (12,2,0). Unity also applies the parents' rotations.
		/// </summary>
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale (_parent.lossyScale, localPosition); }
		}

		/// <summary>
		/// Like position, this ignores rotation and only multiplies the scales up the chain.
		/// Unity's lossyScale also accounts for rotated parents.
		/// </summary>
		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); }
		}

		public void SetParent (Transform parent)
		{
			SetParent (parent, true);
		}

		/// <summary>
		/// With worldPositionStays the local position and scale change so that the world ones stay.
		/// </summary>
		public void SetParent (Transform parent, bool worldPositionStays)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			Attach (parent);
			if (worldPositionStays && parent != null) {
				localPosition = Vector3.Unscale (worldPosition - parent.position, parent.lossyScale);
				localScale = Vector3.Unscale (worldScale, parent.lossyScale);
			}
			if (was != gameObject.activeInHierarchy) {
				Engine.ActiveChanged (gameObject, !was);
			}
		}

		internal void Attach (Transform parent)
		{
			Detach ();
			_parent = parent;
			if (parent != null) {
				parent.children.Add (this);
			} else {
				Engine.roots.Add (gameObject);
			}
		}

		internal void Detach ()
		{
			if (_parent != null) {
				_parent.children.Remove (this);
			} else {
				Engine.roots.Remove (gameObject);
			}
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				m_Enabled = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy) {
					if (value) {
						Engine.Wake (behaviour);
					} else {
						Engine.Sleep (behaviour, false);
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}

		public void StopAllCoroutines ()
		{
			Engine.StopCoroutines (this);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal int resumeFrame;
		internal double resumeTime;
		internal WWW www;
		internal bool done;
	}

	/// <summary>
	/// What Unity's serializer does: fills serializable fields of new components, and copies
	/// serialized fields when a hierarchy is instantiated.
	/// </summary>
	static class Cloner
	{
		static IEnumerable<FieldInfo> SerializedFields (Type type)
		{
			for (; type != typeof (Component) && type != null; type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((field.IsPublic || field.IsDefined (typeof (SerializeField))) && !field.IsDefined (typeof (NonSerializedAttribute)) && !field.IsInitOnly) {
						yield return field;
					}
				}
			}
		}

		internal static void FillSerializable (Component component)
		{
			foreach (FieldInfo field in SerializedFields (component.GetType ())) {
				Type type = field.FieldType;
				if (field.GetValue (component) == null && type.GetConstructor (Type.EmptyTypes) != null && type.IsDefined (typeof (SerializableAttribute), false)) {
					field.SetValue (component, Activator.CreateInstance (type));
				}
			}
		}

		internal static T Clone<T> (T original) where T : Object
		{
			var map = new Dictionary<Object, Object> ();
			GameObject source = original as GameObject ?? ((Component) (Object) original).gameObject;
			GameObject copy = CloneTree (source, null, map);
			foreach (var pair in map.ToList ()) {
				if (pair.Key is Component from && !(from is Transform)) {
					foreach (FieldInfo field in SerializedFields (from.GetType ())) {
						field.SetValue (pair.Value, Remap (field.GetValue (from), map));
					}
				}
			}
			Engine.ActiveChanged (copy, true);
			return (T) map [original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			map [source] = copy;
			map [source.transform] = copy.transform;
			if (parent != null) {
				copy.transform.Attach (parent);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip (1)) {
				map [component] = copy.Attach (component.GetType ());
			}
			for (int i = 0; i < source.transform.childCount; i++) {
				CloneTree (source.transform.GetChild (i).gameObject, copy.transform, map);
			}
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object obj && map.TryGetValue (obj, out Object mapped)) {
				return mapped;
			}
			if (value is Events.UnityEventBase unityEvent) {
				return unityEvent.CopyWith (target => Remap (target, map));
			}
			if (value is Object[] array) {
				var copy = (Object[]) array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy [i] = (Object) Remap (copy [i], map);
				}
				return copy;
			}
			return value;
		}
	}
}
