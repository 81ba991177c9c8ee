// Stand-in for the Unity engine: PlayerPrefs, Application, WWW, Debug, the camera, plain 2D
// physics components, and renderers and devices that draw or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Kept in one JSON file (Path), read on first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		public static string Path = "playerprefs.json";
		static Dictionary<string, Dictionary<string, JsonElement>> data;

		static Dictionary<string, JsonElement> Table(string kind)
		{
			if (data == null)
				data = File.Exists(Path)
					? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(Path))
					: new Dictionary<string, Dictionary<string, JsonElement>>();
			if (!data.TryGetValue(kind, out var table)) data[kind] = table = new Dictionary<string, JsonElement>();
			return table;
		}

		static T Get<T>(string kind, string key, T defaultValue) =>
			Table(kind).TryGetValue(key, out var v) ? v.Deserialize<T>() : defaultValue;

		static void Set<T>(string kind, string key, T value) => Table(kind)[key] = JsonSerializer.SerializeToElement(value);

		public static int GetInt(string key, int defaultValue = 0) => Get("int", key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get("float", key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get("string", key, defaultValue);
		public static void SetInt(string key, int value) => Set("int", key, value);
		public static void SetFloat(string key, float value) => Set("float", key, value);
		public static void SetString(string key, string value) => Set("string", key, value);
		public static void DeleteAll() => data = new Dictionary<string, Dictionary<string, JsonElement>>();
		public static void Save() => File.WriteAllText(Path, JsonSerializer.Serialize(data ?? new Dictionary<string, Dictionary<string, JsonElement>>()));
		/// <summary>Forgets what is in memory (an app that quits without saving); the file is read again.</summary>
		internal static void Unload() => data = null;
	}

	public static class Application
	{
		public static bool runInBackground;

		/// <summary>The host's browser: logs and records the URL.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			Host.OpenedUrls.Add(url);
		}

		/// <summary>At the end of the frame the scene registered under this name replaces the current one.</summary>
		public static AsyncOperation LoadLevelAsync(string name) => Host.LoadSceneAtEndOfFrame(name);
	}

	/// <summary>A real HTTP GET, finished when the constructor returns.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text { get; } = "";
		public string error { get; }
		public bool isDone => true;

		public WWW(string url)
		{
			try
			{
				var response = client.GetAsync(url).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message?.ToString());
		public static void LogError(object message) => Write("Error: " + message);
		public static void LogException(Exception e) => Write("Exception: " + e);

		static void Write(string line)
		{
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	/// <summary>The renderer stand-in draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main =>
			Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		/// <summary>Orthographic: the screen is 2 × orthographicSize tall around the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float height = 2 * orthographicSize, width = height * pixelWidth / pixelHeight;
			var c = transform.position;
			return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * width, c.y + (p.y / pixelHeight - 0.5f) * height, p.z);
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		/// <summary>The body on this object or a parent.</summary>
		internal Rigidbody2D Body()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
			return null;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Rect Bounds()
		{
			float sx = 1, sy = 1;
			for (var t = transform; t != null; t = t.parent) { sx *= Math.Abs(t.localScale.x); sy *= Math.Abs(t.localScale.y); }
			var p = transform.position;
			float w = size.x * sx, h = size.y * sy;
			return new Rect(p.x + offset.x * sx - w / 2, p.y + offset.y * sy - h / 2, w, h);
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			Rect a = Bounds(), b = other.Bounds();
			return a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax;
		}
	}

	public class Renderer : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	/// <summary>Alive for duration seconds after it becomes active.</summary>
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public float duration = 1;
		[NonSerialized] float startedAt;
		internal override void OnEngineEnable() => startedAt = Time.time;

		public bool IsAlive(bool withChildren = true)
		{
			if (gameObject.activeInHierarchy && Time.time - startedAt < duration) return true;
			return withChildren && transform.children.Any(c => c.GetComponent<ParticleSystem>() is ParticleSystem p && p.IsAlive(true));
		}
	}

	/// <summary>Records the triggers it is given.</summary>
	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class AudioSource : Behaviour { }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = "Sprite" };
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		public void Invoke() => listeners.ToList().ForEach(l => l());
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour { }

	public class Outline : Behaviour
	{
		public Color effectColor = Color.black;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only here so that the scripts' using directive resolves; they load scenes through Application.</summary>
	public static class SceneManager { }
}
