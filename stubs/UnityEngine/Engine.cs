// Stand-in for the engine's player loop, scene loading, Instantiate/Destroy, messages, invokes and
// coroutines (UnityEngine is not on this machine). The host (example/, tests/) registers scene and
// prefab builders here and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float frameTime = 0.02f;
		public static string sceneName = "";
		public static List<string> errors = new List<string>();

		internal static bool buildingPrefab;
		static List<GameObject> objects = new List<GameObject>();
		static int deferDepth;
		static List<GameObject> deferred = new List<GameObject>();
		static Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		static Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static object pendingLevel;
		static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Invocation { public MonoBehaviour target; public string method; public double due; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; public Coroutine waitFor; public Coroutine handle; }

		public static void RegisterScene(int index, string name, Action build) {
			sceneNames[index] = name;
			sceneBuilders[index] = build;
		}
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabBuilders[name] = build; }

		public static void Reset() {
			foreach(GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); deferred.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear();
			sceneNames.Clear(); sceneBuilders.Clear(); prefabBuilders.Clear(); prefabs.Clear();
			errors.Clear();
			pendingLevel = null;
			sceneName = "";
			deferDepth = 0;
			Time.now = 0; Time.deltaTime = 0; Time.timeScale = 1f;
			Input.Reset();
			PlayerPrefs.path = null;
			PlayerPrefs.DeleteAll();
			Random.InitState(0);
		}

		public static void LoadLevel(int index) {
			pendingLevel = index;
			DoLoad();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / frameTime);
			for(int i = 0; i < frames; i++) Frame();
		}

		/// <summary>
		/// Only Start and Update are called on behaviours. Unity also sends FixedUpdate, LateUpdate
		/// and other per-frame messages, and no behaviour receives those here.
		/// </summary>
		public static void Frame() {
			// Each frame lasts exactly frameTime times timeScale; Unity measures deltaTime from
			// real elapsed time, so it varies from frame to frame.
			float dt = frameTime * Time.timeScale;
			frameCount++;
			Time.deltaTime = dt;
			Time.now += dt;
			foreach(MonoBehaviour mb in Behaviours())
				if(!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) {
					mb.started = true;
					object r = Call(mb, "Start");
					if(r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
				}
			foreach(MonoBehaviour mb in Behaviours())
				if(mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
			Physics.Simulate(dt);
			NavMeshAgent.Simulate(dt);
			RunInvokes();
			RunRoutines();
			RunDestroys();
			Input.EndFrame();
			if(pendingLevel != null) DoLoad();
		}

		internal static void RequestLoad(object level) { pendingLevel = level; }

		static void DoLoad() {
			object level = pendingLevel;
			pendingLevel = null;
			int index = -1;
			if(level is int) index = (int)level;
			else foreach(KeyValuePair<int, string> s in sceneNames) if(s.Value == (string)level) index = s.Key;
			if(!sceneBuilders.ContainsKey(index)) {
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach(GameObject go in objects.ToArray())
				if(!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			sceneName = sceneNames[index];
			deferDepth++;
			try { sceneBuilders[index](); }
			catch(Exception e) { Debug.LogException(e); }
			finally { deferDepth--; }
			if(deferDepth == 0) FlushDeferred();
			RunDestroys();
		}

		internal static GameObject LoadPrefab(string name) {
			GameObject p;
			if(prefabs.TryGetValue(name, out p)) return p;
			Func<GameObject> build;
			if(!prefabBuilders.TryGetValue(name, out build)) return null;
			buildingPrefab = true;
			try { p = build(); }
			finally { buildingPrefab = false; }
			p.name = name;
			prefabs[name] = p;
			return p;
		}

		internal static bool Deferring { get { return deferDepth > 0; } }

		internal static void Register(GameObject go) {
			if(go.isPrefab) return;
			objects.Add(go);
			if(deferDepth > 0) deferred.Add(go);
		}

		internal static List<GameObject> LiveObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach(GameObject go in objects)
				if(!go.destroyed && go.activeInHierarchy) list.Add(go);
			return list;
		}

		internal static List<T> Live<T>() where T : Component {
			List<T> list = new List<T>();
			foreach(GameObject go in LiveObjects())
				foreach(Component c in go.components)
					if(c is T && !c.destroyed) list.Add((T)c);
			return list;
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in objects)
				if(!go.destroyed)
					foreach(Component c in go.components)
						if(c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void FlushDeferred() {
			List<GameObject> list = new List<GameObject>(deferred);
			deferred.Clear();
			foreach(GameObject go in list)
				if(!go.destroyed && go.activeInHierarchy)
					foreach(Component c in go.components.ToArray())
						if(c is MonoBehaviour && !((MonoBehaviour)c).awoken) Awaken((MonoBehaviour)c);
		}

		internal static void Awaken(MonoBehaviour mb) {
			mb.awoken = true;
			Call(mb, "Awake");
			if(mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive) {
			if(go.isPrefab || deferDepth > 0 || go.destroyed) return;
			foreach(Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if(mb == null) continue;
				if(nowActive) {
					if(!mb.awoken) Awaken(mb);
					else if(mb.enabled) Call(mb, "OnEnable");
				}
				else {
					if(mb.enabled && mb.awoken) Call(mb, "OnDisable");
					routines.RemoveAll(r => r.owner == mb);
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb) {
			if(!mb.awoken || mb.gameObject.isPrefab || !mb.gameObject.activeInHierarchy) return;
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		// Finds a method by name on the type or its bases, private ones too, as the engine does.
		static MethodInfo FindMethod(Type type, string name, int parameters) {
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if(methods.TryGetValue(key, out found)) return found;
			for(Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
				if(found != null) break;
			}
			methods[key] = found;
			return found;
		}

		// Calls a lifecycle method if the behaviour has one; exceptions are logged and the frame goes on.
		static object Call(MonoBehaviour mb, string name) {
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if(m == null) return null;
			return Invoke(mb, m, new object[0]);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args) {
			try { return m.Invoke(mb, args); }
			catch(TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch(Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static void Send(GameObject go, string name, bool hasValue, object value, SendMessageOptions options) {
			if(go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach(Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if(mb == null || mb.destroyed) continue;
				MethodInfo one = FindMethod(mb.GetType(), name, 1);
				MethodInfo none = FindMethod(mb.GetType(), name, 0);
				if(hasValue && one != null) {
					received = true;
					Type p = one.GetParameters()[0].ParameterType;
					object arg = value;
					if(arg != null && !p.IsInstanceOfType(arg)) {
						try { arg = Convert.ChangeType(arg, p); }
						catch(Exception) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the value does not fit its parameter."); continue; }
					}
					Invoke(mb, one, new object[] { arg });
				}
				else if(none != null) {
					received = true;
					Invoke(mb, none, new object[0]);
				}
				else if(one != null) {
					received = true;
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
				}
			}
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time) {
			invokes.Add(new Invocation { target = mb, method = name, due = Time.now + time });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name) {
			invokes.RemoveAll(i => i.target == (object)mb && (name == null || i.method == name));
		}

		static void RunInvokes() {
			foreach(Invocation i in invokes.ToArray()) {
				if(!invokes.Contains(i) || i.due > Time.now) continue;
				invokes.Remove(i);
				if(i.target.destroyed) continue;
				MethodInfo m = FindMethod(i.target.GetType(), i.method, 0);
				if(m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Invoke(i.target, m, new object[0]);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator body) {
			Routine r = new Routine { owner = mb, body = body, handle = new Coroutine() };
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static int frameCount;

		static void Step(Routine r) {
			bool more;
			try { more = r.body.MoveNext(); }
			catch(Exception e) { Debug.LogException(e); more = false; }
			if(!more) {
				r.handle.done = true;
				routines.Remove(r);
				return;
			}
			object y = r.body.Current;
			r.waitFor = null;
			r.frame = frameCount;
			r.wake = Time.now;
			if(y is WaitForSeconds) r.wake = Time.now + ((WaitForSeconds)y).seconds;
			else if(y is Coroutine) r.waitFor = (Coroutine)y;
			else if(y is IEnumerator) r.waitFor = StartCoroutine(r.owner, (IEnumerator)y);
		}

		// A routine resumes at the earliest in the frame after the one in which it yielded.
		static void RunRoutines() {
			foreach(Routine r in routines.ToArray()) {
				if(!routines.Contains(r)) continue;
				if(r.owner.destroyed) { routines.Remove(r); continue; }
				if(r.waitFor != null ? r.waitFor.done : (r.frame < frameCount && r.wake <= Time.now)) Step(r);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) {
			if(!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		static void RunDestroys() {
			foreach(KeyValuePair<Object, double> d in destroys.ToArray())
				if(d.Value <= Time.now) {
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		/// <summary>
		/// Behaviours are only marked destroyed and dropped; no OnDisable or OnDestroy is called,
		/// whereas Unity sends both to the behaviours it destroys.
		/// </summary>
		static void DestroyNow(Object obj) {
			GameObject go = obj as GameObject;
			if(go == null) {
				Component c = obj as Component;
				if(c != null) c.gameObject.components.Remove(c);
				obj.destroyed = true;
				return;
			}
			if(go.destroyed) return;
			go.transform.SetParentRaw(null);
			foreach(GameObject g in go.Subtree()) {
				g.destroyed = true;
				foreach(Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			invokes.RemoveAll(i => i.target.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			GameObject src = original as GameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			deferDepth++;
			GameObject copy;
			try {
				copy = Clone(src, null, map, sources);
				foreach(Component c in sources) CopyFields(c, (Component)map[c], map);
				copy.m_Name = src.m_Name + "(Clone)";
				if(position.HasValue) {
					copy.transform.position = position.Value;
					copy.transform.rotation = rotation.Value;
				}
			}
			finally { deferDepth--; }
			if(deferDepth == 0) FlushDeferred();
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources) {
			GameObject go = new GameObject(src.m_Name);
			go.tag = src.tag;
			go.activeSelfField = src.activeSelfField;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			go.transform.SetParentRaw(parent);
			foreach(Component c in src.components) {
				if(c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(n);
				map[c] = n;
				sources.Add(c);
			}
			foreach(Transform child in src.transform.children.ToArray()) Clone(child.gameObject, go.transform, map, sources);
			return go;
		}

		// Copies what the engine serialises: public fields and [SerializeField] ones, pointing
		// references inside the copied hierarchy at the copies.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
			if(src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
			for(Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		/// <summary>
		/// Only Unity objects and arrays are remapped or copied. A List or other class instance in
		/// a field is shared by the original and the copy, whereas Unity's serialisation gives the
		/// copy its own.
		/// </summary>
		static object Remap(object value, Dictionary<object, object> map) {
			object found;
			if(value is Object && map.TryGetValue(value, out found)) return found;
			Array a = value as Array;
			if(a == null) return value;
			Array copy = (Array)a.Clone();
			for(int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}

	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
			Engine.errors.Add("" + message);
		}
		public static void LogException(Exception e) {
			Console.WriteLine("Exception: " + e);
			Engine.errors.Add(e.ToString());
		}
		/// <summary>
		/// Draws nothing here; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url + " (no browser here)"); }
	}
}
