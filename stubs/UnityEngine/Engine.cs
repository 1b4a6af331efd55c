// Stand-in for the Unity engine: the player loop the host runs (messages, frames, coroutines,
// Invoke, Destroy, Instantiate's copying and scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static string pendingScene;
		static long frame;

		/// <summary>The host's scene builder: it makes the named scene's objects.</summary>
		public static Action<string> SceneBuilder;
		public static string SceneName { get; private set; }
		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

		internal static void Register(GameObject go) => objects.Add(go);

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().All(p => p.IsOptional));
			return methods[(type, name)] = m;
		}

		/// <summary>Sends a message found by reflection, private ones and base-class ones too.</summary>
		static object Send(MonoBehaviour b, string message)
		{
			var m = FindMethod(b.GetType(), message);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Select(p => p.DefaultValue).ToArray());
			}
			catch (TargetInvocationException e)
			{
				// An exception inside a message is rethrown with its own stack and stops the frame
				// here, while Unity logs it and goes on with the other scripts.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnabled = true; Send(b, "OnEnable"); }
		}

		static void Disable(MonoBehaviour b)
		{
			coroutines.RemoveAll(c => c.owner == b);
			if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
		}

		internal static void ComponentAdded(Component c)
		{
			if (!building && c is MonoBehaviour b) Wake(b);
		}

		/// <summary>An audio source stops when disabled and plays on being enabled, as on awake.</summary>
		internal static void EnabledChanged(Behaviour c)
		{
			if (!building && c is AudioSource a) { if (!a.enabled) a.Stop(); else if (a.playOnAwake) a.Play(); }
			if (building || !(c is MonoBehaviour b) || !b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b); else if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
		}

		internal static void SetActive(GameObject go, bool value)
		{
			bool was = go.activeInHierarchy;
			go.active = value;
			ActiveChanged(go, was);
		}

		/// <summary>An object that becomes active gets Awake (the first time) and OnEnable, then its
		/// audio sources play on awake; one that becomes inactive gets OnDisable and loses its
		/// coroutines.</summary>
		internal static void ActiveChanged(GameObject go, bool wasActive, bool playOnAwake = true)
		{
			if (building || go.activeInHierarchy == wasActive) return;
			foreach (var o in Tree(go).ToList())
				foreach (var b in Behaviours(o))
					if (wasActive) Disable(b); else Wake(b);
			if (!wasActive && playOnAwake) PlayOnAwake(go);
		}

		static void PlayOnAwake(GameObject go)
		{
			foreach (var source in Tree(go).SelectMany(o => o.GetComponents<AudioSource>()))
				if (source.playOnAwake) source.Play();
		}

		internal static void KeepOnLoad(Object target)
		{
			var go = target is Component c ? c.gameObject : (GameObject)target;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			// Any object here keeps its whole root tree, while Unity's DontDestroyOnLoad only
			// works on root objects and warns for others.
			go.keepOnLoad = true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) destroys.Add((obj, Time.now + t));
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (var o in Tree(go).ToList())
					foreach (var c in o.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
				go.transform.Detach();
				foreach (var o in Tree(go).ToList()) { o.destroyed = o.transform.destroyed = true; objects.Remove(o); }
				return;
			}
			if (obj is Transform) { DestroyNow(((Component)obj).gameObject); return; }
			var comp = (Component)obj;
			if (comp is MonoBehaviour b)
			{
				Disable(b);
				if (b.awoken) Send(b, "OnDestroy");
				invokes.RemoveAll(i => i.owner == b);
			}
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		// ---------------------------------------------------------------- coroutines, Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.wait = co.routine.Current;
			co.frame = frame;
			if (co.wait is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
			if (co.wait is IEnumerator nested) co.wait = StartCoroutine(co.owner, nested);
		}

		internal static void StopCoroutine(Coroutine co)
		{
			if (co == null) return;
			co.done = true;
			coroutines.Remove(co);
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.Where(c => c.owner == owner).ToList()) StopCoroutine(co);
		}

		static void Resume(bool fixedStep)
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				bool ready = co.wait is WaitForFixedUpdate
					? fixedStep && frame > co.frame
					: !fixedStep && (co.wait is WaitForSeconds ? Time.now >= co.resumeAt - 1e-6
						: co.wait is Coroutine other ? other.done : frame > co.frame);
				if (ready) Step(co);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.now + time));
		/// <summary>A null method cancels every Invoke of the owner.</summary>
		internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

		// ---------------------------------------------------------------- the frame

		static IEnumerable<MonoBehaviour> Running() =>
			objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(Behaviours);

		/// <summary>One frame: 0.02 s of game time times Time.timeScale.</summary>
		public static void Frame()
		{
			frame++;
			Time.now += Time.deltaTime;
			RunStarts();
			if (Time.timeScale != 0)
			{
				// Exactly one fixed step runs per frame at the frame's scaled delta, where Unity
				// runs as many FixedUpdates of Time.fixedDeltaTime as the elapsed time holds,
				// which can be none or several.
				Update("FixedUpdate");
				Resume(true);
				foreach (var o in objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy))
				{
					var rb = o.GetComponent<Rigidbody>();
					// Bodies only move by velocity times delta, with no gravity, drag or
					// collision, unlike Unity's physics, so a velocity changes only when a script
					// sets it.
					if (rb != null && !rb.isKinematic) o.transform.position += rb.velocity * Time.deltaTime;
					var rb2 = o.GetComponent<Rigidbody2D>();
					if (rb2 != null && !rb2.isKinematic) o.transform.position += (Vector3)(rb2.velocity * Time.deltaTime);
				}
			}
			Update("Update");
			Resume(false);
			foreach (var i in invokes.Where(i => Time.now >= i.due - 1e-6).ToList())
			{
				invokes.Remove(i);
				if (i.owner) Send(i.owner, i.method);
			}
			DestroyDue();
			GUI.labels.Clear();
			Update("OnGUI");
			EndOfFrame();
		}

		static void DestroyDue()
		{
			foreach (var d in destroys.Where(d => Time.now >= d.due - 1e-6).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.target);
			}
		}

		/// <summary>Start runs once, before the component's first Update.</summary>
		static void RunStarts()
		{
			foreach (var b in Running())
				if (b.onEnabled && !b.started && !b.destroyed)
				{
					b.started = true;
					if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
				}
		}

		static void Update(string message)
		{
			foreach (var b in Running())
				if (b.started && b.onEnabled && !b.destroyed) Send(b, message);
		}

		/// <summary>A scene load asked for since the last frame happens now.</summary>
		public static void EndOfFrame()
		{
			while (pendingScene != null)
			{
				var name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		internal static void LoadScene(string name) => pendingScene = name;

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, saves PlayerPrefs and has the
		/// host build the scene; its objects get Awake and OnEnable once it is whole, then Start, as before
		/// the scene's first frame.</summary>
		public static void Load(string name)
		{
			foreach (var go in objects.ToList().Where(o => !o.destroyed && o.transform.parent == null && !o.keepOnLoad))
				DestroyNow(go);
			destroys.RemoveAll(d => !d.target);
			// PlayerPrefs are written on every load here; Unity writes them on quit or on an
			// explicit Save.
			PlayerPrefs.Save();
			SceneName = name;
			building = true;
			try { SceneBuilder?.Invoke(name); }
			finally { building = false; }
			var roots = objects.ToList().Where(o => o.transform.parent == null).ToList();
			foreach (var go in roots) ActiveChanged(go, false, false);
			foreach (var go in roots.Where(o => !o.keepOnLoad)) PlayOnAwake(go);
			if (!initialized) RuntimeInitialize();
			DestroyDue();
			RunStarts();
		}

		static bool initialized;

		/// <summary>Once, after the first scene has woken: the scripts' [RuntimeInitializeOnLoadMethod]s.</summary>
		static void RuntimeInitialize()
		{
			initialized = true;
			var scripts = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"));
			// Every marked method runs here after the first scene wakes, whatever load type the
			// attribute names, while Unity runs BeforeSceneLoad ones before the scene loads.
			foreach (var m in scripts.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
				if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) m.Invoke(null, null);
		}

		// ---------------------------------------------------------------- Instantiate

		/// <summary>Copies the object tree as Unity's serializer does: every component is made anew,
		/// then gets the original's public and [SerializeField] fields; references into the
		/// original's tree point into the clone's.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			var root = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var wasBuilding = building;
			building = true;
			GameObject clone;
			try
			{
				clone = CloneTree(root, null, map);
				clone.name = root.name + "(Clone)";
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				var t = clone.transform;
				t.localScale = root.transform.localScale;
				t.localPosition = position ?? root.transform.localPosition;
				t.localRotation = rotation ?? root.transform.localRotation;
			}
			finally { building = wasBuilding; }
			ActiveChanged(clone, false);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null)
			{
				go.transform.parent = parent;
				go.transform.localPosition = src.transform.localPosition;
				go.transform.localRotation = src.transform.localRotation;
				go.transform.localScale = src.transform.localScale;
			}
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
			}
			foreach (var child in src.transform.children.ToList())
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool Serialized(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Serialized))
					if (CanCopy(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool CanCopy(Type t) =>
			t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine"
			|| (t.IsArray && CanCopy(t.GetElementType()))
			|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && CanCopy(t.GetGenericArguments()[0]))
			|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface);

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList list when v.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(v.GetType());
					foreach (var item in list) copy.Add(CopyValue(item, map));
					return copy;
			}
			var type = v.GetType();
			if (type.IsPrimitive || type.IsEnum || type.Namespace == "UnityEngine") return v;
			var result = Activator.CreateInstance(type, true);
			CopyFields(v, result, type, map);
			return result;
		}
	}
}
