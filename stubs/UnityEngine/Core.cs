// Stand-in for the Unity engine's objects and frame loop (Object, GameObject, Component, Transform,
// MonoBehaviour), played in process with no renderer. Engine is the host's side of it: scenes and
// assets registered by name, a scene load and a frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed, kept;
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only GameObjects can be copied here: any other original gives a null cast and a
			// NullReferenceException, where Unity copies any Object.
			Transform t = (original as GameObject).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original as GameObject, map);
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().ToList())
				for (System.Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(b);
						Object found;
						if (value is Object[] array)
						{
							array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++)
								if (array[i] != null && map.TryGetValue(array[i], out found)) array[i] = found;
							f.SetValue(b, array);
						}
						else if (value is Object o && map.TryGetValue(o, out found)) f.SetValue(b, found);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake();
			return copy as T;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, self = original.self };
			map[original] = copy;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Skip(1))
			{
				// Components are copied shallowly here: a list or other non-Object reference stays
				// shared between original and copy, and only fields holding the original's
				// objects, or arrays of them, are pointed at the copies; Unity's Instantiate
				// copies serialized fields deeply.
				Component k = c.Clone();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		/// <summary>
		/// Destroy casts to GameObject, so destroying a component throws here, where Unity removes
		/// just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) { Engine.doomed.Add((Time.time + t, (GameObject)obj)); }
		public static void DontDestroyOnLoad(Object target) { target.kept = true; }
		public static T[] FindObjectsOfType<T>() where T : Component { return Engine.Live<T>().ToArray(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool self = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		/// <summary>
		/// The default name is "GameObject" here; Unity uses "New Game Object".
		/// </summary>
		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool active { get { return self; } set { self = value; } }
		public void SetActive(bool value) { self = value; }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Inactive children are searched too here, where Unity's default skips components on
		/// inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
		public T GetComponentInParent<T>() where T : Component
		{
			return GetComponent<T>() ?? (transform.parent == null ? null : transform.parent.gameObject.GetComponentInParent<T>());
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}
		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
		public void Invoke(string methodName, float time) { Engine.invokes.Add((Time.time + time, this, methodName)); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Any(i => i.behaviour == this && i.method == methodName); }
		/// <summary>
		/// Yielded values are ignored here: the routine advances once every frame, so
		/// WaitForSeconds and the like do not wait, where Unity waits on each yielded instruction.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}

	public class ScriptableObject : Object { }

	public static class Engine
	{
		public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static string scene;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<(float at, GameObject target)> doomed = new List<(float, GameObject)>();
		internal static readonly List<(float at, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<System.Action> next = new List<System.Action>();
		internal static string loading;
		internal static AsyncOperation async;
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		public static void Asset(string name, Object asset)
		{
			assets[name] = asset;
			if (asset is GameObject g) Forget(g);
		}

		static void Forget(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Forget(child.gameObject);
		}

		public static void Load(string name)
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
			scene = name;
			scenes[name]();
			Awake();
		}

		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds - 0.001f; Time.time < end;) Frame();
		}

		public static void Frame()
		{
			List<System.Action> posted = next.ToList();
			next.Clear();
			posted.ForEach(a => a());
			Awake();
			for (bool fresh = true; fresh;)
			{
				fresh = false;
				foreach (MonoBehaviour b in Live<MonoBehaviour>())
					if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
					{
						b.started = fresh = true;
						Call(b, "Start");
					}
			}
			// FixedUpdate runs exactly once per frame here; Unity runs it zero or more times per
			// frame to keep a fixed timestep.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time + 0.001f).ToList())
			{
				invokes.Remove(i);
				if (!i.behaviour.destroyed) Call(i.behaviour, i.method);
			}
			foreach (var r in routines.ToList())
				if (r.behaviour.destroyed || !r.routine.MoveNext()) routines.Remove(r);
			Each("LateUpdate");
			foreach (var d in doomed.Where(d => d.at <= Time.time + 0.001f).ToList())
			{
				doomed.Remove(d);
				Kill(d.target);
			}
			if (async != null && !async.allowSceneActivation) async.progress = 0.9f;
			else if (async != null)
			{
				loading = async.scene;
				async.progress = 1;
				async.isDone = true;
				async = null;
			}
			if (loading != null)
			{
				string s = loading;
				loading = null;
				Load(s);
			}
			Time.time += Time.deltaTime;
		}

		static void Kill(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, method);
		}

		internal static List<T> Live<T>() where T : Component
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		internal static void Awake()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		internal static void Send(GameObject g, string message, object arg)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, arg);
		}

		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), method), out m))
				methods[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				System.Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
