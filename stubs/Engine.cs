// Stand-in for the Unity engine (namespace UnityEngine): the frame loop, messages, time, input,
// scene loading, saved settings and plain 2D physics. Engine is the host side: it registers scene
// builders, runs frames and clears the scene for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static double time;
		internal static long frame;
		internal static string pendingLevel;

		internal class Invocation { public MonoBehaviour owner; public string method; public double at; }

		/// <summary>Destroys every object, clears time, input, pending calls, scene builders and PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) DestroyNow(o);
			destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); touching.Clear(); scenes.Clear();
			time = 0; frame = 0; Time.timeScale = 1; pendingLevel = null;
			Application.loadedLevelName = "";
			Input.mousePosition = Vector3.zero; Input.held.Clear(); Input.released.Clear();
			PlayerPrefs.DeleteAll();
		}

		/// <summary>Takes an object and its children out of the scene, as an asset to instantiate from.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Runs frames for this many seconds at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		public static void Frame()
		{
			AwakeAll();
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start", null); }
			frame++;
			time += Time.deltaTime;
			Physics();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update", null);
			foreach (Invocation i in invokes.ToArray())
				if (i.at <= time + 1e-6)
				{
					invokes.Remove(i);
					if (!i.owner.destroyed) Call(i.owner, i.method, null);
				}
			foreach (Coroutine c in coroutines.ToArray())
			{
				WaitForSeconds seconds = c.wait as WaitForSeconds;
				WWW www = c.wait as WWW;
				// Only destruction stops a coroutine in this stub. Unity also stops an object's
				// coroutines when the object is deactivated.
				if (c.owner.destroyed) coroutines.Remove(c);
				else if (seconds != null ? c.resumeAt <= time + 1e-6 : www != null ? www.isDone : frame >= c.resumeFrame) Step(c);
			}
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
				if (d.Value <= time + 1e-6) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) LoadLevelNow();
			Input.released.Clear();
		}

		static void AwakeAll()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>();
		}

		static void LoadLevelNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !o.kept) DestroyNow(o);
			Application.loadedLevelName = level;
			Action build;
			if (scenes.TryGetValue(level, out build)) build();
			AwakeAll();
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy) Call(b, "OnLevelWasLoaded", null);
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (obj.destroyed || obj is Transform) return;
			obj.destroyed = true;
			if ((object)go == null)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.SetParent(null);
			objects.Remove(go);
		}

		internal static MethodInfo Method(MonoBehaviour b, string name)
		{
			Tuple<Type, string> key = Tuple.Create(b.GetType(), name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = b.GetType(); found == null && t != typeof(Behaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[key] = found;
		}

		/// <summary>Calls the named method, whatever its access, and starts it as a coroutine when it returns one.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b, name);
			if (m == null) return false;
			ParameterInfo[] p = m.GetParameters();
			object result;
			try
			{
				result = m.Invoke(b, p.Length == 0 ? new object[0] : new[] { value ?? (p[0].HasDefaultValue ? p[0].DefaultValue : null) });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			c.wait = c.routine.Current;
			WaitForSeconds seconds = c.wait as WaitForSeconds;
			if (seconds != null) c.resumeAt = time + seconds.seconds;
			c.resumeFrame = frame + 1;
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				for (Type t = pair.Key.GetType(); pair.Key is Component && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
						if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			return copy;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			Array array = value as Array;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
			return result;
		}

		static void Physics()
		{
			foreach (Rigidbody2D body in objects.ToArray().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
				body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
			List<Collider2D> all = Physics2D.Colliders().ToList();
			touching.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					bool trigger = a.isTrigger || b.isTrigger;
					if (a.Overlaps(b) && touching.Add(pair))
					{
						if (trigger) { Quiet(a.gameObject, "OnTriggerEnter2D", b); Quiet(b.gameObject, "OnTriggerEnter2D", a); }
						else { Quiet(a.gameObject, "OnCollisionEnter2D", new Collision2D(a, b)); Quiet(b.gameObject, "OnCollisionEnter2D", new Collision2D(b, a)); }
					}
					else if (!a.Overlaps(b) && touching.Remove(pair) && trigger)
					{
						// Only triggers are told when an overlap ends. Unity also sends
						// OnCollisionExit2D, and neither Stay message is sent here.
						Quiet(a.gameObject, "OnTriggerExit2D", b);
						Quiet(b.gameObject, "OnTriggerExit2D", a);
					}
				}
		}

		static void Quiet(GameObject go, string message, object value)
		{
			foreach (MonoBehaviour b in go.components.ToArray().OfType<MonoBehaviour>())
				if (!b.destroyed) Call(b, message, value);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 1/60 s per frame, scaled by timeScale. In Unity, deltaTime follows the real time
		/// between frames.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return released.Contains(buttonName); }

		/// <summary>Host side: presses or releases a button; a release is seen by GetButtonUp in the next frame only.</summary>
		public static void SetButton(string buttonName, bool down)
		{
			if (down) held.Add(buttonName);
			else if (held.Remove(buttonName)) released.Add(buttonName);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, whereas Unity reports the real screen.
		/// </summary>
		public static int width = 960, height = 640;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process. Unity's PlayerPrefs are written to disk and
		/// outlast the run.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public void AddForce(Vector2 force) { velocity = velocity + force / mass * 0.02f; }
	}

	/// <summary>An axis-aligned box of size around its object's position.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;
		/// <summary>
		/// Only a Rigidbody2D on the collider's own object counts here. Unity also finds one on a
		/// parent.
		/// </summary>
		public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }

		internal bool Contains(Vector2 p)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
		}

		internal bool Overlaps(Collider2D o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2;
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point, normal;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }

		/// <summary>What self's object is told of other: the contact in the middle of the overlap, the normal toward self.</summary>
		internal Collision2D(Collider2D self, Collider2D other)
		{
			Vector3 a = self.transform.position, b = other.transform.position;
			Vector2 velocityA = self.attachedRigidbody != null ? self.attachedRigidbody.velocity : Vector2.zero;
			Vector2 velocityB = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector2.zero;
			float dx = (self.size.x + other.size.x) / 2 - Math.Abs(a.x - b.x), dy = (self.size.y + other.size.y) / 2 - Math.Abs(a.y - b.y);
			collider = other;
			relativeVelocity = velocityA - velocityB;
			contacts = new[] { new ContactPoint2D { point = new Vector2((a.x + b.x) / 2, (a.y + b.y) / 2),
				normal = dx < dy ? new Vector2(Math.Sign(a.x - b.x), 0) : new Vector2(0, Math.Sign(a.y - b.y)) } };
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		internal static IEnumerable<Collider2D> Colliders()
		{
			return Engine.objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed);
		}

		/// <summary>With a zero direction this is a point test: the first enabled collider that holds the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is never used, so every call is a point test at origin. Unity casts
			// along the direction.
			return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Contains(origin)) };
		}
	}
}
