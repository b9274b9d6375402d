// Stand-in for the Unity engine's static services (UnityEngine): Time, Input, PlayerPrefs, Application,
// Debug and Screen. PlayerPrefs keeps its values in the file that the PLAYERPREFS_PATH setting names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	// A key is up in the one frame after it is released; the host names the released key.
	public static class Input
	{
		public static bool GetKeyUp(string name)
		{
			return name == Engine.keyUp;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return GetKeyUp(key.ToString().ToLowerInvariant());
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		public static string path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(Path.GetTempPath(), "playerprefs.txt"); }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
					{
						string[] pair = line.Split('=');
						values[pair[0]] = int.Parse(pair[1]);
					}
				}
				return values;
			}
		}

		internal static void Unload()
		{
			values = null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			SceneManager.LoadScene(name);
		}

		// No browser here: the address is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("[Browser] " + url);
		}

		// As in Unity, the scripts hear OnApplicationQuit and PlayerPrefs are written; the host then ends.
		public static void Quit()
		{
			foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy).ToList())
			{
				go.SendMessage("OnApplicationQuit");
			}
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		Landscape = 3
	}

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}
}
