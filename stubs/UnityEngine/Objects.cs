// Stand-in for Unity's object model (Object, GameObject, Component, Transform, RectTransform, Behaviour,
// MonoBehaviour): the members the scripts use. The lifecycle itself is driven by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string mName = "";
		internal bool destroyed;
		public virtual string name { get { return mName; } set { mName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Instantiate(original, position, rotation); }
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started, enabledState;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; Engine.Refresh(new Component[] { this }); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddTimer(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddTimer(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelTimers(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelTimers(this, methodName); }
		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.CallMethod(this, methodName, null) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine { internal IEnumerator routine; internal MonoBehaviour owner; }

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool activeField = true, prefab;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeField; } }
		public bool activeInHierarchy { get { return activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal GameObject root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }
		/// <summary>
		/// The tag is compared as a plain string here, whereas Unity raises an error for a tag that
		/// is not defined in its tag settings.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			activeField = value;
			List<Component> all = transform.Subtree().SelectMany(t => t.gameObject.components).ToList();
			if (!value) Engine.StopCoroutines(all);
			Engine.Refresh(all);
		}

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			if (c is Transform rt)
			{
				// A RectTransform takes the place of the plain Transform, as in Unity.
				Transform old = transform;
				rt.gameObject = this;
				rt.CopyFrom(old);
				components[0] = rt;
				return c;
			}
			Attach(c);
			Engine.Refresh(new Component[] { c });
			return c;
		}
		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t && !c.destroyed) return t; return default(T); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		/// <summary>The object's and its children's components, inactive objects left out.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			return transform.Subtree().Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components).Where(c => !c.destroyed).OfType<T>().ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToList())
			{
				if (c.destroyed || Engine.FindMethod(c.GetType(), methodName) == null) continue;
				received = true;
				Engine.CallMethod(c, methodName, value);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Rotation is kept as a world rotation that a parent's rotation never changes, unlike
		/// Unity, where children turn with their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		internal void CopyFrom(Transform old)
		{
			mParent = old.mParent;
			if (mParent != null) mParent.children[mParent.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform c in children) c.mParent = this;
			localPosition = old.localPosition; localScale = old.localScale; rotation = old.rotation;
		}

		public Transform parent { get { return mParent; } set { SetParent(value); } }
		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
		/// <summary>
		/// Position and lossyScale combine only the parents' positions and scales and leave
		/// rotation out, whereas Unity also applies each parent's rotation. Where a parent's scale
		/// is zero on an axis, the local coordinate becomes 0 here.
		/// </summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
			set
			{
				if (mParent == null) { localPosition = value; return; }
				Vector3 s = mParent.lossyScale, d = value - mParent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void Translate(Vector3 translation) { position = position + translation; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position, scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (mParent != null) mParent.children.Remove(this);
			mParent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				Vector3 ps = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
				localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			if (wasActive != gameObject.activeInHierarchy)
			{
				List<Component> all = Subtree().SelectMany(t => t.gameObject.components).ToList();
				if (wasActive) Engine.StopCoroutines(all);
				Engine.Refresh(all);
			}
		}

		internal IEnumerable<Transform> Subtree()
		{
			yield return this;
			foreach (Transform c in children.ToList()) foreach (Transform d in c.Subtree()) yield return d;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
}
