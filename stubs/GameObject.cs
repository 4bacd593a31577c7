// Stand-in for the Unity engine: game objects and the components the game's scripts use. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Belongs to the loaded scene from the moment it is made, in creation order.</summary>
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The part of the hierarchy whose activity changes gets Awake (the first time) and OnEnable,
		/// or OnDisable and its coroutines stopped. While a scene is built nothing is sent.
		/// </summary>
		public void SetActive(bool value)
		{
			List<GameObject> part = transform.Subtree().Select(t => t.gameObject).ToList();
			List<bool> before = part.Select(o => o.activeInHierarchy).ToList();
			activeSelf = value;
			for (int i = 0; i < part.Count && !Engine.building; i++) {
				if (part[i].activeInHierarchy != before[i]) {
					part[i].components.ToList().ForEach(value ? Engine.Wake : Engine.Disable);
				}
			}
		}
	}

	public class Component
	{
		internal bool awake, live;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>Children keep their own world position; they do not follow their parent.</summary>
	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Quaternion rotation {
			get => new Quaternion { eulerAngles = eulerAngles };
			set => eulerAngles = value.eulerAngles;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}

		internal IEnumerable<Transform> Subtree()
		{
			return children.SelectMany(c => c.Subtree()).Prepend(this);
		}

		/// <summary>Moves by v turned as the object faces: roll (z), then pitch (x), then heading (y), in degrees.</summary>
		public void Translate(Vector3 v)
		{
			double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180, z = eulerAngles.z * Math.PI / 180;
			double ax = v.x * Math.Cos(z) - v.y * Math.Sin(z), ay = v.x * Math.Sin(z) + v.y * Math.Cos(z);
			double by = ay * Math.Cos(x) - v.z * Math.Sin(x), bz = ay * Math.Sin(x) + v.z * Math.Cos(x);
			position += new Vector3((float)(ax * Math.Cos(y) + bz * Math.Sin(y)), (float)by, (float)(bz * Math.Cos(y) - ax * Math.Sin(y)));
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI),
				(float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Start(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}
	}

	/// <summary>A sphere of radius round its object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
