// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour,
// scenes, the frame loop and coroutines, plus EngineHost, the host-facing side (not part of Unity).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public virtual string name { get => objName; set => objName = value; }
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		/// <summary>
		/// A destroyed object's Equals(null) is false here, because this compares references only,
		/// whereas Unity's Equals compares as == does and so gives true.
		/// </summary>
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";
		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original) => EngineHost.Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, position, rotation);
		public static void Destroy(Object obj) { if (!Dead(obj)) EngineHost.toDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// A child marks its whole root as kept here, whereas Unity honours DontDestroyOnLoad
			// only for root objects and only warns for any other.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, keep, placeholder;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.objects.Add(this);
		}
		internal void Attach(Component c) { c.go = this; comps.Add(c); }
		internal Component Find(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);

		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			c.OnAdded();
			EngineHost.Added(c);
			return c;
		}
		public Component AddComponent(string className) => AddComponent(EngineHost.FindType(className));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		// A placeholder gets the engine components it is asked for, as the scene's object would have had them.
		public Component GetComponent(Type t)
		{
			var c = Find(t);
			if (c == null && placeholder && t.Assembly == typeof(GameObject).Assembly && !t.IsAbstract && !typeof(MonoBehaviour).IsAssignableFrom(t))
				c = AddComponent(t);
			return c;
		}
		public Component GetComponent(string type)
		{
			var c = comps.FirstOrDefault(x => x.GetType().Name == type);
			var t = typeof(GameObject).Assembly.GetType("UnityEngine." + type);
			return c ?? (t != null ? GetComponent(t) : null);
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() where T : Component => comps.OfType<T>().ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			bool parentOn = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			var affected = new List<GameObject>();
			if (parentOn) EngineHost.ActiveSubtree(this, affected);
			selfActive = value;
			foreach (var g in affected)
				foreach (var c in g.comps.ToArray())
					if (c is MonoBehaviour m) EngineHost.Activation(m, value);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal virtual void OnAdded() { }
		internal virtual void OnCloned() { }
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }
		public Component GetComponent(Type t) => go.GetComponent(t);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Renderer renderer => go.renderer;
		public AudioSource audio => go.audio;
		public Collider collider => go.collider;
		public Camera camera => go.camera;
		public GUITexture guiTexture => go.guiTexture;
	}

	public class Transform : Component
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Transform root => par == null ? this : par.root;
		public Transform parent
		{
			get => par;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				par?.kids.Remove(this);
				par = value;
				par?.kids.Add(this);
				position = p;
				rotation = r;
				if (par != null) { var ps = par.lossyScale; ls = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z); } else ls = s;
			}
		}
		public Vector3 position
		{
			get => par == null ? lp : par.TransformPoint(lp);
			set => lp = par == null ? value : par.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => par == null ? lr : par.rotation * lr;
			set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
		public Transform GetChild(int index) => kids[index];

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lr * Vector3.Scale(ls, p) + lp;
			return par == null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (par != null) p = par.InverseTransformPoint(p);
			var v = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
		}
		public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
				if ((t = t.kids.FirstOrDefault(k => k.name == part)) == null) return null;
			return t;
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && m.awoken && go.activeInHierarchy) EngineHost.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress here is only 0 or 1, while Unity reports values in between during a load.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
	}

	public static partial class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Component> pending; // components made while a scene builds: Awake waits until it is filled
		static string pendingLoad;
		static float pendingLoadAt;
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		static int placeholderCount;

		public static string CurrentScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static event Action<string, GameObject> PlaceholderCreated;

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene not registered: " + name);
			Print("Loading scene " + name);
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			CurrentScene = name;
			placeholderCount = 0;
			var made = pending = new List<Component>();
			try
			{
				int first = objects.Count;
				build();
				Fill(objects.Skip(first).ToList());
			}
			finally { pending = null; }
			foreach (var c in made)
				if (c is MonoBehaviour m && !m.destroyed && m.go.activeInHierarchy) Activation(m, true);
		}

		// Every null public Object field of the scene's scripts gets the scene's own component of that type, or a placeholder.
		static void Fill(List<GameObject> sceneObjs)
		{
			for (int i = 0; i < pending.Count; i++)
			{
				if (!(pending[i] is MonoBehaviour m)) continue;
				foreach (var f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					var t = f.FieldType;
					if (!typeof(Object).IsAssignableFrom(t) || f.IsInitOnly || !ReferenceEquals(f.GetValue(m), null)) continue;
					Object found = null;
					if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform))
						found = sceneObjs.SelectMany(g => g.comps).FirstOrDefault(c => t.IsInstanceOfType(c) && c != m);
					f.SetValue(m, found ?? Placeholder(f.Name, t));
				}
			}
		}

		static Material BlankMaterial(string name) => new Material((Shader)null) { name = name, mainTexture = new Texture2D(1, 1) { name = name } };

		static Object Placeholder(string field, Type t)
		{
			if (t == typeof(Material)) return BlankMaterial(field);
			if (t == typeof(Texture)) return new Texture2D(1, 1) { name = field };
			if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
			{
				var asset = (Object)Activator.CreateInstance(t, true);
				asset.name = field;
				return asset;
			}
			var g = new GameObject(field) { placeholder = true };
			int k = placeholderCount++;
			g.transform.position = new Vector3(10000 + 20 * k, 10000, t == typeof(Camera) ? -10 : 0);
			g.AddComponent<MeshRenderer>().sharedMaterial = BlankMaterial(field);
			g.AddComponent<BoxCollider>();
			Object result = g;
			if (t == typeof(Camera)) g.tag = "MainCamera";
			if (t == typeof(Transform)) result = g.transform;
			else if (t != typeof(GameObject)) result = g.GetComponent(t) ?? g.AddComponent(t);
			PlaceholderCreated?.Invoke(field, g);
			return result;
		}

		internal static Type FindType(string name) =>
			typeof(GameObject).Assembly.GetType("UnityEngine." + name) ??
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

		internal static void Added(Component c)
		{
			if (pending != null) pending.Add(c);
			else if (c is MonoBehaviour m && m.go.activeInHierarchy) Activation(m, true);
		}

		internal static void ActiveSubtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (var k in g.transform.kids)
				if (k.gameObject.selfActive) ActiveSubtree(k.gameObject, into);
		}

		internal static void Activation(MonoBehaviour m, bool on)
		{
			if (on)
			{
				if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
				if (m.on) Call(m, "OnEnable");
			}
			else if (m.awoken && m.on) Call(m, "OnDisable");
		}

		// Messages are found on public and private instance methods, as Unity finds them.
		internal static object Call(MonoBehaviour m, string message)
		{
			var type = m.GetType();
			if (!methods.TryGetValue((type, message), out var mi))
			{
				for (var t = type; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, message)] = mi;
			}
			return mi?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static bool Live(MonoBehaviour m) => !m.destroyed && m.awoken && m.on && m.go.activeInHierarchy;
		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToArray().SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>().ToList();

		public static void Frame()
		{
			// Each frame advances a fixed 1/60 s, or 1/captureFramerate, times timeScale, however
			// much real time has passed; Unity measures elapsed real time unless captureFramerate
			// is set. Example: captureFramerate 30 and timeScale 0.5 give deltaTime 1/60.
			float step = Time.captureFramerate > 0 ? 1f / Time.captureFramerate : 1f / 60f;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.Advance();
			for (bool again = true; again;)
			{
				again = false;
				foreach (var m in Behaviours())
					if (!m.started && Live(m))
					{
						m.started = again = true;
						if (Call(m, "Start") is IEnumerator e) m.StartCoroutine(e);
					}
			}
			var all = Behaviours();
			// This loop sends only Start, Update, coroutine steps and LateUpdate; it sends no
			// FixedUpdate, OnGUI or physics messages, though Unity sends them.
			foreach (var m in all) if (m.started && Live(m)) Call(m, "Update");
			foreach (var c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (Ready(c)) Step(c);
				if (c.done) coroutines.Remove(c);
			}
			foreach (var m in all) if (m.started && Live(m)) Call(m, "LateUpdate");
			while (toDestroy.Count > 0)
			{
				var list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			objects.RemoveAll(g => g.destroyed);
			if (pendingLoad != null && Time.time >= pendingLoadAt)
			{
				var name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
				foreach (var op in pendingOps) op.isDone = true;
				pendingOps.Clear();
			}
		}

		// An async load takes half a second of frames, as a loading scene shows it; a plain load ends the frame.
		internal static AsyncOperation RequestLoad(string name, float delay = 0f)
		{
			pendingLoad = name;
			pendingLoadAt = Time.time + delay;
			var op = new AsyncOperation();
			pendingOps.Add(op);
			return op;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static bool Ready(Coroutine c) => Time.time >= c.until && (c.wait is WWW w ? w.isDone
			: c.wait is Coroutine k ? k.done : c.wait is AsyncOperation a ? a.isDone : true);

		static void Step(Coroutine c)
		{
			while (true)
			{
				var top = c.stack.Peek();
				if (!top.MoveNext())
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.until = y is WaitForSeconds s ? Time.time + s.seconds : 0f;
				return;
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var k in g.transform.kids.ToArray()) DestroyNow(k.gameObject);
				bool active = g.activeInHierarchy;
				foreach (var c in g.comps.ToArray()) Remove(c, active);
				g.transform.parent?.kids.Remove(g.transform);
				g.destroyed = true;
			}
			else if (o is Component c && !(c is Transform)) { Remove(c, c.go.activeInHierarchy); c.go.comps.Remove(c); }
			else if (!(o is Component)) o.destroyed = true;
		}

		static void Remove(Component c, bool active)
		{
			if (c is MonoBehaviour m && m.awoken)
			{
				if (active && m.on) Call(m, "OnDisable");
				Call(m, "OnDestroy");
			}
			c.destroyed = true;
		}

		// Instantiate: copies the object with its components and children; references into the copied hierarchy
		// are pointed at the copies. Scripts get their public fields copied (fresh private state, as Unity's serializer).
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Assets are copied member by member, so reference-typed fields such as arrays are
				// shared with the original, unlike Unity, whose copy holds its own data.
				var copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var made = new List<(Component, Component)>();
			var root = CloneTree(src, null, map, made);
			root.name = src.name + "(Clone)";
			root.transform.lp = position ?? src.transform.position;
			root.transform.lr = position.HasValue ? rotation : src.transform.rotation;
			// Only public fields are copied, so private fields marked SerializeField stay at their
			// defaults, though Unity copies them; public fields of types Unity does not serialize
			// are copied too, and Lists and other non-array references are shared rather than
			// duplicated.
			foreach (var (from, to) in made)
				if (from is MonoBehaviour)
					foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, Remap(f.GetValue(from), map));
			foreach (var (_, to) in made) Added(to);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> made)
		{
			var g = new GameObject(src.name) { tag = src.tag, selfActive = src.selfActive, placeholder = src.placeholder };
			map[src] = g;
			map[src.transform] = g.transform;
			var t = g.transform;
			t.lp = src.transform.lp; t.lr = src.transform.lr; t.ls = src.transform.ls;
			if (parent != null) { t.parent = parent; t.lp = src.transform.lp; t.lr = src.transform.lr; t.ls = src.transform.ls; }
			foreach (var c in src.comps)
			{
				if (c is Transform) continue;
				var n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.ShallowCopy();
				if (c is Behaviour b) ((Behaviour)n).on = b.on;
				if (n is MonoBehaviour nm) { nm.awoken = nm.started = false; }
				g.Attach(n);
				n.OnCloned();
				map[c] = n;
				made.Add((c, n));
			}
			foreach (var k in src.transform.kids.ToArray()) CloneTree(k.gameObject, t, map, made);
			return g;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a && a.Rank == 1)
			{
				var copy = (Array)a.Clone();
				if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return v;
		}

		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			pendingLoad = null;
			pendingOps.Clear();
			CurrentScene = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Forget();
			Random.rng = new System.Random(1);
		}
	}
}
