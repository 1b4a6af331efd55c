// Stand-in for the Unity engine: the built-in components (no renderer, audio, animation or physics
// engine behind them), GUI, PlayerPrefs, Resources, Input and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>Plays nothing; it keeps the clip, the position and whether the clip's length has
	/// played in game time.</summary>
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip audioClip;
		public float volume = 1f;
		public float spatialBlend;
		/// <summary>Plays the clip when the object wakes, after the scripts' Awake.</summary>
		public bool playOnAwake = true;
		bool playing;
		float position;
		double since;

		public AudioClip clip { get => audioClip; set { audioClip = value; playing = false; position = 0; } }
		public float time
		{
			get => playing ? Math.Min(position + (float)(Time.now - since), clip ? clip.length : 0) : position;
			set { position = value; since = Time.now; }
		}
		public bool isPlaying => playing && clip && isActiveAndEnabled && time < clip.length;

		public void Play()
		{
			if (!isActiveAndEnabled || !clip) return;
			if (time >= clip.length) position = 0;
			else position = time;
			since = Time.now;
			playing = true;
		}

		public void Stop() { playing = false; position = 0; }
		public void Pause() { position = time; playing = false; }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Color32 startColor;
		}

		public bool loop = true;
		public bool enableEmission = true;
		public float gravityModifier;
		bool playing;
		readonly List<Particle> particles = new List<Particle>();

		IEnumerable<ParticleSystem> Systems(bool withChildren) =>
			withChildren ? GetComponentsInChildren<ParticleSystem>().Prepend(this).Distinct() : new[] { this };

		public bool isPlaying => playing;
		public int particleCount => particles.Count;
		public void Play() => Play(true);
		public void Play(bool withChildren) { foreach (var s in Systems(withChildren)) s.playing = true; }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { foreach (var s in Systems(withChildren)) s.playing = false; }
		public void Clear() => Clear(true);
		public void Clear(bool withChildren) { foreach (var s in Systems(withChildren)) s.particles.Clear(); }
		public bool IsAlive(bool withChildren) => Systems(withChildren).Any(s => s.playing || s.particles.Count > 0);
		public void Emit(int count) { for (int i = 0; i < count; i++) particles.Add(new Particle { startColor = new Color32(255, 255, 255, 255) }); }

		public int GetParticles(Particle[] buffer)
		{
			int n = Math.Min(buffer.Length, particles.Count);
			particles.CopyTo(0, buffer, 0, n);
			return n;
		}

		public void SetParticles(Particle[] buffer, int size)
		{
			particles.Clear();
			particles.AddRange(buffer.Take(size));
		}
	}

	/// <summary>Plays nothing: it keeps the last trigger and the values; the host sends the
	/// animation events.</summary>
	public class Animator : Behaviour
	{
		public string lastTrigger;
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetTrigger(string name) => lastTrigger = name;
		public void SetInteger(string name, int value) => integers[name] = value;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>A plain mapping: one pixel is one unit, counted from the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { name = "Texture2D"; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, name = texture.name };
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
	}

	public class Collider : Behaviour { }

	public class Collider2D : Behaviour { }

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	/// <summary>Made by the host, which stands in for the physics engine.</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; contacts = new[] { new ContactPoint { point = other.transform.position } }; }
		public GameObject gameObject { get; }
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public ContactPoint[] contacts { get; }
	}

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; contacts = new[] { new ContactPoint2D { point = other.transform.position } }; }
		public GameObject gameObject { get; }
		public Rigidbody2D rigidbody => gameObject.GetComponent<Rigidbody2D>();
		public ContactPoint2D[] contacts { get; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Keeps the labels drawn in the last frame for the host to show.</summary>
	public static class GUI
	{
		public static readonly List<(Rect position, string text)> labels = new List<(Rect, string)>();
		public static int depth;
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add((position, text));
	}

	public static class Input
	{
		/// <summary>The pointer, set by the host.</summary>
		public static Vector3 mousePosition;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Reads Resources/ beside the program; \ counts as /.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			var full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/'));
			var dir = Path.GetDirectoryName(full);
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (file.EndsWith(".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			var bytes = File.ReadAllBytes(file);
			int rate = bytes.Length >= 44 ? BitConverter.ToInt32(bytes, 28) : 0;
			float length = rate > 0 ? (bytes.Length - 44) / (float)rate : 1f;
			return AudioClip.Create(Path.GetFileNameWithoutExtension(file), (int)(length * 1000), 1, 1000, false);
		}
	}

	/// <summary>Kept in memory, read at start from PlayerPrefs.txt in the working folder and written
	/// back when a scene loads and when the player ends.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FileName))
					foreach (var parts in File.ReadAllLines(FileName).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
				return values;
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> All => Values.OrderBy(p => p.Key, StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void DeleteAll() => Values.Clear();

		public static void Save() =>
			File.WriteAllLines(FileName, All.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame every object not kept by DontDestroyOnLoad is destroyed
		/// and the host builds the named scene.</summary>
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
	}
}
