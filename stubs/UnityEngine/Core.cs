// Stand-in for the engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): UnityEngine is not on this machine. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object
	{
		internal string m_Name = "";
		internal bool destroyed;

		public string name {
			get { Component c = this as Component; return c != null ? c.gameObject.m_Name : m_Name; }
			set { Component c = this as Component; if(c != null) c.gameObject.m_Name = value; else m_Name = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Only a GameObject can be cloned here, because Engine.Instantiate takes the argument as a
		/// GameObject and does not handle a component. Unity also accepts a component, copies its
		/// whole object and returns the new component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type type) {
			foreach(GameObject go in Engine.LiveObjects())
				foreach(Component c in go.components)
					if(type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isPrefab;
		internal bool keep;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			m_Name = name;
			isPrefab = Engine.buildingPrefab;
			m_Transform = new Transform();
			Attach(m_Transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			if(activeSelfField == value) return;
			List<GameObject> tree = Subtree();
			bool[] was = new bool[tree.Count];
			for(int i = 0; i < tree.Count; i++) was[i] = tree[i].activeInHierarchy;
			activeSelfField = value;
			for(int i = 0; i < tree.Count; i++)
				if(tree[i].activeInHierarchy != was[i]) Engine.ActiveChanged(tree[i], !was[i]);
		}

		internal List<GameObject> Subtree() {
			List<GameObject> list = new List<GameObject>();
			list.Add(this);
			for(int i = 0; i < list.Count; i++)
				foreach(Transform child in list[i].transform.children) list.Add(child.gameObject);
			return list;
		}

		internal void Attach(Component c) {
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if(c is MonoBehaviour && !isPrefab && !Engine.Deferring && activeInHierarchy) Engine.Awaken((MonoBehaviour)c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach(Component c in components)
				if(type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponentsInChildren<T>() {
			List<T> list = new List<T>();
			foreach(GameObject go in Subtree())
				if(go.activeInHierarchy)
					foreach(Component c in go.components)
						if(c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, true, value, options); }

		/// <summary>
		/// A name is compared whole here, slashes included, whereas Unity reads a name with slashes
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach(GameObject go in Engine.LiveObjects())
				if(go.m_Name == name) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that no object carries gives an empty array in this stub, and
		/// FindGameObjectWithTag then gives null. Unity throws for a tag that is not defined in its
		/// tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> list = new List<GameObject>();
			foreach(GameObject go in Engine.LiveObjects())
				if(go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled {
			get { return m_Enabled; }
			set {
				if(m_Enabled == value) return;
				m_Enabled = value;
				if(this is MonoBehaviour) Engine.EnabledChanged((MonoBehaviour)this);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
		public void CancelInvoke() { Engine.CancelInvokes(this, null); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		/// <summary>
		/// Reparenting here keeps only the world position and rotation; Unity's parent setter also
		/// changes the local scale so that the world scale stays about the same.
		/// </summary>
		public Transform parent {
			get { return m_Parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParentRaw(Transform value) {
			if(m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = value;
			if(value != null) value.children.Add(this);
		}
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation {
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(float xAngle, float yAngle, float zAngle) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if(d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
	}
}
