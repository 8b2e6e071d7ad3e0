using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: starts the game in a scene, runs each input line's frames with its keys
/// held ("SECONDS [KEY ...]"), then prints what a player would see and hear.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string firstScene="start";
		foreach (string arg in args)
		{
			if (arg=="--edit")
			{
				Scenes.EditMode=true;
			}
			else
			{
				firstScene=arg;
			}
		}
		if (!new[] {"start", "intro", "outro"}.Concat(Enumerable.Range(1, 21).Select(n => n.ToString(CultureInfo.InvariantCulture))).Contains(firstScene))
		{
			Console.Error.WriteLine("usage: dotnet run --project example [-- SCENE [--edit]], with SCENE one of start, intro, 1 to 21, outro");
			return 2;
		}
		EngineHost.Begin(Scenes.Build, firstScene);

		string line;
		while ((line=Console.ReadLine())!=null)
		{
			string[] words=line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length==0 || words[0].StartsWith("#"))
			{
				continue;
			}
			float seconds;
			List<KeyCode> keys=new List<KeyCode>();
			if (!float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || !ReadKeys(words.Skip(1), keys))
			{
				Console.Error.WriteLine("skipped \""+line+"\": expected SECONDS [KEY ...] with KeyCode names");
				continue;
			}
			Run(seconds, keys);
			Console.Write(View());
			if (EngineHost.QuitRequested)
			{
				Console.WriteLine("The game quit.");
				break;
			}
		}
		return 0;
	}

	/// <summary>Runs the frames of that many seconds with the keys held, stopping if the game quits.</summary>
	public static void Run(float seconds, IEnumerable<KeyCode> keys)
	{
		int frames=(int)Math.Round(seconds/EngineHost.FrameTime);
		for (int i=0;i<frames && !EngineHost.QuitRequested;i++)
		{
			EngineHost.Frame(keys);
		}
	}

	static bool ReadKeys(IEnumerable<string> names, List<KeyCode> keys)
	{
		foreach (string name in names)
		{
			KeyCode key;
			if (!Enum.TryParse(name, true, out key))
			{
				return false;
			}
			keys.Add(key);
		}
		return true;
	}

	/// <summary>The scene, the camera, the ship, the texts shown, the sprites in view, lights, music and sounds.</summary>
	public static string View()
	{
		StringBuilder view=new StringBuilder();
		view.AppendLine(string.Format(CultureInfo.InvariantCulture, "[{0:F2} s] scene {1}", EngineHost.ElapsedTime, EngineHost.SceneName));
		Camera cam=Camera.main;
		if (cam!=null)
		{
			view.AppendLine(string.Format(CultureInfo.InvariantCulture, "  camera ({0:F2}, {1:F2}) size {2:F2}", cam.transform.position.x, cam.transform.position.y, cam.orthographicSize));
		}
		GameObject ship=GameObject.Find("player_pivot_point");
		if (ship!=null)
		{
			float heading=ship.transform.rotation.eulerAngles.z;
			view.AppendLine(string.Format(CultureInfo.InvariantCulture, "  ship ({0:F2}, {1:F2}) heading {2:F0}", ship.transform.position.x, ship.transform.position.y, heading>180f ? heading-360f : heading));
		}

		List<string> sprites=new List<string>();
		List<string> enemies=new List<string>();
		List<string> lights=new List<string>();
		List<string> music=new List<string>();
		List<string> particles=new List<string>();
		foreach (GameObject go in EngineHost.Live())
		{
			Text text=go.GetComponent<Text>();
			if (text!=null && text.enabled && text.color.a>0f)
			{
				view.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} (size {1}, {2}): {3}", go.name, text.fontSize, Hex(text.color), text.text));
			}
			SpriteRenderer sprite=go.GetComponent<SpriteRenderer>();
			if (sprite!=null && sprite.enabled && cam!=null && EngineHost.InView(cam, go.transform.position))
			{
				sprites.Add(go.name+(sprite.sprite!=null ? "/"+sprite.sprite.name : "")+(sprite.flipX ? " (flipX)" : "")+(sprite.color.a<1f ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:F2})", sprite.color.a) : ""));
			}
			if (go.name.StartsWith("enemy_") && sprite!=null && sprite.enabled)
			{
				enemies.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:F2}, {2:F2}){3}", go.name, go.transform.position.x, go.transform.position.y, cam!=null && EngineHost.InView(cam, go.transform.position) ? "" : " unseen"));
			}
			Light light=go.GetComponent<Light>();
			if (light!=null && light.enabled)
			{
				lights.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:F2}", go.name, Hex(light.color), light.intensity));
			}
			AudioSource audio=go.GetComponent<AudioSource>();
			if (audio!=null && audio.isPlaying && go.name.EndsWith("_track"))
			{
				music.Add(string.Format(CultureInfo.InvariantCulture, "{0} at volume {1:F2}", go.name, audio.volume));
			}
			ParticleSystem system=go.GetComponent<ParticleSystem>();
			if (system!=null && system.isPlaying)
			{
				particles.Add(go.name);
			}
		}
		Line(view, "sprites", Counted(sprites));
		Line(view, "enemies", enemies);
		Line(view, "lights", lights);
		Line(view, "music", music);
		Line(view, "particles", Counted(particles));
		Line(view, "sounds", Counted(EngineHost.SoundsPlayed));
		EngineHost.SoundsPlayed.Clear();
		return view.ToString();
	}

	static IEnumerable<string> Counted(IEnumerable<string> names)
	{
		return names.GroupBy(n => n).Select(g => g.Count()>1 ? g.Key+" x"+g.Count() : g.Key);
	}

	static void Line(StringBuilder view, string title, IEnumerable<string> items)
	{
		if (items.Any())
		{
			view.AppendLine("  "+title+": "+string.Join(", ", items));
		}
	}

	static string Hex(Color color)
	{
		return "#"+string.Concat(new[] {color.r, color.g, color.b, color.a}.Select(c => ((int)Math.Round(Math.Max(0f, Math.Min(1f, c))*255f)).ToString("X2")));
	}
}
