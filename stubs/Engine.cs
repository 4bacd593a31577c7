// Stand-in for the Unity engine: the loaded scene, its frames, messages, coroutines and trigger
// physics, as far as the game's scripts and the host example use them. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What Unity does around the scripts: builds a scene from the builder registered under its
	/// name, then runs frames of 0.02 s. The host registers the builders, runs frames and presses keys.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool building;
		internal static string pending;
		internal static int frame;
		static double now;

		public static void Register(string scene, Action build)
		{
			builders[scene] = build;
		}

		public static void Press(KeyCode key)
		{
			Input.down = key;
			Input.downFrame = frame + 1;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / 0.02); n > 0; n--) {
				frame++;
				now += Time.deltaTime;
				if (pending != null) {
					Load(pending);
				}
				Physics();
				List<MonoBehaviour> scripts = Live().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
				foreach (MonoBehaviour b in scripts.Where(b => !b.started)) {
					b.started = true;
					Send(b, "Start");
				}
				foreach (MonoBehaviour b in scripts.Where(b => b.enabled && b.gameObject.activeInHierarchy)) {
					Send(b, "Update");
				}
				foreach (Coroutine r in routines.ToList()) {
					if (routines.Contains(r) && r.frame < frame && now >= r.until - 1e-4) {
						Step(r);
					}
				}
			}
		}

		internal static void Load(string scene)
		{
			if (!builders.TryGetValue(scene, out Action build)) {
				Console.WriteLine("scene " + scene + " is not in the build");
				return;
			}
			Live().ForEach(Disable);
			objects.Clear();
			routines.Clear();
			touching.Clear();
			pending = null;
			Console.WriteLine("scene " + scene);
			building = true;
			build();
			building = false;
			Live().ForEach(Wake);
		}

		static List<Component> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
		}

		/// <summary>Awake the first time, then OnEnable, while the object is active.</summary>
		internal static void Wake(Component c)
		{
			if (!c.awake && c.gameObject.activeInHierarchy) {
				c.awake = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.live && c.gameObject.activeInHierarchy) {
				c.live = true;
				Send(c, "OnEnable");
			}
		}

		internal static void Disable(Component c)
		{
			if (c.live) {
				c.live = false;
				Send(c, "OnDisable");
			}
			routines.RemoveAll(r => r.owner == c);
		}

		/// <summary>Calls a message by name, private methods included; what it throws reaches the caller.</summary>
		static void Send(Component c, string message, params object[] args)
		{
			if (c is MonoBehaviour) {
				c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine r = new Coroutine { owner = owner, routine = routine };
			routines.Add(r);
			Step(r);
			return r;
		}

		/// <summary>Runs a coroutine to its next yield: WaitForSeconds resumes after that much game time, anything else next frame.</summary>
		static void Step(Coroutine r)
		{
			if (!r.routine.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.until = now + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>
		/// Colliders are spheres. A pair with a trigger gets OnTriggerEnter when it starts to overlap,
		/// OnTriggerStay each frame after, OnTriggerExit when it stops; a pair that went inactive is dropped.
		/// </summary>
		static void Physics()
		{
			List<Collider> all = Live().OfType<Collider>().ToList();
			List<(Collider, Collider)> pairs = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
						&& (a.transform.position - b.transform.position).magnitude <= a.radius + b.radius) {
						pairs.Add((a, b));
					}
				}
			}
			foreach ((Collider, Collider) gone in touching.Except(pairs).ToList()) {
				touching.Remove(gone);
				Touch(gone, "OnTriggerExit");
			}
			foreach ((Collider, Collider) pair in pairs) {
				Touch(pair, touching.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay");
			}
		}

		static void Touch((Collider a, Collider b) pair, string message)
		{
			if (pair.a.gameObject.activeInHierarchy && pair.b.gameObject.activeInHierarchy) {
				pair.a.gameObject.components.ToList().ForEach(c => Send(c, message, pair.b));
				pair.b.gameObject.components.ToList().ForEach(c => Send(c, message, pair.a));
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode down;
		internal static int downFrame = -1;

		public static bool GetKeyDown(KeyCode key)
		{
			return down == key && downFrame == Engine.frame;
		}
	}

	/// <summary>Kept in memory for the run, across scene loads.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class SystemInfo
	{
		/// <summary>In MB; the host may set another.</summary>
		public static int graphicsMemorySize = 1024;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	}

	/// <summary>Holds the same angles as Transform.eulerAngles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
	}
}
