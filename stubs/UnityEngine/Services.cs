// Stand-in for the Unity engine's services: PlayerPrefs (kept in memory), Resources (the Resources
// folder beside the program), JsonUtility, Debug, Application, touch input, audio and animators.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

		// Only clips are loaded in bulk; a clip is named after its file.
		public static T[] LoadAll<T>(string path) where T : Object =>
			Directory.GetFiles(Folder(path)).Select(f => (T)(Object)new AudioClip { name = Path.GetFileNameWithoutExtension(f) }).ToArray();

		public static T Load<T>(string path) where T : Object
		{
			string file = Directory.GetFiles(Path.GetDirectoryName(Folder(path)), Path.GetFileName(path) + ".*").FirstOrDefault();
			// For any T but TextAsset this cast throws, unlike Unity, which gives null when the
			// asset is of another type.
			return file == null ? null : (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Private [SerializeField] fields stay unset here, unlike Unity's JsonUtility, which fills
		/// them.
		/// </summary>
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Application
	{
		public static string companyName = "", productName = "", bundleIdentifier = "";
		public static string openedURL;

		// Opens nothing: prints the address and keeps it.
		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL " + url);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets the touches of the frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
	}

	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	// Plays nothing; the clips played are kept for a test to see.
	public class AudioSource : Behaviour
	{
		public static List<string> played = new List<string>();
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public float volume = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = true;
			played.Add(clip.name);
		}
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => played.Add(clip.name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) => played.Add(clip.name);
	}

	// Keeps the parameters set on it.
	public class Animator : Behaviour
	{
		public List<string> triggers { get; } = new List<string>();
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public void SetTrigger(string name) => triggers.Add(name);
		public void SetBool(string name, bool value) => values[name] = value ? 1f : 0f;
		public void SetFloat(string name, float value) => values[name] = value;
		public bool GetBool(string name) => GetFloat(name) != 0f;
		public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0f;
	}

	public class Texture : Object { }
	public class RenderTexture : Texture { }
	public class Sprite : Object { }
}
