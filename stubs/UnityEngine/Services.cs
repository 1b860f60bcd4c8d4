// Stand-in for the engine's Input, Touch, PlayerPrefs, Resources, TextAsset, audio and legacy Animation
// (UnityEngine is not on this machine; there is no sound device, so audio only records its state).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27, F = 102
	}

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Vector2 touchDelta;
		public static int touchCount;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		// The pressed finger; its movement in pixels since the last frame.
		public static Touch GetTouch(int index) { return new Touch { deltaPosition = touchDelta }; }
		// The host's side: the key is down, or the pressed finger moves, for the next frame only.
		public static void PressKey(KeyCode key) { down.Add(key); }
		public static void MoveTouch(Vector2 delta) { touchDelta = delta; }
		internal static void EndFrame() {
			down.Clear();
			touchDelta = new Vector2();
		}
		internal static void Reset() {
			EndFrame();
			touchCount = 0;
			mousePosition = Vector3.zero;
		}
	}

	// Saved progress, kept in a JSON file so that it survives a restart. The file is the setting
	// PLAYERPREFS_FILE, else PlayerPrefs.json in the user's local application data folder; a null
	// path keeps the values in memory only (Engine.Reset does that for the tests).
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.json");
		static Dictionary<string, string> values;

		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values {
			get {
				if(values == null)
					values = file != null && File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
						: new Dictionary<string, string>();
				return values;
			}
		}

		static string Get(string key, char type) {
			string v;
			return Values.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
		}
		static void Set(string key, char type, string value) {
			Values[key] = type + ":" + value;
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v = Get(key, 's'); return v ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
		public static void Save() {
			if(file == null) return;
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(Values));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// A prefab the host registered under that name, else a text asset from the game's Resources
		// folder beside the build, else null.
		public static Object Load(string path) {
			GameObject prefab = Engine.LoadPrefab(path);
			if(prefab != null) return prefab;
			string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
			if(Directory.Exists(dir))
				foreach(string f in Directory.GetFiles(dir, path + ".*"))
					return new TextAsset { name = path, text = File.ReadAllText(f) };
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Animation : Behaviour
	{
		string playing;
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string name) { return playing == name; }
	}
}
