// Stand-in for the Unity player loop: object registry, script messages, coroutines, frames,
// scene loads, Instantiate and Destroy. The host (example or tests) drives it through the public
// members of Engine; the scripts reach it only through the Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds the named scene (called inside a load, before any Awake).</summary>
		public static Action<string> SceneBuilder;
		public static float FrameTime = 1f / 60f;
		public static int ScreenWidth = 480, ScreenHeight = 800;
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();

		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<Action> nextFrame = new List<Action>();
		static List<GameObject> pendingActivation;
		static string pendingLoad;
		static AsyncOperation pendingAsync;
		static float fixedAccumulator;
		internal static string sceneName = "";
		internal static System.Random random = new System.Random(1);
		internal static Touch[] touches = new Touch[0];
		internal static bool mouseHeld, mouseUp;
		internal static Vector3 mousePosition;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<string> guiClicks = new HashSet<string>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>Forgets every object, coroutine, waiting answer and input; PlayerPrefs stay.
		/// Live scripts get OnDisable first, as when the player quits, so none stays hooked to a
		/// plug-in's events.</summary>
		public static void Reset(int seed = 1)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.destroyed)
				{
					b.live = false;
					Call(b, "OnDisable", null, true);
				}
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear(); nextFrame.Clear();
			pendingActivation = null; pendingLoad = null; pendingAsync = null;
			Time.time = Time.realtimeSinceStartup = fixedAccumulator = 0; Time.frameCount = 0; Time.timeScale = 1;
			sceneName = ""; random = new System.Random(seed);
			touches = new Touch[0]; mouseHeld = mouseUp = false; keysDown.Clear(); guiClicks.Clear();
			OpenedUrls.Clear(); Errors.Clear();
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>Loads the named scene at once (the start of the game).</summary>
		public static void Boot(string scene, int seed = 1) { Reset(seed); LoadNow(scene); }

		/// <summary>Builds objects as a scene's part: no Awake until the action returns.</summary>
		public static void Build(Action build)
		{
			List<GameObject> outer = pendingActivation;
			pendingActivation = new List<GameObject>();
			List<GameObject> made = pendingActivation;
			try { build(); }
			finally { pendingActivation = outer; }
			foreach (GameObject go in made)
				if (!go.destroyed && !go.asset && (go.transform.parent == null || !made.Contains(go.transform.parent.gameObject)))
					Activate(go);
		}

		/// <summary>Makes an object a prefab: a template outside every scene.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Hierarchy(go))
			{
				g.asset = true;
				objects.Remove(g);
			}
			return go;
		}

		public static void Touch(TouchPhase phase, Vector2 position) { touches = new[] { new Touch { phase = phase, position = position } }; }
		public static void Mouse(bool held, bool up, Vector3 position) { mouseHeld = held; mouseUp = up; mousePosition = position; }
		public static void Key(KeyCode key) { keysDown.Add(key); }
		public static void ClickGui(string label) { guiClicks.Add(label); }

		/// <summary>Sends a message to every behaviour of every active object.</summary>
		public static void Broadcast(string message, object arg)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					SendMessage(go, message, arg);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		/// <summary>Runs frames until the condition holds; false if it never did.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				Frame();
				if (WWW.Pending())
					System.Threading.Thread.Sleep(2);
			}
			return condition();
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Advances by the fixed FrameTime each frame, not by the wall clock as Unity's
			// realtimeSinceStartup does.
			Time.realtimeSinceStartup += FrameTime;
			float delta = FrameTime * Time.timeScale;
			fixedAccumulator += delta;
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				ForLive("FixedUpdate");
				Physics.Step();
				Resume(w => w is WaitForFixedUpdate);
			}
			Time.deltaTime = delta;
			Time.time += delta;
			List<Action> due = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action action in due)
				try { action(); }
				catch (Exception e) { Debug.LogException(e); }
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started)
				{
					b.started = true;
					Call(b, "Start", null, true);
				}
			ForLive("Update");
			Resume(w => !(w is WaitForFixedUpdate) && !(w is WaitForEndOfFrame));
			ForLive("LateUpdate");
			// Each live script gets OnGUI once a frame, and the host's clicks are dropped right
			// after; Unity calls OnGUI several times a frame, once for each GUI event.
			ForLive("OnGUI");
			guiClicks.Clear();
			Resume(w => w is WaitForEndOfFrame);
			float now = Time.time;
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= now)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			// Touches, key presses and the mouse release last one frame here; in Unity a held
			// finger stays in Input.touches every frame until it ends, so the host must feed it
			// again each frame.
			touches = new Touch[0]; mouseUp = false; keysDown.Clear();
			if (pendingAsync != null)
			{
				// Progress is a ramp of 0.1 a frame, capped at 0.9, and the scene then loads at
				// once; in Unity the progress follows the real loading work.
				pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.1f);
				if (pendingAsync.progress >= 0.9f)
				{
					AsyncOperation op = pendingAsync;
					pendingAsync = null;
					LoadNow(op.scene);
					op.progress = 1; op.isDone = true;
				}
			}
			if (pendingLoad != null)
			{
				string scene = pendingLoad;
				pendingLoad = null;
				LoadNow(scene);
			}
		}

		/// <summary>Runs a plug-in's answer on the next frame, before Start and Update, as the
		/// answer to a call reaches the scripts in Unity.</summary>
		internal static void NextFrame(Action answer) { nextFrame.Add(answer); }

		static void ForLive(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started)
					Call(b, message, null, true);
		}

		// ---- scenes ----

		internal static void LoadLevel(string scene) { pendingLoad = scene; }

		internal static AsyncOperation LoadLevelAsync(string scene)
		{
			pendingAsync = new AsyncOperation { scene = scene };
			return pendingAsync;
		}

		static void LoadNow(string scene)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept)
					DestroyNow(go);
			sceneName = scene;
			Build(() => SceneBuilder?.Invoke(scene));
		}

		// ---- registry and activation ----

		internal static List<GameObject> Objects() { return objects; }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (pendingActivation != null)
				pendingActivation.Add(go);
		}

		static bool Suspended(GameObject go) { return go.asset || (pendingActivation != null && pendingActivation.Contains(go.transform.Root())); }

		internal static List<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> all = new List<GameObject> { root };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform child in all[i].transform.children)
					all.Add(child.gameObject);
			return all;
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (Suspended(go))
				return;
			if (!wasActive && go.activeInHierarchy)
				Activate(go);
			else if (wasActive && !go.activeInHierarchy)
				Deactivate(go);
		}

		static void Activate(GameObject root)
		{
			foreach (GameObject go in Hierarchy(root))
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour b)
							Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				behaviours.Add(b);
				Call(b, "Awake", null, true);
			}
			if (b.isEnabled && !b.live && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				Call(b, "OnEnable", null, true);
			}
		}

		static void Deactivate(GameObject root)
		{
			List<GameObject> all = Hierarchy(root);
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.live)
					{
						b.live = false;
						Call(b, "OnDisable", null, true);
					}
			StopCoroutines(c => all.Contains(c.owner.gameObject));
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour m) || Suspended(b.gameObject) || !b.gameObject.activeInHierarchy)
				return;
			if (m.isEnabled)
				Wake(m);
			else if (m.live)
			{
				m.live = false;
				Call(m, "OnDisable", null, true);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			// As Unity's serializer does, a script's serialized list fields (of objects, values or
			// serializable classes) start empty, not null.
			if (type.Assembly != typeof(Engine).Assembly)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null
						&& f.FieldType.GetGenericArguments()[0] is Type e && (typeof(Object).IsAssignableFrom(e) || e.IsPrimitive || e.IsEnum || e == typeof(string) || e.Assembly == typeof(Engine).Assembly || (e.IsSerializable && !e.FullName.StartsWith("System"))))
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
			go.Attach(c);
			if (c is MonoBehaviour b && !Suspended(go) && go.activeInHierarchy)
				Wake(b);
			return c;
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			if (!typeCache.TryGetValue(name, out Type t))
				typeCache[name] = t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
			return t;
		}

		// ---- messages ----

		internal static void SendMessage(GameObject go, string message, object arg)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
					Call(b, message, arg, true);
		}

		/// <summary>Calls a script method by name whatever its access; one returning an
		/// IEnumerator is started as a coroutine when startRoutine is set.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg, bool startRoutine)
		{
			MethodInfo m = Method(b.GetType(), name, arg != null);
			if (m == null)
				return null;
			object result = null;
			try
			{
				result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			if (startRoutine && result is IEnumerator routine)
				StartCoroutine(b, routine, name);
			return result;
		}

		static MethodInfo Method(Type type, string name, bool hasArg)
		{
			string key = type.FullName + ":" + name + hasArg;
			if (!methodCache.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || (m.GetParameters().Length == 1) == hasArg))
							found = m;
				methodCache[key] = found;
			}
			return found;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more = false;
			c.steppedFrame = Time.frameCount;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
			}
			else
			{
				c.waitingOn = c.routine.Current;
				if (c.waitingOn is WaitForSeconds w)
					c.resumeAt = Time.time + w.seconds;
			}
		}

		static void Resume(Func<object, bool> kind)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c) || !kind(c.waitingOn) || (c.steppedFrame == Time.frameCount && !(c.waitingOn is WaitForEndOfFrame)))
					continue;
				object w = c.waitingOn;
				bool ready = w is WaitForSeconds ? Time.time >= c.resumeAt
					: w is Coroutine inner ? inner.done
					: w is WWW www ? www.isDone
					: w is AsyncOperation op ? op.isDone
					: true;
				if (ready)
					Step(c);
			}
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (match(c))
				{
					c.done = true;
					coroutines.Remove(c);
				}
		}

		// ---- Destroy and Instantiate ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj != null)
				doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		/// <summary>
		/// Nothing here sends OnDestroy to the scripts being removed, whereas Unity calls OnDestroy
		/// on the destroyed scripts that had been awoken.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy)
					Deactivate(go);
				List<GameObject> all = Hierarchy(go);
				go.transform.Detach();
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour b)
							behaviours.Remove(b);
					}
				}
			}
			else if (obj is Component c && !(obj is Transform))
			{
				if (c is MonoBehaviour b)
				{
					if (b.live)
					{
						b.live = false;
						Call(b, "OnDisable", null, true);
					}
					behaviours.Remove(b);
					StopCoroutines(r => r.owner == b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneObject(source, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, pair.Value, from.GetType(), map);
			if (position.HasValue)
				clone.transform.position = position.Value;
			if (rotation.HasValue)
				clone.transform.rotation = rotation.Value;
			foreach (GameObject g in Hierarchy(clone))
				Register(g);
			if (!Suspended(clone) && clone.activeInHierarchy)
				Activate(clone);
			return map[original] as Object;
		}

		static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			Transform from = source.transform, to = copy.transform;
			map[from] = to;
			to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component made = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(made);
					map[c] = made;
					if (c is Behaviour b)
						((Behaviour)made).isEnabled = b.isEnabled;
				}
			foreach (Transform child in from.children)
				CloneObject(child.gameObject, map).transform.SetParentRaw(to);
			return copy;
		}

		/// <summary>Copies what the engine would: a script's serialized fields (public or
		/// [SerializeField]), and the whole state of a stand-in component.</summary>
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			bool whole = type.Assembly == typeof(Engine).Assembly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (whole || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
				return value;
			if (value is Material m)
				return new Material(m);
			if (value is Object o)
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (value is IList list && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (!type.IsValueType && !(value is Delegate) && (type.Assembly == typeof(Engine).Assembly || (type.IsSerializable && !type.FullName.StartsWith("System"))))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, copy, type, map);
				return copy;
			}
			return value;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingOn;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate { }
	public sealed class WaitForEndOfFrame { }

	public class AsyncOperation
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
		/// <summary>
		/// Internal and fixed here, so scripts can neither read nor change it; Unity exposes
		/// Time.fixedDeltaTime as a settable property, 0.02 by default.
		/// </summary>
		internal const float fixedDeltaTime = 0.02f;
	}

	public static class Application
	{
		static readonly string[] levels = { "0.Loading", "2.meniuri", "3.level" };

		public static int targetFrameRate;
		public static string loadedLevelName { get { return Engine.sceneName; } }
		/// <summary>
		/// The index in this fixed list of three scene names, or -1 for any other name; Unity gives
		/// the scene's index in the build settings.
		/// </summary>
		public static int loadedLevel { get { return Array.IndexOf(levels, Engine.sceneName); } }
		/// <summary>
		/// Whatever the host put in Engine.Reachability, not the device's real network state as in
		/// Unity.
		/// </summary>
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
		/// <summary>
		/// Only records the address for the host to check; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
