// Stand-in for the Unity engine's player loop, scene loading, asset registry and Instantiate.
// Not Unity: the host (example/ or a test) registers scene builders and assets, loads a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		static float fixedTime;
		static string pendingLoad;
		internal static AsyncOperation pendingAsync;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();

		/// <summary>Name of the scene last loaded.</summary>
		public static string SceneName { get; private set; }
		/// <summary>Every error a script raised, in order (also written to the error output).</summary>
		public static readonly List<string> Errors = new List<string>();

		public static IEnumerable<GameObject> SceneObjects { get { return scene.ToArray(); } }

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Registers a prefab or other asset under a name for Resources.Load; it leaves the scene.</summary>
		public static T RegisterAsset<T>(string name, T asset) where T : Object
		{
			if (asset is GameObject g) MakeAsset(g);
			assets[name] = asset;
			return asset;
		}

		/// <summary>Takes a built object out of the scene: it becomes a prefab that only copies of run.</summary>
		public static GameObject MakeAsset(GameObject g)
		{
			foreach (GameObject o in Tree(g)) { o.isAsset = true; scene.Remove(o); }
			return g;
		}

		internal static Object FindAsset(string name)
		{
			Object found;
			return assets.TryGetValue(name, out found) ? found : null;
		}

		/// <summary>Runs a builder as a scene load does: Awake and OnEnable come once it has finished.</summary>
		public static void Build(Action builder)
		{
			building++;
			try { builder(); }
			finally { building--; }
			if (building == 0)
				foreach (GameObject g in scene.ToArray()) if (g.activeInHierarchy) Awaken(g);
		}

		internal static void Register(GameObject g) { scene.Add(g); }

		internal static void Added(Component c)
		{
			if (building == 0 && !c.go.isAsset && c.go.activeInHierarchy && c is MonoBehaviour mb) Awaken(mb);
		}

		internal static void Activated(GameObject g)
		{
			if (building > 0 || g.isAsset) return;
			foreach (GameObject o in Tree(g)) if (o.activeInHierarchy) Awaken(o);
		}

		static void Awaken(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb) Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Invoke(mb, "Awake");
			if (mb.enabled) Invoke(mb, "OnEnable");
		}

		static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform t in list[i].tr.children) list.Add(t.go);
			return list;
		}

		/// <summary>Loads a scene now: the old scene's objects go and the builder of that name runs.</summary>
		public static void LoadScene(string name)
		{
			Action builder;
			if (!builders.TryGetValue(name, out builder))
			{
				LogError("Scene '" + name + "' couldn't be loaded: no such scene is registered");
				return;
			}
			foreach (GameObject g in scene.ToArray()) DestroyNow(g);
			scene.Clear();
			coroutines.Clear();
			touching.Clear();
			toDestroy.Clear();
			SceneName = name;
			Build(builder);
		}

		internal static void RequestLoad(string name) { pendingLoad = name; }

		/// <summary>Empties the scene and the loop's state (the registries stay).</summary>
		public static void Reset()
		{
			foreach (GameObject g in scene.ToArray()) DestroyNow(g);
			scene.Clear(); coroutines.Clear(); touching.Clear(); toDestroy.Clear(); Errors.Clear();
			pendingLoad = null; pendingAsync = null; fixedTime = 0; SceneName = null;
			keysDown.Clear(); keysNext.Clear();
			Time.timeScale = 1; Time.frameCount = 0;
		}

		/// <summary>The key counts as pressed in the next frame.</summary>
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>One frame: Starts, fixed steps with 2D triggers, Update, coroutines, destroys, a pending load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			keysDown = keysNext;
			keysNext = new HashSet<KeyCode>();
			RunStarts();
			// Unity steps physics by real elapsed time, but here each frame adds Time.deltaTime:
			// 0.025 s at the default 40 frames and timeScale 1. With fixedDeltaTime 0.02 the
			// remainder goes 0.005, 0.01, 0.015, then 0.04 runs two steps, giving five
			// FixedUpdates every four frames.
			fixedTime += Time.deltaTime;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				RunStarts();
				CallAll("FixedUpdate");
				Physics();
			}
			RunStarts();
			CallAll("Update");
			StepCoroutines();
			ProcessDestroys();
			if (pendingAsync != null)
			{
				AsyncOperation op = pendingAsync;
				if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.1f);
				else if (op.allowSceneActivation)
				{
					pendingAsync = null;
					LoadScene(op.sceneName);
					op.progress = 1;
					op.isDone = true;
				}
			}
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject g in scene.ToArray())
			{
				if (g.pendingDestroy || g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && !mb.pendingDestroy) yield return mb;
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in new List<MonoBehaviour>(Live()))
			{
				if (mb.started || !mb.awoken) continue;
				mb.started = true;
				Invoke(mb, "Start");
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in new List<MonoBehaviour>(Live()))
				if (mb.started && !mb.pendingDestroy && mb.go.activeInHierarchy && !mb.go.pendingDestroy) Invoke(mb, method);
		}

		static void Physics()
		{
			List<BoxCollider2D> cols = new List<BoxCollider2D>();
			foreach (GameObject g in scene.ToArray())
				if (!g.pendingDestroy && g.activeInHierarchy)
					foreach (BoxCollider2D c in g.GetComponents<BoxCollider2D>()) if (c.enabled) cols.Add(c);
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					BoxCollider2D a = cols[i], b = cols[j];
					// Unity reports triggers only when a collider is marked as a trigger and a
					// Rigidbody2D is involved. Here any two overlapping enabled boxes on different
					// objects get OnTriggerEnter2D, then OnTriggerStay2D each step, and no
					// OnTriggerExit2D is sent when they part.
					if (a.go == b.go || !a.Overlaps(b)) continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Tell(a, b, message);
					Tell(b, a, message);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell(BoxCollider2D self, BoxCollider2D other, string message)
		{
			if (self.go.pendingDestroy || other.go.pendingDestroy || self.destroyed) return;
			foreach (Component c in self.go.components.ToArray())
				if (c is MonoBehaviour mb && mb.enabled && !mb.pendingDestroy) Invoke(mb, message, other);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (Step(co)) coroutines.Add(co);
			return co;
		}

		static bool Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) return false;
				co.waitFor = co.routine.Current;
				return true;
			}
			catch (Exception e) { LogError(e.ToString()); return false; }
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				// Unity also stops a script's coroutines when its object is deactivated. Here only
				// a destroyed owner ends them, and any yielded value other than an unfinished
				// AsyncOperation resumes on the next frame.
				if (co.owner == null) { coroutines.Remove(co); continue; }
				if (co.waitFor is AsyncOperation op && !op.isDone) continue;
				if (!Step(co)) coroutines.Remove(co);
			}
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			toDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			Object[] list = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object o in list)
			{
				if (o is GameObject g) DestroyNow(g);
				else if (o is Component c && c.go != null) { c.go.components.Remove(c); c.destroyed = true; }
				else o.destroyed = true;
			}
		}

		/// <summary>
		/// Unity calls OnDestroy on the scripts it destroys. Neither this method nor
		/// ProcessDestroys sends OnDestroy or OnDisable.
		/// </summary>
		static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			List<GameObject> tree = Tree(g);
			g.tr.Attach(null);
			foreach (GameObject o in tree)
			{
				o.destroyed = true;
				scene.Remove(o);
				foreach (Component c in o.components) c.destroyed = true;
			}
		}

		/// <summary>Deep copy of a GameObject (or of a component's object) with the copy's inner references pointed at the copies.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.go;
			if (source == null) throw new ArgumentException("Only GameObjects and components can be instantiated here.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			if (position.HasValue) copy.tr.position = position.Value;
			if (rotation.HasValue) copy.tr.rotation = rotation.Value;
			if (building == 0)
				foreach (GameObject o in Tree(copy)) if (o.activeInHierarchy) Awaken(o);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.SetActiveQuiet(src.activeSelf);
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.Attach(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.tr.children.ToArray()) CopyTree(child.go, g.tr, map);
			return g;
		}

		static readonly Assembly stubs = typeof(PlayerLoop).Assembly;

		/// <summary>Copies what Unity serializes: public fields, and the stand-ins' own state.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Private fields of the game's own scripts keep their default values in a
					// copy. Unity would also copy private fields marked SerializeField.
					if (!f.IsPublic && t.Assembly != stubs) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Calls a script's method by name (private ones too, the most derived first); errors are logged.</summary>
		internal static object Invoke(MonoBehaviour target, string name, object arg = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogError(target.GetType().Name + "." + name + ": " + e.InnerException); }
			return null;
		}

		static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				if (found != null) break;
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static void LogError(string message)
		{
			Errors.Add(message);
			Console.Error.WriteLine("error: " + message);
		}
	}
}
