// The runtime of the Unity engine stand-in: it keeps the scene's objects, sends the engine's
// messages by name, runs the simulated clock with its invokes and coroutines, loads scenes and
// takes the host's input and contacts. A host (example/) registers the scenes and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Object = UnityEngine.Object;

namespace Stubs
{
	public static class Engine
	{
		/// <summary>Seconds of one frame; every frame is also one fixed step.</summary>
		public const float FixedStep = 0.02f;

		internal static double time;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> toDestroy = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
		static readonly SortedDictionary<int, (string name, Action build)> scenes = new SortedDictionary<int, (string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<GameObject> building;
		static int pendingScene = -1;

		public static readonly List<string> Log = new List<string>();
		public static Action<string> Output;
		public static string PersistentDataPath = ".";
		public static bool IsMobilePlatform;
		public static bool QuitRequested;
		public static string SceneName = "";
		public static int SceneBuildIndex = -1;

		class Invocation { public MonoBehaviour target; public string method; public double due; public float rate; }

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; }

		// ---------------------------------------------------------------- host side

		/// <summary>Forgets every object, scene, invoke and setting, as a fresh start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); toDestroy.Clear(); invokes.Clear(); routines.Clear(); contacts.Clear(); scenes.Clear();
			keysDown.Clear(); touches.Clear(); Log.Clear();
			building = null; pendingScene = -1; time = 0; Time.timeScale = 1f;
			QuitRequested = false; IsMobilePlatform = false; SceneName = ""; SceneBuildIndex = -1;
			// A fixed seed of 1 makes every run draw the same numbers; Unity seeds its generator
			// differently on each start.
			UnityEngine.Random.source = new System.Random(1);
			Local.user = new Local();
			Local.ReportedProgress.Clear();
			Local.ReportedScores.Clear();
			Everyplay.Reset();
		}

		public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }

		/// <summary>Loads a scene now, as the engine does at start with scene 0.</summary>
		public static void LoadScene(int buildIndex)
		{
			RequestScene(buildIndex);
			EndOfFrame();
		}

		/// <summary>Takes an object out of the scene as a prefab: never found, never sent messages.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				t.owner.isPrefab = true;
				objects.Remove(t.owner);
				building?.Remove(t.owner);
			}
			return go;
		}

		/// <summary>Runs whole frames until the given simulated seconds have passed.</summary>
		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / FixedStep);
			bool loaded = false;
			for (int i = 0; i < frames; i++) loaded = Frame();
			if (loaded) Frame();
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>A touch that began is held, as Stationary, until it ends at the same place.</summary>
		public static void AddTouch(Vector2 position, TouchPhase phase)
		{
			touches.RemoveAll(t => t.position.Equals(position));
			touches.Add(new Touch { position = position, phase = phase });
		}

		/// <summary>A collision that starts now and stays each fixed step until Exit.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			StartScripts();
			contacts.Add((a, b));
			Contact(a, b, "OnCollisionEnter2D");
		}

		public static void Trigger(GameObject a, GameObject b)
		{
			StartScripts();
			Contact(a, b, "OnTriggerEnter2D");
		}

		public static void Exit(GameObject a, GameObject b)
		{
			StartScripts();
			contacts.RemoveAll(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
			// Both exit messages go out whatever started the contact; Unity sends
			// OnCollisionExit2D only for a collision and OnTriggerExit2D only for a trigger.
			Contact(a, b, "OnCollisionExit2D");
			Contact(a, b, "OnTriggerExit2D");
		}

		/// <summary>
		/// The contact message to each object with the other: a Collision2D for collisions, the
		/// other's Collider2D for triggers.
		/// </summary>
		static void Contact(GameObject a, GameObject b, string method)
		{
			bool trigger = method.StartsWith("OnTrigger");
			Send(a, method, trigger ? b.GetComponent<Collider2D>() : new Collision2D(b), true);
			Send(b, method, trigger ? a.GetComponent<Collider2D>() : new Collision2D(a), true);
		}

		/// <summary>OnApplicationQuit to every active object.</summary>
		public static void Quit()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy) Send(go, "OnApplicationQuit", null, false);
			}
		}

		/// <summary>A message to the object's scripts, such as a mouse press; false when none has it.</summary>
		public static bool Send(GameObject go, string method) { return Send(go, method, null, false); }

		/// <summary>
		/// Any object by name or path, inactive ones too; a path that ends in #N gives the N-th
		/// match, counting from 1 in the order made.
		/// </summary>
		public static GameObject FindAny(string path)
		{
			int mark = path.LastIndexOf('#');
			int n;
			if (mark < 0 || !int.TryParse(path.Substring(mark + 1), out n)) return Find(path, true);
			return Matches(path.Substring(0, mark), true).Skip(n - 1).FirstOrDefault();
		}

		// ---------------------------------------------------------------- frames

		/// <summary>One frame; true when it ended by loading a scene.</summary>
		public static bool Frame()
		{
			StartScripts();
			time += Time.deltaTime;
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs exactly once per frame here, while Unity runs it zero or more
				// times per frame, as often as its fixed time step fits into the time that has
				// passed.
				Each("FixedUpdate");
				foreach (Rigidbody2D body in objects.ToArray().SelectMany(o => o.components.OfType<Rigidbody2D>()).ToArray())
				{
					if (Alive(body)) body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
				}
				contacts.RemoveAll(c => !c.a.activeInHierarchy || !c.b.activeInHierarchy);
				foreach ((GameObject a, GameObject b) in contacts.ToArray()) Contact(a, b, "OnCollisionStay2D");
			}
			Each("Update");

			foreach (Invocation call in invokes.ToArray())
			{
				while (invokes.Contains(call) && call.due <= time)
				{
					if (call.rate > 0) call.due += call.rate; else invokes.Remove(call);
					Call(call.target, call.method, null, false);
				}
			}

			foreach (Routine routine in routines.ToArray())
			{
				if (routine.resumeAt <= time && routines.Contains(routine)) Resume(routine);
			}

			keysDown.Clear();
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary };
			return EndOfFrame();
		}

		/// <summary>Start for every awake script that has not started; scripts made by a Start start too.</summary>
		static void StartScripts()
		{
			bool starting = true;
			while (starting)
			{
				starting = false;
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.awoken && !b.started && Alive(b))
					{
						b.started = true;
						starting = true;
						Call(b, "Start", null, false);
					}
				}
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && Alive(b)) Call(b, message, null, false);
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool Alive(Component c) { return !c.destroyed && c.owner.activeInHierarchy; }

		/// <summary>Destroys what was marked this frame, then builds a requested scene.</summary>
		static bool EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				GameObject go = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(go);
			}

			if (pendingScene < 0) return false;
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parentTransform == null && !go.kept) DestroyNow(go);
			}

			SceneName = scenes[index].name;
			SceneBuildIndex = index;
			Write("[scene] " + SceneName + " (" + index + ")");
			building = new List<GameObject>();
			scenes[index].build();
			List<GameObject> built = building;
			building = null;
			foreach (GameObject go in built)
			{
				if (go.activeInHierarchy) Wake(go);
			}
			return true;
		}

		// ---------------------------------------------------------------- objects

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			building?.Add(go);
		}

		internal static void Attach(GameObject go, Component component)
		{
			component.owner = go;
			if (component is MonoBehaviour)
			{
				// The engine's serializer leaves a script's public strings empty, never null.
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (field.FieldType == typeof(string) && field.GetValue(component) == null) field.SetValue(component, "");
				}
			}
			go.components.Add(component);
			if (!go.isPrefab && building == null && go.activeInHierarchy) Wake(go);
		}

		/// <summary>Awake then OnEnable, once, for each script of an object that is now active.</summary>
		static void Wake(GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.awoken || b.destroyed) continue;
				b.awoken = true;
				Call(b, "Awake", null, false);
				Call(b, "OnEnable", null, false);
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.selfActive == value) return;
			GameObject[] tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.owner).ToArray();
			bool[] before = tree.Select(o => o.activeInHierarchy).ToArray();
			go.selfActive = value;
			for (int i = 0; i < tree.Length; i++)
			{
				GameObject o = tree[i];
				bool now = o.activeInHierarchy;
				if (before[i] == now || o.isPrefab || building != null) continue;
				if (now)
				{
					foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
					{
						if (b.awoken) Call(b, "OnEnable", null, false);
					}
					Wake(o);
				}
				else
				{
					// The body leaves the simulation and comes back at rest.
					Rigidbody2D body = o.GetComponent<Rigidbody2D>();
					if (body != null) body.velocity = Vector2.zero;
					Disable(o);
				}
			}
		}

		/// <summary>An object going inactive: its coroutines stop and its scripts get OnDisable.</summary>
		static void Disable(GameObject o)
		{
			routines.RemoveAll(r => r.owner.owner == o);
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) Call(b, "OnDisable", null, false);
		}

		internal static void Keep(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.owner;
			while (go.transform.parentTransform != null) go = go.transform.parentTransform.owner;
			// A child passed in keeps its whole root across scene loads; in Unity only root
			// objects can be kept that way, and for a child it logs a warning instead.
			go.kept = true;
		}

		internal static void DestroyLater(Object obj)
		{
			if (ReferenceEquals(obj, null)) return;
			// A component is only flagged destroyed, at once and with no OnDisable or OnDestroy;
			// Unity removes it at the end of the frame and sends both.
			if (obj is GameObject go) { if (!toDestroy.Contains(go)) toDestroy.Add(go); }
			else obj.destroyed = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null) { obj.destroyed = true; return; }
			GameObject[] tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.owner).ToArray();
			foreach (GameObject o in tree)
			{
				if (o.activeInHierarchy && !o.isPrefab) Disable(o);
			}
			// No script gets OnDestroy here; Unity sends it to each script of a destroyed object
			// that had been active.
			foreach (GameObject o in tree)
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
				objects.Remove(o);
				invokes.RemoveAll(i => i.target.owner == o);
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		/// <summary>
		/// Copies an object with its children and components: public fields of scripts, all fields
		/// of the engine's own components; references inside the copied tree point at the copy.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).owner;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(source, null, map, made);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (GameObject go in made)
			{
				foreach (Component c in go.components.Skip(1)) Remap(c, map);
			}
			foreach (GameObject go in made)
			{
				if (building == null && go.activeInHierarchy) Wake(go);
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, selfActive = source.selfActive };
			map[source] = go;
			map[source.transform] = go.transform;
			made.Add(go);
			if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
			go.transform.localPosition = source.transform.localPosition;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.owner = go;
				bool engineType = c.GetType().Assembly == typeof(Engine).Assembly;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					BindingFlags flags = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | (engineType ? BindingFlags.NonPublic : 0);
					// Only a script's public fields are copied, and readonly ones are skipped;
					// Unity also copies private fields marked SerializeField.
					foreach (FieldInfo f in t.GetFields(flags))
					{
						if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						{
							object list = f.GetValue(c);
							f.SetValue(n, list == null ? null : Activator.CreateInstance(f.FieldType, list));
						}
						else if (f.FieldType.IsArray && f.GetValue(c) is Array array) f.SetValue(n, array.Clone());
						else if (f.FieldType == typeof(Material)) f.SetValue(n, ((Material)f.GetValue(c))?.Copy());
						else if (!f.IsInitOnly) f.SetValue(n, f.GetValue(c));
					}
				}
				map[c] = n;
				go.components.Add(n);
			}
			foreach (Transform child in source.transform.children) CopyTree(child.owner, go.transform, map, made);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic))
				{
					Object mapped;
					if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object value && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
				}
			}
		}

		internal static GameObject Find(string path, bool includeInactive) { return Matches(path, includeInactive).FirstOrDefault(); }

		static IEnumerable<GameObject> Matches(string path, bool includeInactive)
		{
			string[] names = path.Split('/');
			foreach (GameObject go in objects)
			{
				if (go.destroyed || go.name != names[names.Length - 1] || (!includeInactive && !go.activeInHierarchy)) continue;
				Transform t = go.transform;
				int i = names.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parentTransform;
					if (t == null || t.name != names[i]) break;
				}
				if (i < 0) yield return go;
			}
		}

		internal static GameObject[] FindWithTag(string tag)
		{
			// A tag that no object has gives an empty array here, whereas Unity throws for a tag
			// that is not defined in its tag list.
			return objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		internal static Transform ColliderAt(Vector2 point)
		{
			Transform best = null;
			float bestDistance = float.MaxValue;
			foreach (GameObject go in objects)
			{
				if (!go.activeInHierarchy || go.GetComponent<Collider2D>() == null) continue;
				Vector3 p = go.transform.position;
				Vector3 s = go.transform.localScale;
				float dx = Math.Abs(point.x - p.x), dy = Math.Abs(point.y - p.y);
				if (dx <= Math.Abs(s.x) / 2 && dy <= Math.Abs(s.y) / 2 && dx + dy < bestDistance)
				{
					best = go.transform;
					bestDistance = dx + dy;
				}
			}
			return best;
		}

		internal static Camera MainCamera()
		{
			GameObject go = objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy);
			return go?.GetComponent<Camera>();
		}

		// ---------------------------------------------------------------- messages and time

		internal static void SendMessage(GameObject go, string method, object value, bool hasValue)
		{
			if (!Send(go, method, value, hasValue)) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static bool Send(GameObject go, string method, object value, bool hasValue)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				received |= Call(b, method, value, hasValue);
			}
			return received;
		}

		static bool Call(MonoBehaviour target, string method, object value, bool hasValue)
		{
			if (target.destroyed) return false;
			MethodInfo info;
			(Type, string) key = (target.GetType(), method);
			if (!methods.TryGetValue(key, out info))
			{
				info = null;
				for (Type t = target.GetType(); t != typeof(MonoBehaviour) && info == null; t = t.BaseType)
				{
					info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
				}
				methods[key] = info;
			}
			if (info == null) return false;
			try
			{
				object result = info.Invoke(target, info.GetParameters().Length == 1 ? new[] { hasValue ? value : null } : null);
				if (result is IEnumerator routine) StartCoroutine(target, routine);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Write("Exception: " + inner.GetType().Name + ": " + inner.Message + " in " + target.GetType().Name + "." + method);
			}
			return true;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { target = target, method = method, due = time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}

		/// <summary>Runs the routine up to its first yield now, as the engine does.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Resume(routine);
			return new Coroutine();
		}

		static void Resume(Routine routine)
		{
			bool more;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Write("Exception: " + e.GetType().Name + ": " + e.Message + " in a coroutine of " + routine.owner.GetType().Name);
				more = false;
			}
			if (!more) { routines.Remove(routine); return; }
			// Only WaitForSeconds delays a routine; any other yielded value, a nested IEnumerator
			// or Coroutine included, resumes it next frame, whereas Unity waits for that routine
			// to finish.
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = time + (wait != null ? wait.seconds : 0) - 1e-9;
		}

		// ---------------------------------------------------------------- scenes and log

		internal static void RequestScene(int buildIndex)
		{
			if (!scenes.ContainsKey(buildIndex))
			{
				Debug.LogError("Scene " + buildIndex + " couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingScene = buildIndex;
		}

		internal static int SceneIndex(string name)
		{
			foreach (KeyValuePair<int, (string name, Action build)> scene in scenes)
			{
				if (scene.Value.name == name) return scene.Key;
			}
			return -1;
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			Output?.Invoke(line);
		}
	}
}
