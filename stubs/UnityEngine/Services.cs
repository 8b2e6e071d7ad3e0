// Stand-in for the Unity engine, written from the calls of the scripts in src/: time, keys, the
// application, saved preferences and scenes, all served by the frame loop in EngineHost.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Every frame of the stand-in lasts 0.02 s.</summary>
		public static float deltaTime { get { return EngineHost.FrameTime; } }
	}

	public enum KeyCode
	{
		None,
		A, B, C, P, R,
		Space, Return, Escape, LeftShift, LeftArrow, RightArrow,
		Alpha1, Alpha2, Alpha3, Alpha4, Alpha5,
		Keypad1, Keypad2, Keypad3, Keypad4, Keypad5
	}

	public static class Input
	{
		/// <summary>True in the first frame the key is held.</summary>
		public static bool GetKeyDown(KeyCode key) { return EngineHost.held.Contains(key) && !EngineHost.heldBefore.Contains(key); }

		/// <summary>The key named by its letter, such as "a".</summary>
		public static bool GetKeyDown(string name) { return GetKeyDown(Named(name)); }

		/// <summary>True in the first frame after the key is let go.</summary>
		public static bool GetKeyUp(KeyCode key) { return !EngineHost.held.Contains(key) && EngineHost.heldBefore.Contains(key); }

		public static bool GetKey(KeyCode key) { return EngineHost.held.Contains(key); }

		static KeyCode Named(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) ? key : KeyCode.None;
		}
	}

	public static class Application
	{
		/// <summary>Ends the run: the frame loop reports it to the host.</summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	/// <summary>Strings kept in a plain text file, one "key=value" a line (EngineHost.PlayerPrefsFile).</summary>
	public static class PlayerPrefs
	{
		public static string GetString(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in prefs)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(EngineHost.PlayerPrefsFile, lines);
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (!File.Exists(EngineHost.PlayerPrefsFile))
			{
				return prefs;
			}
			foreach (string line in File.ReadAllLines(EngineHost.PlayerPrefsFile))
			{
				int split = line.IndexOf('=');
				if (split > 0)
				{
					prefs[line.Substring(0, split)] = line.Substring(split + 1);
				}
			}
			return prefs;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }

		public string name { get; private set; }
	}

	public static class SceneManager
	{
		/// <summary>The new scene is built at the end of the current frame.</summary>
		public static void LoadScene(string sceneName) { EngineHost.pendingScene = sceneName; }

		public static Scene GetActiveScene() { return new Scene(EngineHost.SceneName); }
	}
}
