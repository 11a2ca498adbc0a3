// Stand-in for the Unity engine (UnityEngine): the plain APIs. Device, screen, sound and animation are not
// rendered or played: each records what was asked, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Static records stand in for time, input, application, device and storage state, with Reset
	/// methods restoring defaults; Animation, AudioSource and LineRenderer keep lists of what was
	/// asked.
	/// </summary>
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public sealed class Time
	{
		internal static double now, realNow;
		internal static float dt, unscaledDt;
		internal static int frames;
		static float scale = 1;

		public static float deltaTime { get { return dt; } }
		public static float unscaledDeltaTime { get { return unscaledDt; } }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		internal static void Reset() { now = realNow = 0; dt = unscaledDt = 0; frames = 0; scale = 1; }
	}

	public class Debug
	{
		public static void Log(object message) { EngineHost.Write(Convert.ToString(message), LogType.Log); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineHost.Write(Convert.ToString(message), LogType.Warning); }
		public static void LogError(object message) { EngineHost.Write(Convert.ToString(message), LogType.Error); }
		public static void LogException(Exception exception) { EngineHost.WriteException(exception); }
	}

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;

		/// Only one handler is kept, as in Unity 4; null removes it.
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
		/// No scene can be loaded here: the level asked for is recorded.
		public static void LoadLevel(string name) { loadedLevelName = name; }
		public static string loadedLevelName { get; private set; }
		// The setters are the host's part.
		public static RuntimePlatform platform { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		public static SystemLanguage systemLanguage { get; set; }

		internal static void Reset()
		{
			logCallback = null;
			loadedLevelName = "";
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			systemLanguage = SystemLanguage.English;
		}
	}

	public sealed class SystemInfo
	{
		// The setters are the host's part; by default the device is this machine.
		public static string deviceUniqueIdentifier { get; set; }
		public static string operatingSystem { get; set; }

		internal static void Reset()
		{
			byte[] hash = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
			deviceUniqueIdentifier = Convert.ToHexString(hash).ToLowerInvariant();
			operatingSystem = Environment.OSVersion.ToString();
		}
	}

	public sealed class Input
	{
		internal static Vector3 mouse;
		internal static bool held, heldBefore;

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is ever seen held, unlike Unity, which also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !heldBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && heldBefore; }
		/// <summary>
		/// Always 0, so touch input never arrives, unlike Unity on touch devices.
		/// </summary>
		public static int touchCount { get { return 0; } }
	}

	/// An orthographic camera looking down z; screen (0,0) is the bottom left.
	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity's default orthographic size is 5 and its cameras are perspective by default; this
		/// stub always maps points orthographically.
		/// </summary>
		public float orthographicSize = 320;
		public float nearClipPlane = 0.3f;
		public int pixelWidth = 960;
		public int pixelHeight = 640;

		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.LiveComponents(typeof(Camera)))
					if (c.CompareTag("MainCamera") && ((Camera)c).enabled) return (Camera)c;
				return null;
			}
		}
		float UnitsPerPixel { get { return orthographicSize * 2 / pixelHeight; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (w.y - c.y) / UnitsPerPixel + pixelHeight / 2f, w.z - c.z);
		}
	}

	public class Animation : Behaviour
	{
		/// What was played, in order; "" for the default clip.
		public readonly List<string> played = new List<string>();
		/// <summary>
		/// Stays true after anything is played until Stop is called, unlike Unity, where it turns
		/// false when the clip ends.
		/// </summary>
		public bool isPlaying { get { return played.Count > 0; } }
		public bool Play() { played.Add(""); return true; }
		public bool Play(string animation) { played.Add(animation); return true; }
		public bool IsPlaying(string name) { return played.Count > 0 && played[played.Count - 1] == name; }
		public void Stop() { played.Clear(); }
	}

	public class Animator : Behaviour
	{
		/// The triggers set, in order; the host calls the clip's animation events.
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public readonly List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even for a clip that is not looped, unlike Unity, where
		/// it turns false when the clip ends.
		/// </summary>
		public void Play() { played.Add(clip); isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
		public void Stop() { isPlaying = false; }
	}

	public class LineRenderer : Component
	{
		public readonly List<Vector3> positions = new List<Vector3>();
		public bool enabled = true;
		/// <summary>
		/// Only grows the list, so a smaller count leaves the extra points in place, unlike Unity,
		/// which sets the count exactly.
		/// </summary>
		public void SetVertexCount(int count) { while (positions.Count < count) positions.Add(Vector3.zero); }
		public void SetPosition(int index, Vector3 position) { SetVertexCount(index + 1); positions[index] = position; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Handheld
	{
		/// Host's part: the movies asked for, in order.
		public static readonly List<string> moviesPlayed = new List<string>();
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			moviesPlayed.Add(path);
			return true;
		}
	}

	public class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	/// Kept in memory for the life of the process, like the device's store between starts of the game.
	public sealed class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { object v; return store.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteKey(string key) { store.Remove(key); }
		public static void DeleteAll() { store.Clear(); }
		public static void Save() { }
	}
}
