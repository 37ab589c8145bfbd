// Stand-in for the Unity engine: objects, components, the hierarchy and the host's frame loop (no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	internal bool dead;
	string n = "";
	public virtual string name { get { return n; } set { n = value; } }
	static bool Alive(Object o) { return (object)o != null && !o.dead; }
	public static bool operator ==(Object a, Object b) { return Alive(a) ? (object)a == b : !Alive(b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return Alive(o); }
	public override string ToString() { return name + " (" + GetType().FullName + ")"; }

	/// <summary>
	/// Removal happens at once, unlike Unity, which defers Destroy until after the current frame's
	/// update loop.
	/// </summary>
	public static void Destroy(Object o) {
		if (!Alive(o) || o is Transform) return;
		var g = o as GameObject;
		if (g != null) {
			foreach (var k in g.transform.kids.ToArray()) Destroy(k.go);
			foreach (var c in g.comps) c.dead = true;
			if (g.transform.p != null) g.transform.p.kids.Remove(g.transform);
			EngineHost.all.Remove(g);
		}
		else if (o is Component && ((Component)o).go != null) ((Component)o).go.comps.Remove((Component)o);
		o.dead = true;
	}

	public static Object Instantiate(Object o) {
		if (!Alive(o)) throw new ArgumentException("The thing you want to instantiate is null.");
		var c0 = o as Component;
		var src = c0 != null ? c0.go : (GameObject)o;
		var map = new Dictionary<Object, Object>();
		var g = Clone(src, map);
		g.name = src.name + "(Clone)";
		g.transform.localPosition = src.transform.position;
		foreach (var c in map.Values.OfType<Component>())
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object v = f.GetValue(c) as Object, n;
					if ((object)v != null && map.TryGetValue(v, out n)) f.SetValue(c, n);
				}
		foreach (var m in map.Values.OfType<MonoBehaviour>()) if (m.go.Live) EngineHost.Awake(m);
		return c0 != null ? map[c0] : g;
	}

	public static Object Instantiate(Object o, Vector3 pos, Quaternion rot) {
		var r = Instantiate(o);
		var t = r is GameObject ? ((GameObject)r).transform : ((Component)r).transform;
		t.position = pos;
		t.rotation = rot;
		return r;
	}

	static GameObject Clone(GameObject s, Dictionary<Object, Object> map) {
		var g = new GameObject(s.name);
		g.placeholder = s.placeholder;
		g.active = s.active;
		map[s] = g;
		map[s.transform] = g.transform;
		g.transform.localPosition = s.transform.localPosition;
		g.transform.localScale = s.transform.localScale;
		g.transform.localRotation = s.transform.localRotation;
		foreach (var c in s.comps) {
			if (c is Transform) continue;
			// MemberwiseClone copies every field, private and non-serialized ones included, and
			// shares referenced arrays and lists, whereas Unity's Instantiate copies only
			// serialized fields and gives the clone its own copies of them.
			var n = (Component)c.MemberwiseClone();
			n.go = g;
			if (n is MonoBehaviour) ((MonoBehaviour)n).awoken = ((MonoBehaviour)n).started = false;
			if (n is Renderer && ((Renderer)n).mat != null) ((Renderer)n).mat = (Material)((Renderer)n).mat.MemberwiseClone();
			g.comps.Add(n);
			map[c] = n;
		}
		foreach (var k in s.transform.kids) {
			var kt = Clone(k.go, map).transform;
			kt.p = g.transform;
			g.transform.kids.Add(kt);
		}
		return g;
	}
}

public class Component : Object {
	internal GameObject go;
	public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public Renderer renderer { get { return go.renderer; } }
	public Collider collider { get { return go.collider; } }
	public bool active { get { return go.active; } set { go.active = value; } }
	public Component GetComponent(Type t) { return go.GetComponent(t); }
	public Component GetComponent(string t) { return go.GetComponent(t); }
	public Component[] GetComponentsInChildren(Type t, bool inactive = false) { return go.GetComponentsInChildren(t, inactive); }
	public T[] GetComponentsInChildren<T>(bool inactive = false) { return go.GetComponentsInChildren(typeof(T), inactive).OfType<T>().ToArray(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;
	public Coroutine StartCoroutine(IEnumerator e) { return EngineHost.Run(this, e); }
	public Coroutine StartCoroutine_Auto(IEnumerator e) { return EngineHost.Run(this, e); }
}

public class GameObject : Object {
	internal List<Component> comps = new List<Component>();
	internal bool placeholder, asset;
	public bool active = true;
	public Transform transform { get; private set; }
	public GameObject() : this("New Game Object") { }
	public GameObject(string name) {
		this.name = name;
		transform = new Transform();
		transform.go = this;
		comps.Add(transform);
		EngineHost.all.Add(this);
	}
	/// <summary>
	/// Only this object's own active flag counts, not its parents'; in Unity an inactive parent
	/// also makes its children inactive in the hierarchy.
	/// </summary>
	internal bool Live { get { var t = transform; while (t.p != null) t = t.p; return active && !dead && !t.go.asset; } }
	public GameObject gameObject { get { return this; } }
	public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
	public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }

	public static GameObject Find(string path) {
		var s = path.Split('/');
		foreach (var g in EngineHost.all.ToArray())
			if (g.Live && g.name == s[0] && (s.Length == 1 || g.transform.p == null)) {
				var t = g.transform;
				for (int i = 1; i < s.Length && t != null; i++) t = t.kids.Find(k => k.name == s[i]);
				if (t != null && t.go.Live) return t.go;
			}
		return null;
	}

	public void SetActiveRecursively(bool a) {
		active = a;
		foreach (var k in transform.kids.ToArray()) k.go.SetActiveRecursively(a);
	}

	public Component GetComponent(Type t) {
		var c = comps.Find(x => t.IsInstanceOfType(x));
		// A missing component is created rather than returning null as Unity does, for placeholder
		// objects and for any Renderer or Collider request.
		if (c == null && !t.IsAbstract && !t.IsInterface && (placeholder || t == typeof(Renderer) || t == typeof(Collider))) c = AddComponent(t);
		return c;
	}
	public Component GetComponent(string t) { var ty = EngineHost.TypeByName(t); return ty == null ? null : GetComponent(ty); }

	public Component[] GetComponentsInChildren(Type t, bool inactive = false) {
		var l = new List<Component>();
		Collect(t, inactive, l);
		return l.ToArray();
	}
	void Collect(Type t, bool inactive, List<Component> l) {
		if (inactive || active) l.AddRange(comps.Where(x => t.IsInstanceOfType(x)));
		// Active children of an inactive object are still visited and collected, whereas Unity
		// leaves out the whole inactive subtree unless inactive ones are asked for.
		foreach (var k in transform.kids) k.go.Collect(t, inactive, l);
	}

	public Component AddComponent(string t) { return AddComponent(EngineHost.TypeByName(t)); }
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type t) {
		var c = (Component)Activator.CreateInstance(t);
		c.go = this;
		comps.Add(c);
		if (c is MonoBehaviour && Live) EngineHost.Awake((MonoBehaviour)c);
		return c;
	}
}

public class Transform : Component {
	internal Transform p;
	internal List<Transform> kids = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Quaternion localRotation = Quaternion.identity;
	/// <summary>
	/// World rotation equals local rotation here, and world position below is a plain sum of local
	/// positions; Unity applies every parent's rotation and scale to both.
	/// </summary>
	public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
	public Vector3 position {
		get { return p == null ? localPosition : p.position + localPosition; }
		set { localPosition = p == null ? value : value - p.position; }
	}
	public Transform parent {
		get { return p; }
		set {
			var w = position;
			if (p != null) p.kids.Remove(this);
			p = value;
			if (p != null) p.kids.Add(this);
			position = w;
		}
	}
	// Scene content is not written: a child the code looks for and lacks is made as a blank placeholder.
	public Transform FindChild(string n) {
		var t = kids.Find(k => k.name == n);
		if (t != null) return t;
		var g = new GameObject(n);
		g.placeholder = true;
		g.transform.p = this;
		kids.Add(g.transform);
		return g.transform;
	}
	/// <summary>
	/// Never returns null: each missing step of the path is made as a placeholder, where Unity's
	/// Transform.Find returns null.
	/// </summary>
	public Transform Find(string path) {
		var t = this;
		foreach (var s in path.Split('/')) t = t.FindChild(s);
		return t;
	}
}

public class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator e;
	internal object wait;
	internal float until;
	internal int frame;
	internal bool done;
}

public static class EngineHost {
	internal static List<GameObject> all = new List<GameObject>();
	static List<Coroutine> routines = new List<Coroutine>();
	static Dictionary<string, Type> types = new Dictionary<string, Type>();
	static Dictionary<Type, MethodInfo[]> calls = new Dictionary<Type, MethodInfo[]>();
	/// <summary>
	/// Only these four messages are sent; OnEnable, LateUpdate, OnDestroy and Unity's other
	/// messages never run here.
	/// </summary>
	static string[] names = { "Awake", "Start", "FixedUpdate", "Update" };
	static string dataPath, resPath;
	internal static float now;
	static int frame;
	public static bool QuitRequested;
	public static string LoadedLevel;

	public static string DataPath {
		get {
			if (dataPath == null) dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.GetFullPath("save");
			Directory.CreateDirectory(dataPath);
			return dataPath;
		}
		set { dataPath = value; }
	}
	public static string ResourcesPath {
		get { return resPath ?? Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH") ?? "data/Resources"; }
		set { resPath = value; }
	}

	internal static Type TypeByName(string n) {
		Type t;
		if (!types.TryGetValue(n, out t)) {
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] ts;
				try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
				t = ts.FirstOrDefault(x => x.Name == n && typeof(Component).IsAssignableFrom(x));
				if (t != null) break;
			}
			types[n] = t;
		}
		return t;
	}

	static void Call(MonoBehaviour m, int i) {
		MethodInfo[] ms;
		var t = m.GetType();
		if (!calls.TryGetValue(t, out ms))
			calls[t] = ms = names.Select(n => t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)).ToArray();
		if (ms[i] == null) return;
		try {
			var r = ms[i].Invoke(m, null) as IEnumerator;
			if (r != null) Run(m, r);
		}
		catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
	}
	internal static void Awake(MonoBehaviour m) { m.awoken = true; Call(m, 0); }

	// One frame: Awake, Start, FixedUpdate and Update on the behaviours of active objects, then the coroutines.
	public static void Frame(float deltaTime) {
		Time.deltaTime = deltaTime;
		now += deltaTime;
		frame++;
		var ms = all.Where(g => g.Live).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();
		foreach (var m in ms) if (!m.awoken && m.go.Live) Awake(m);
		foreach (var m in ms) if (!m.started && m.enabled && m.go.Live) { m.started = true; Call(m, 1); }
		// FixedUpdate runs exactly once per frame with the frame's deltaTime, unlike Unity, which
		// runs it on a fixed timestep zero or more times a frame.
		for (int i = 2; i < 4; i++)
			foreach (var m in ms) if (m.started && m.enabled && !m.dead && m.go.Live) Call(m, i);
		foreach (var c in routines.ToArray()) {
			if (c.done || c.frame == frame) continue;
			if (!c.owner || c.owner.go == null || !c.owner.go.Live) c.done = true;
			else if (Ready(c)) Step(c);
		}
		routines.RemoveAll(c => c.done);
		Array.Clear(Input.mouseDown, 0, 3);
		Input.keysUp.Clear();
	}

	internal static Coroutine Run(MonoBehaviour m, IEnumerator e) {
		var c = new Coroutine { owner = m, e = e };
		Step(c);
		if (!c.done) routines.Add(c);
		return c;
	}
	static void Step(Coroutine c) {
		c.frame = frame;
		try {
			if (!c.e.MoveNext()) { c.done = true; return; }
		}
		catch (Exception x) { c.done = true; Debug.LogError(x); return; }
		var y = c.e.Current;
		if (y is IEnumerator) y = Run(c.owner, (IEnumerator)y);
		c.wait = y;
		if (y is WaitForSeconds) c.until = now + ((WaitForSeconds)y).seconds;
	}
	static bool Ready(Coroutine c) {
		if (c.wait is WaitForSeconds) return now >= c.until;
		if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
		if (c.wait is WWW) return ((WWW)c.wait).isDone;
		return true;
	}

	// Fills the null public fields that Unity's inspector would have set (objects, textures, sounds, and the
	// [Serializable] data classes that hold them) with blank placeholders; an array gets 8 of them.
	public static void FillPlaceholders(object c) {
		foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			bool data = !(c is Object) ? false : t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && t.Assembly == c.GetType().Assembly;
			if (f.GetValue(c) != null || !data && (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || typeof(MonoBehaviour).IsAssignableFrom(t) && names.Any(n => t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null))) continue;
			var a = Array.CreateInstance(t, f.FieldType.IsArray ? 8 : 1);
			for (int i = 0; i < a.Length; i++) {
				object v;
				if (data) FillPlaceholders(v = Activator.CreateInstance(t));
				else if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) {
					var g = new GameObject(f.Name);
					g.placeholder = g.asset = true;
					v = t == typeof(GameObject) ? g : (Object)g.GetComponent(t);
				}
				else {
					v = (Object)Activator.CreateInstance(t, true);
					((Object)v).name = f.Name;
				}
				a.SetValue(v, i);
			}
			f.SetValue(c, f.FieldType.IsArray ? a : a.GetValue(0));
		}
	}

	// Drops every object, coroutine and input state (for tests).
	public static void Reset() {
		foreach (var g in all.ToArray()) Object.Destroy(g);
		all.Clear();
		routines.Clear();
		now = Time.deltaTime = 0;
		QuitRequested = false;
		LoadedLevel = null;
		Input.mousePosition = new Vector3(0, 0, 0);
		Input.touches = new Touch[0];
		Array.Clear(Input.mouseDown, 0, 3);
		Array.Clear(Input.mouseHeld, 0, 3);
		Input.axes.Clear();
		Input.keysUp.Clear();
	}
}
}
