// Part of the stand-in for the Unity engine: EngineHost, the engine's main loop as the host (play/, tests) drives it:
// the scene's objects, scene loading, frames, timers, destroys, Instantiate's deep copy, reports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		// ---- what the host sees ----

		/// <summary>What a player would notice outside the scene: "OpenURL: url", "Quit", "Ad: ...", "Share: ...".</summary>
		public static readonly List<string> Reports = new List<string>();
		public static void Report(string what) { Reports.Add(what); }
		/// <summary>Debug.Log, print, and errors go here; null drops them.</summary>
		public static Action<string> Log;
		/// <summary>Exceptions thrown by game code in messages, coroutines and invokes (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		// ---- the scene ----

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Collider2D> colliders2D = new List<Collider2D>();
		internal static readonly List<Rigidbody2D> bodies2D = new List<Rigidbody2D>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		static readonly List<GameObject> assets = new List<GameObject>();

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		static Dictionary<long, (Collider2D a, Collider2D b)> contacts = new Dictionary<long, (Collider2D, Collider2D)>();
		static GameObject mouseTarget;

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int sceneIndex = -1;
		internal static string sceneName = "";
		static int pendingLoad = -1;

		internal static long step;          // frames begun
		internal static bool inFrame, inEndOfFrame;
		static int building;
		internal static bool Building { get { return building > 0; } }

		static EngineHost()
		{
			// Float texts and parses ("1.6", "0.05s") as on the phone, whatever this machine's culture.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>Drops every object, scene, timer, coroutine, input, PlayerPrefs in memory, report; time back to 0.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Concat(assets))
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			foreach (Component c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); behaviours.Clear(); colliders.Clear(); colliders2D.Clear();
			bodies2D.Clear(); cameras.Clear(); assets.Clear();
			foreach (Coroutine c in coroutines) c.Stop();
			coroutines.Clear(); timers.Clear(); destroyQueue.Clear(); contacts.Clear();
			mouseTarget = null;
			scenes.Clear(); sceneIndex = -1; sceneName = ""; pendingLoad = -1;
			step = 0; inFrame = false; inEndOfFrame = false; building = 0; background = false;
			Time.ResetAll(); Input.ResetAll(); PlayerPrefs.ResetAll();
			Reports.Clear(); Exceptions.Clear(); quitRequested = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			AndroidJavaClass.installedPackages.Clear();
		}

		/// <summary>Registers a scene by name; build order (Application.loadedLevel) = registration order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			int i = scenes.FindIndex(s => s.name == name);
			if (i >= 0) scenes[i] = (name, build);
			else scenes.Add((name, build));
		}
		internal static int SceneIndexOf(string name) { return scenes.FindIndex(s => s.name == name); }

		/// <summary>Loads now: destroys every object not kept by DontDestroyOnLoad, runs the builder, then Awakes
		/// every active component it made (creation order).</summary>
		public static void LoadScene(string name)
		{
			int i = SceneIndexOf(name);
			if (i < 0) throw new ArgumentException("Scene '" + name + "' is not registered");
			LoadSceneIndex(i);
		}

		internal static void QueueLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = index;
		}

		static void LoadSceneIndex(int index)
		{
			pendingLoad = -1;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.tr.parentT is null && !g.keepOnLoad) DestroyNow(g);
			Compact();
			sceneIndex = index;
			sceneName = scenes[index].name;
			int firstId = Object.LastId;
			building++;
			try { scenes[index].build(); }
			finally { building--; }
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && !mb.awoken && mb.go.activeInHierarchy && !mb.go.isAsset) AwakeBehaviour(mb);
			foreach (Component c in components.ToArray())
				if (c is Animator an && c.id > firstId && !c.destroyed && c.go.activeInHierarchy) an.OnBecameActive();
		}

		/// <summary>Marks root and its hierarchy as a prefab asset: out of the scene; Instantiate(root) makes live copies.</summary>
		public static GameObject Prefab(GameObject root)
		{
			MarkAsset(root);
			return root;
		}
		internal static void MarkAsset(GameObject root)
		{
			if (root.tr.parentT is null) assets.Add(root);
			SetAsset(root);
			Compact();
		}
		static void SetAsset(GameObject g)
		{
			g.isAsset = true;
			foreach (Transform c in g.tr.children) SetAsset(c.go);
		}

		/// <summary>All live scene GameObjects, inactive ones included, in creation order.</summary>
		public static List<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

		/// <summary>The app is in the background: frames run no script, only real time passes.</summary>
		static bool background;

		/// <summary>OnApplicationPause(paused) to every active and enabled script.</summary>
		public static void ApplicationPause(bool paused)
		{
			background = paused;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.awoken && mb.isActiveAndEnabled) Messages.Send(mb, "OnApplicationPause", paused, true);
		}

		// ---- frames ----

		/// <summary>One frame of 1/60 s (in the background, 1/60 s of real time only).</summary>
		public static void Frame()
		{
			if (background) { Time.realD += Time.Frame; return; }
			step++;
			inFrame = true;
			try
			{
				Input.BeginFrame();
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.started && Runs(mb)) { mb.started = true; Messages.Call(mb, "Start"); }
				MouseEvents();
				Pass("Update");
				foreach (Coroutine c in coroutines.ToArray()) if (c.ReadyInFrame()) c.Resume();
				RunTimers();
				MoveBodies();
				Triggers();
				inEndOfFrame = true;
				foreach (Coroutine c in coroutines.ToArray()) if (c.ReadyAtEndOfFrame()) c.Resume();
				inEndOfFrame = false;
				RunDestroys();
				if (pendingLoad >= 0) LoadSceneIndex(pendingLoad);
				Time.Advance();
				Compact();
			}
			finally
			{
				inFrame = false;
				inEndOfFrame = false;
			}
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.go.activeInHierarchy; }

		static void Pass(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Runs(mb)) Messages.Call(mb, message);
		}

		/// <summary>
		/// Only the left button's OnMouseDown and OnMouseUp are sent, and only 3D colliders are
		/// hit. Unity also sends OnMouseUpAsButton, OnMouseDrag, OnMouseEnter, OnMouseOver and
		/// OnMouseExit.
		/// </summary>
		static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0))
			{
				mouseTarget = null;
				foreach (Camera cam in cameras.Where(c => !c.destroyed && c.enabled && c.go.activeInHierarchy).OrderByDescending(c => c.depth).ToArray())
				{
					if (Physics.RaycastCore(cam.ScreenPointToRay(Input.mousePosition), float.PositiveInfinity, Physics.DefaultRaycastLayers, out RaycastHit hit))
					{
						mouseTarget = hit.collider.go;
						Deliver(mouseTarget, "OnMouseDown", null);
						break;
					}
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
				if (mouseTarget) Deliver(mouseTarget, "OnMouseUp", null);
				mouseTarget = null;
			}
		}

		static void Deliver(GameObject g, string message, object arg)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			Messages.SendToObject(g, message, arg);
		}

		/// <summary>
		/// Bodies only move by velocity times the frame's deltaTime. There is no gravity, no
		/// collision response and no fixed timestep, unlike Unity's 2D physics, which applies
		/// gravityScale and steps at the fixed timestep.
		/// </summary>
		static void MoveBodies()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody2D rb in bodies2D.ToArray())
			{
				if (rb.destroyed || !rb.go.activeInHierarchy) continue;
				if (rb.velocity.x != 0f || rb.velocity.y != 0f)
				{
					Vector3 p = rb.transform.position;
					rb.transform.position = new Vector3(p.x + rb.velocity.x * dt, p.y + rb.velocity.y * dt, p.z);
				}
			}
		}

		/// <summary>Pairs of active enabled 2D colliders that overlap, at least one a trigger: Enter, Stay, Exit to both.</summary>
		static void Triggers()
		{
			var live = colliders2D.Where(c => !c.destroyed && c.enabled && c.go.activeInHierarchy).ToArray();
			var shapes = live.Select(c => c.WorldShape()).ToArray();
			var now = new Dictionary<long, (Collider2D a, Collider2D b)>();
			for (int i = 0; i < live.Length; i++)
			{
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider2D a = live[i], b = live[j];
					// Any overlapping pair with a trigger counts, whatever the layers and even
					// with no Rigidbody2D. Unity sends 2D trigger messages only when at least one
					// of the two has a Rigidbody2D and the layer collision matrix lets the layers
					// meet.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (ReferenceEquals(a.go, b.go)) continue;
					if (!Shape2D.Overlap(shapes[i], shapes[j])) continue;
					if (a.id > b.id) { Collider2D t = a; a = b; b = t; }
					now[((long)a.id << 32) | (uint)b.id] = (a, b);
				}
			}
			var events = new List<(string msg, Collider2D a, Collider2D b)>();
			foreach (var kv in now) events.Add((contacts.ContainsKey(kv.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D", kv.Value.a, kv.Value.b));
			foreach (var kv in contacts) if (!now.ContainsKey(kv.Key)) events.Add(("OnTriggerExit2D", kv.Value.a, kv.Value.b));
			contacts = now;
			foreach (var e in events)
			{
				Deliver(e.a.go, e.msg, e.b);
				Deliver(e.b.go, e.msg, e.a);
			}
		}

		// ---- objects: creation, activation, destruction ----

		internal static void RegisterNew(GameObject g)
		{
			objects.Add(g);
			g.activeNotified = g.activeInHierarchy;
			RegisterComponent(g.tr);
		}

		static void RegisterComponent(Component c)
		{
			components.Add(c);
			switch (c)
			{
				case MonoBehaviour mb: behaviours.Add(mb); break;
				case Collider2D c2: colliders2D.Add(c2); break;
				case Collider c3: colliders.Add(c3); break;
				case Camera cam: cameras.Add(cam); break;
				case Rigidbody2D rb: bodies2D.Add(rb); break;
			}
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: " + type + " is not a component type");
			if (type == typeof(Transform)) return g.tr;
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.components.Add(c);
			if (!g.isAsset && !g.destroyed)
			{
				RegisterComponent(c);
				// Awake waits until the scene builder has finished. Unity runs Awake inside
				// AddComponent as soon as the component is added to an active object.
				if (building == 0 && c is MonoBehaviour mb && g.activeInHierarchy) AwakeBehaviour(mb);
			}
			return c;
		}

		static void AwakeBehaviour(MonoBehaviour mb)
		{
			mb.awoken = true;
			Messages.Call(mb, "Awake");
		}

		/// <summary>After activeSelf or the parent changed: Awake/OnEnable or OnDisable (and coroutines stopped) where the
		/// active-in-hierarchy state changed.</summary>
		internal static void RefreshActive(GameObject g)
		{
			bool now = g.activeInHierarchy;
			if (now != g.activeNotified)
			{
				g.activeNotified = now;
				if (!g.isAsset && !g.destroyed)
				{
					if (now) Activated(g);
					else Deactivated(g);
				}
			}
			foreach (Transform child in g.tr.children.ToArray()) RefreshActive(child.go);
		}

		/// <summary>
		/// Only Awake is sent here, and only to scripts not yet awoken. Unity also sends OnEnable
		/// to each enabled script when its object becomes active.
		/// </summary>
		static void Activated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!g.activeNotified) return;
				if (c.destroyed) continue;
				if (c is MonoBehaviour mb)
				{
					if (!mb.awoken && building == 0) AwakeBehaviour(mb);
				}
				else if (c is Animator an && building == 0) an.OnBecameActive();
			}
		}

		/// <summary>
		/// No OnDisable is sent here; Unity sends OnDisable to each enabled script when its object
		/// becomes inactive.
		/// </summary>
		static void Deactivated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour mb) StopCoroutines(mb);
				else if (c is AudioSource src) src.Stop();
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			destroyQueue.Add((obj, t > 0f ? Time.timeD + t : double.NegativeInfinity));
		}

		static void RunDestroys()
		{
			if (destroyQueue.Count == 0) return;
			var due = destroyQueue.Where(d => Time.timeD >= d.due - 1e-9).ToList();
			destroyQueue.RemoveAll(d => Time.timeD >= d.due - 1e-9);
			foreach (var d in due) DestroyNow(d.obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject g)
			{
				g.tr.parentT?.children.Remove(g.tr);
				g.tr.parentT = null;
				DestroyTree(g);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				Dying(c);
				c.go?.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			foreach (Transform child in g.tr.children.ToArray()) DestroyTree(child.go);
			foreach (Component c in g.components.ToArray()) Dying(c);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
		}

		/// <summary>
		/// Coroutines and Invoke timers are stopped, but no OnDestroy is sent, so a script's
		/// OnDestroy code never runs here. Unity calls OnDestroy on a destroyed script, including
		/// on scene loads.
		/// </summary>
		static void Dying(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			StopCoroutines(mb);
			CancelTimers(mb, null);
		}

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed || g.isAsset);
			components.RemoveAll(Gone);
			behaviours.RemoveAll(Gone);
			colliders.RemoveAll(Gone);
			colliders2D.RemoveAll(Gone);
			bodies2D.RemoveAll(Gone);
			cameras.RemoveAll(Gone);
			coroutines.RemoveAll(c => c.done);
			timers.RemoveAll(t => t.dead);
		}
		static bool Gone(Component c) { return c.destroyed || c.go is null || c.go.isAsset || c.go.destroyed; }

		// ---- coroutines and timers ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb.destroyed || mb.go is null || !mb.go.activeInHierarchy || mb.go.isAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(mb, routine);
			coroutines.Add(co);
			co.Resume();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, mb)) c.Stop();
		}

		sealed class Timer
		{
			public Component owner;
			public string name;
			public double due;
			public float rate;
			public bool repeat, dead;
			public long made;
			public Action action;
		}

		/// <summary>Invoke/InvokeRepeating (action null: the owner's method name) or an engine timer (action set).</summary>
		internal static void AddTimer(Component owner, string name, float delay, float rate, bool repeat, Action action)
		{
			timers.Add(new Timer { owner = owner, name = name, due = Time.timeD + delay, rate = rate, repeat = repeat, made = step, action = action });
		}
		internal static void CancelTimers(Component owner, string name)
		{
			foreach (Timer t in timers)
				if (ReferenceEquals(t.owner, owner) && t.action == null && (name == null || t.name == name)) t.dead = true;
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				int guard = 0;
				while (!t.dead && step > t.made && Time.timeD >= t.due - 1e-9 && guard++ < 1000)
				{
					if (t.owner.destroyed) { t.dead = true; break; }
					if (!t.repeat) t.dead = true;
					else t.due += t.rate > 0f ? t.rate : Time.timeD - t.due + 1e-6;
					if (t.action != null) Run(t.action);
					else if (t.owner is MonoBehaviour mb)
					{
						MethodInfo m = Messages.Find(mb.GetType(), t.name, 0);
						if (m != null) Messages.Invoke(mb, m, new object[0]);
						else Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + t.name + " couldn't be called.");
					}
					if (t.rate <= 0f) break;
				}
			}
		}

		static void Run(Action a)
		{
			try { a(); }
			catch (Exception e) { ReportException(e); }
		}

		internal static void ReportException(Exception e)
		{
			Exceptions.Add(e);
			Log?.Invoke("Exception: " + e);
		}

		// ---- Instantiate ----

		static readonly Assembly Engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>Deep copy of a GameObject (or of a component's GameObject) with children and components; fields
		/// pointing into the copied hierarchy point at the copies. Lists and arrays are copied.</summary>
		internal static Object Instantiate(Object original, bool hasPose, Vector3 pos, Quaternion rot)
		{
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src is null)
			{
				Object copy = original.CloneShallow();
				copy.id = Object.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			foreach (object o in map.Values.ToArray())
				if (o is Component c && !(c is Transform)) FixFields(c, map, 0);
			root.name = src.name + "(Clone)";
			Transform rt = root.tr, st = src.tr;
			if (hasPose) { rt.localPosition = pos; rt.localRotation = rot; }
			else { rt.localPosition = st.position; rt.localRotation = st.rotation; }

			Register(root, false);
			RefreshActive(root);
			return original is Component oc ? (Object)map[oc] : root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
			g.activeSelfFlag = src.activeSelfFlag;
			map[src] = g;
			g.tr.CopyLocal(src.tr);
			map[src.tr] = g.tr;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)c.CloneShallow();
				copy.id = Object.NewId();
				copy.destroyed = false;
				copy.go = g;
				copy.OnCloned();
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.tr.children)
			{
				GameObject cg = CloneTree(child.go, map);
				cg.tr.parentT = g.tr;
				g.tr.children.Add(cg.tr);
			}
			return g;
		}

		static void Register(GameObject g, bool asset)
		{
			g.isAsset = asset;
			g.activeNotified = false;
			if (!asset)
			{
				objects.Add(g);
				foreach (Component c in g.components) RegisterComponent(c);
			}
			foreach (Transform child in g.tr.children) Register(child.go, asset);
		}

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t.Assembly != Engine && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType && !f.FieldType.IsPointer && f.FieldType != typeof(string)) list.Add(f);
			found = list.ToArray();
			fieldCache[type] = found;
			return found;
		}

		static void FixFields(object obj, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				object v = f.GetValue(obj);
				if (v == null) continue;
				object nv = Remap(v, map, depth);
				if (!ReferenceEquals(nv, v)) f.SetValue(obj, nv);
			}
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object m) ? m : o;
				case string _: return v;
				case Array a:
					{
						var copy = (Array)a.Clone();
						if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
							for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
						return copy;
					}
				case Delegate d:
					{
						Delegate result = null;
						bool changed = false;
						foreach (Delegate part in d.GetInvocationList())
						{
							Delegate p = part;
							if (part.Target != null && map.TryGetValue(part.Target, out object nt))
							{
								p = Delegate.CreateDelegate(d.GetType(), nt, part.Method);
								changed = true;
							}
							result = Delegate.Combine(result, p);
						}
						return changed ? result : d;
					}
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var src = (IList)v;
				var copy = (IList)Activator.CreateInstance(type, src.Count);
				bool values = type.GetGenericArguments()[0].IsValueType;
				foreach (object e in src) copy.Add(values ? e : Remap(e, map, depth + 1));
				return copy;
			}
			if (depth < 8 && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != Engine && type.Assembly != typeof(object).Assembly)
			{
				object copy = memberwiseClone.Invoke(v, null);
				FixFields(copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}
}
