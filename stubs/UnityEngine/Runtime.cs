// Stand-in for the Unity player loop: keeps the scene, runs one frame at a time (Start, FixedUpdate,
// Update, Invoke, coroutines, animators, LateUpdate, destroys, scene load, quit) and sends messages
// by name, as Unity does. The host calls Frame; nothing here knows the game's classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		class Invocation
		{
			public MonoBehaviour mb;
			public string method;
			public float due;
			public float repeat;
			public bool cancelled;
		}

		class Routine
		{
			public MonoBehaviour mb;
			public IEnumerator e;
			public float resumeAt;
			public int minFrame;
		}

		public static bool HasQuit { get; private set; }

		static readonly List<GameObject> sceneRoots = new List<GameObject>();
		static readonly List<GameObject> keptRoots = new List<GameObject>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;
		static bool quitRequested;
		static string pendingScene;
		static float fixedTime;

		/// <summary>Every GameObject of the loaded scene, then those kept across loads, depth first.</summary>
		public static List<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in sceneRoots.Concat(keptRoots).ToList())
				Collect(root, all);
			return all;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, all);
		}

		/// <summary>Takes a GameObject the host made out of the scene: a prefab is never updated nor found.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			sceneRoots.Remove(go);
		}

		internal static void AddRoot(GameObject go)
		{
			if (!go.isPrefab && !keptRoots.Contains(go))
				sceneRoots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			sceneRoots.Remove(go);
			keptRoots.Remove(go);
		}

		static GameObject Root(GameObject go)
		{
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			return go;
		}

		internal static void Keep(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go == null)
				return;
			// This stub keeps the whole root even when obj sits under a parent; Unity's
			// DontDestroyOnLoad works only on root GameObjects.
			go = Root(go);
			if (sceneRoots.Remove(go))
				keptRoots.Add(go);
		}

		/// <summary>Awake for every component under go that is active and not yet awoken (deferred while a scene builds).</summary>
		internal static void Awaken(GameObject go)
		{
			if (loading || Root(go).isPrefab || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToList())
			{
				if (c.awoken || c.destroyed)
					continue;
				c.awoken = true;
				// Unity follows Awake with OnEnable on an enabled behaviour; this stub sends no
				// OnEnable.
				if (c is MonoBehaviour)
					Send(c, "Awake");
			}
			foreach (Transform child in go.transform.children.ToList())
				Awaken(child.gameObject);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, map);
			clone.name = src.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					Remap(c, map);
			Awaken(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.SetActive(src.activeSelf);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				// MemberwiseClone copies every field, non-serialized ones too, and the clone
				// shares the original's List and array instances unless Remap replaces one. Unity
				// copies only serialized fields, so the clone gets its own arrays and its other
				// fields keep their initial values.
				Component copy = (Component)c.Copy();
				copy.owner = go;
				copy.awoken = false;
				if (copy is MonoBehaviour mb)
					mb.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		/// <summary>A field of a clone that pointed into the original's tree points into the clone's.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					// This stub redirects only direct fields and Object arrays; Unity's
					// Instantiate also redirects references held in lists and in nested
					// serializable objects.
					if (v is Object o && map.TryGetValue(o, out Object n))
						f.SetValue(c, n);
					else if (v is Object[] arr && arr.Any(e => e != null && map.ContainsKey(e)))
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < arr.Length; i++)
							if (arr[i] != null && map.TryGetValue(arr[i], out Object m))
								copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj && !pendingDestroy.Contains(obj))
				pendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			foreach (Object obj in pendingDestroy.ToList())
			{
				if (obj is GameObject go)
				{
					if (go.transform.parent != null)
						go.transform.parent.children.Remove(go.transform);
					else
						RemoveRoot(go);
					// This stub sends no OnDisable or OnDestroy to what it destroys, here or on a
					// scene load; Unity sends OnDestroy to each destroyed behaviour.
					MarkDestroyed(go);
				}
				else if (obj is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			pendingDestroy.Clear();
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { mb = mb, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			foreach (Invocation inv in invokes)
				if (inv.mb == mb && (method == null || inv.method == method))
					inv.cancelled = true;
			invokes.RemoveAll(inv => inv.cancelled);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.OrderBy(i => i.due).ToList())
			{
				if (inv.cancelled || inv.due > Time.time)
					continue;
				if (!inv.mb)
				{
					inv.cancelled = true;
					continue;
				}
				if (inv.repeat < 0)
					inv.cancelled = true;
				else
					inv.due += inv.repeat;
				Send(inv.mb, inv.method);
			}
			invokes.RemoveAll(inv => inv.cancelled);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e)
		{
			Routine r = new Routine { mb = mb, e = e };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.e.MoveNext();
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("Exception: " + ex);
				more = false;
			}
			r.minFrame = Time.frameCount + 1;
			// In this stub any yielded value other than WaitForSeconds resumes next frame; in
			// Unity, yielding a Coroutine waits until that coroutine has finished.
			r.resumeAt = r.e.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			if (!more)
				routines.Remove(r);
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			routines.RemoveAll(r => r.mb == mb);
		}

		/// <summary>A coroutine stops when its object goes inactive.</summary>
		internal static void StopInactiveCoroutines()
		{
			routines.RemoveAll(r => !r.mb || !r.mb.gameObject.activeInHierarchy);
		}

		static void RunCoroutines()
		{
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r) || Time.frameCount < r.minFrame || Time.time < r.resumeAt)
					continue;
				if (!r.mb || !r.mb.gameObject.activeInHierarchy)
					routines.Remove(r);
				else
					Step(r);
			}
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
			methods[(type, name)] = m;
			return m;
		}

		/// <summary>Calls the named message on c if its class has it; an exception is printed and the frame goes on.</summary>
		internal static void Send(Component c, string name, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), name, args.Length);
			if (m == null)
				return;
			try
			{
				// A message method that returns IEnumerator, such as an IEnumerator Start, only
				// has its enumerator made and dropped here. Unity runs such a Start as a
				// coroutine.
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("Exception: " + e.InnerException);
			}
		}

		/// <summary>Calls the named method on every MonoBehaviour of go, as an animation event does.</summary>
		internal static void SendToAll(GameObject go, string name)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour && !c.destroyed)
					Send(c, name);
		}

		/// <summary>The components of type T on active GameObjects, in scene order.</summary>
		internal static List<T> Live<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t)
							list.Add(t);
			return list;
		}

		static void SendUpdates(string name)
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Send(mb, name);
		}

		/// <summary>One frame of 1/60 s, with the input the host set for it.</summary>
		public static void Frame()
		{
			Time.BeginFrame();
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (mb.started || !mb.enabled || mb.destroyed || !mb.gameObject.activeInHierarchy)
					continue;
				mb.started = true;
				Send(mb, "Start");
			}
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				SendUpdates("FixedUpdate");
			}
			SendUpdates("Update");
			RunInvokes();
			RunCoroutines();
			foreach (Animator a in Live<Animator>())
				if (a.enabled && !a.destroyed && a.gameObject.activeInHierarchy)
					a.Advance();
			SendUpdates("LateUpdate");
			ProcessDestroys();
			if (pendingScene != null)
				LoadScene();
			if (quitRequested && !HasQuit)
			{
				foreach (MonoBehaviour mb in Live<MonoBehaviour>())
					Send(mb, "OnApplicationQuit");
				HasQuit = true;
			}
			Input.EndFrame();
		}

		internal static void RequestLoad(string scene)
		{
			pendingScene = scene;
		}

		internal static void RequestQuit()
		{
			quitRequested = true;
		}

		static void LoadScene()
		{
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject root in sceneRoots.ToList())
				MarkDestroyed(root);
			sceneRoots.Clear();
			invokes.RemoveAll(inv => !inv.mb);
			routines.RemoveAll(r => !r.mb);
			loading = true;
			try
			{
				SceneManagement.SceneManager.Build(scene);
			}
			finally
			{
				loading = false;
			}
			Application.loadedLevelName = scene;
			foreach (GameObject root in sceneRoots.ToList())
				Awaken(root);
			int index = SceneManagement.SceneManager.IndexOf(scene);
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				Send(mb, "OnLevelWasLoaded", index);
			ProcessDestroys();
		}
	}
}
