// Stand-in for Unity's engine API (UnityEngine.PlayerPrefs, kept in memory and saved to a file in
// Application.persistentDataPath); not Unity.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// Loaded on first access, from the file that Save() wrote.
		static Store Prefs
		{
			get
			{
				if (s_store == null)
					s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return s_store;
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}

		// A key holds one type at a time, as in Unity.
		static void DeleteKey(string key) { Prefs.Ints.Remove(key); Prefs.Floats.Remove(key); Prefs.Strings.Remove(key); }

		public static void SetInt(string key, int value) { DeleteKey(key); Prefs.Ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); Prefs.Floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Prefs.Strings[key] = value; }

		public static int GetInt(string key, int defaultValue = 0) { int v; return Prefs.Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return Prefs.Floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Prefs.Strings.TryGetValue(key, out v) ? v : defaultValue; }
	}
}
