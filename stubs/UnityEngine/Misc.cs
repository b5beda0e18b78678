// Stand-in for the Unity engine's services (Time, Input, Application, PlayerPrefs, Resources, Debug,
// scenes, layers, gizmos) and its render-side components, which only hold their values: nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		/// <summary>
		/// An axis that was never set reads 0 here, and GetButton reads the same table; Unity
		/// instead throws an ArgumentException for an axis not set up in its Input Manager.
		/// </summary>
		public static float GetAxisRaw(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
		public static bool GetButton(string buttonName) { return GetAxisRaw(buttonName) != 0; }
	}

	public enum RuntimePlatform { LinuxPlayer, OSXWebPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// This stub only prints the address to the console, unlike Unity, which opens it in the
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
		public static void LoadLevel(string name) { Engine.loading = name; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only, unlike Unity's PlayerPrefs, which are written to disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key) { return HasKey(key) && prefs[key] is int i ? i : 0; }
		public static string GetString(string key) { return HasKey(key) && prefs[key] is string s ? s : ""; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			Engine.assets.TryGetValue(path, out asset);
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public class SerializeField : System.Attribute { }

	public class AsyncOperation
	{
		internal string scene;
		public float progress;
		public bool isDone, allowSceneActivation = true;
	}

	public struct LayerMask
	{
		public int value;
		public static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Gizmos
	{
		public static Color color;
		public static readonly List<(string shape, Vector3 center, object size, Color color)> drawn = new List<(string, Vector3, object, Color)>();
		public static void DrawCube(Vector3 center, Vector3 size) { drawn.Add(("Cube", center, size, color)); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { drawn.Add(("WireCube", center, size, color)); }
		public static void DrawSphere(Vector3 center, float radius) { drawn.Add(("Sphere", center, radius, color)); }
		public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add(("WireSphere", center, radius, color)); }
	}

	public class Camera : Component
	{
		public RenderTexture targetTexture;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		// An 800x600 screen seen at 90 degrees across.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			return new Ray(transform.position, transform.forward + transform.right * (pos.x / 400 - 1) + transform.up * (pos.y / 400 - 0.75f));
		}
	}

	public class Animator : Component
	{
		static readonly Dictionary<(Animator, string), bool> bools = new Dictionary<(Animator, string), bool>();
		/// <summary>
		/// Any name is stored and read back, unlike Unity, where setting a parameter missing from
		/// the controller only logs a warning.
		/// </summary>
		public void SetBool(string name, bool value) { bools[(this, name)] = value; }
		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue((this, name), out value);
			return value;
		}
	}

	public class AudioListener : Component
	{
		public static float volume = 1;
	}

	public class Material : Object { }
	public class Texture : Object { }

	public class RenderTexture : Texture
	{
		public int width, height;
		/// <summary>
		/// The depth argument is ignored and Release frees nothing, unlike Unity, where depth sets
		/// the depth buffer bits and Release frees the texture's GPU memory.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.async = new AsyncOperation { scene = sceneName }; }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}

	public class RawImage : MonoBehaviour
	{
		public Texture texture;
	}

	public class Dropdown : MonoBehaviour
	{
		public int value;
		public List<OptionData> options = new List<OptionData>();
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}
	}
}
