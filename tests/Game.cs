using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in a scene as the example host does, with Random seeded, a fresh PlayerPrefs
/// file and the scripts' static totals cleared, and runs frames with keys held.
/// </summary>
static class Game
{
	public static void Begin(string scene, bool edit = false, params string[] prefs)
	{
		UnityEngine.Random.InitState(11);
		Scenes.EditMode = edit;
		EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllLines(EngineHost.PlayerPrefsFile, prefs);
		typeof(player_controls).GetField("totalNumOfDeaths", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		typeof(score_controls).GetField("selectedSaveSlot", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		EngineHost.Begin(Scenes.Build, scene);
	}

	public static void Hold(float seconds, params KeyCode[] keys)
	{
		Program.Run(seconds, keys);
	}

	/// <summary>Runs frames with no key until the condition holds; false if it never does.</summary>
	public static bool Until(Func<bool> condition, float maxSeconds)
	{
		for (int i = 0; i < maxSeconds / EngineHost.FrameTime && !condition(); i++)
		{
			EngineHost.Frame(new KeyCode[0]);
		}
		return condition();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public static Transform Ship { get { return Find("player_pivot_point").transform; } }
	public static player_controls Player { get { return Get<player_controls>("player_pivot_point"); } }
	public static string Scene { get { return EngineHost.SceneName; } }

	/// <summary>The ship's heading in degrees, left turns positive.</summary>
	public static float Heading
	{
		get
		{
			float z = Ship.rotation.eulerAngles.z;
			return z > 180f ? z - 360f : z;
		}
	}

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	public static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>Holds the keys until the start menu's options are shown, then presses the key.</summary>
	public static void ChooseFromMenu(KeyCode key)
	{
		Assert.True(Until(() => Get<start_menu_controls>("start-menu").startMenuDisplayed, 25f));
		Hold(0.1f, key);
	}

	/// <summary>Flies level 1's straight path, shooting the slider once it is in view.</summary>
	public static void FlyStraightShootingTheSlider()
	{
		Hold(5.5f);
		Hold(0.1f, KeyCode.Space);
	}

	/// <summary>Puts the released ship just below the exit portal, heading for it.</summary>
	public static void JumpToPortal()
	{
		Assert.True(Until(() => Find("start") == null, 2f));
		Ship.position = new Vector3(0f, Scenes.PortalY - 2f, 0f);
	}
}
