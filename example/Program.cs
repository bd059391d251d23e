// The example start: does the host's part (builds the scenes, runs the frames, feeds the touches)
// and plays one level as a player does: mode, world, level, then the screen points to shoot at.
// dotnet run --project example -- puzzle 1 1 240,700 100,650
// dotnet run --project example -- generate   (prints a random level in the level file form)
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	static readonly string[] Colours = { "", "yellow", "red", "green", "blue", "magenta", "gray", "cyan", "black", "", "coin", "rock", "trigger", "ice", "rainbow", "lightning" };

	public static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "generate")
		{
			Scenes.Boot("Generator", Environment.TickCount);
			Engine.Frame();
			return 0;
		}
		// stand-ins on this machine answer the score server (the level modal, a win's upload) and
		// the Facebook pictures' address
		ScoreServer scores = new ScoreServer();
		PictureServer pictures = new PictureServer();
		scores.Start();
		pictures.Start();
		Environment.SetEnvironmentVariable("WWW_HOSTS", "scores.example=" + scores.Address + ";graph.facebook.com=" + pictures.Address);
		bool arcade = args.Length > 0 && args[0] == "arcade";
		string world = "w" + (args.Length > 1 ? args[1] : "1"), level = args.Length > 2 ? args[2] : "1";
		// saved progress up to the chosen level, so its button is the one open on the map
		PlayerPrefs.SetInt("first_play", 1);
		PlayerPrefs.SetString(arcade ? "last_world_arc" : "last_world", world);
		PlayerPrefs.SetString(arcade ? "last_lvl_unlocked_arc" : "last_lvl_unlocked", level);
		Scenes.Boot();
		Engine.RunUntil(() => Application.loadedLevelName == "2.meniuri", 100);
		Engine.Frame();
		GameObject.Find(arcade ? "3.Arcade" : "2.Puzzle").SendMessage("OnClick");
		Scenes.LevelButton(world, int.Parse(level)).SendMessage("OnClick");
		Engine.Frames(30);
		GameObject.Find("6.play").SendMessage("OnClick");
		if (!Engine.RunUntil(() => Application.loadedLevelName == "3.level", 100) || !Engine.RunUntil(() => Cannon_Actions.bubbleStopped, 60))
			return Fail("the level did not start");
		Console.WriteLine((arcade ? "arcade " : "puzzle ") + world + "-" + level + ": " + Report());

		foreach (string point in args.Skip(3))
		{
			string[] xy = point.Split(',');
			Vector2 aim = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
			Engine.Touch(TouchPhase.Began, new Vector2(240, 107));
			Engine.Frame();
			Engine.Touch(TouchPhase.Moved, aim);
			Engine.Frame();
			Engine.Touch(TouchPhase.Ended, aim);
			Engine.Frame();
			Engine.RunUntil(() => Cannon_Actions.bubbleStopped && !GameObject.Find("altceva") && !GameObject.FindGameObjectWithTag("todestroy") || Ended() != null, 600);
			Engine.Frames(30);
			Console.WriteLine("shot " + point + ": " + Report());
			if (Ended() != null)
				break;
		}
		Console.WriteLine(Ended() ?? "not finished");
		return Engine.Errors.Count == 0 ? 0 : Fail(Engine.Errors.Count + " script errors");
	}

	static string Ended()
	{
		return GameObject.Find("7.Win") ? "won" : GameObject.Find("7.Lose") ? "lost" : null;
	}

	static string Report()
	{
		string left = string.Join(", ", GameObject.FindGameObjectsWithTag("bila").GroupBy(b => b.GetComponent<AnimationManager>().culoarea)
			.OrderBy(g => g.Key).Select(g => g.Count() + " " + Colours[Math.Min(g.Key, Colours.Length - 1)]));
		return "left " + (left == "" ? "none" : left) + "; score " + stats.scorul + ", coins " + TheIndestructible.coins;
	}

	static int Fail(string why)
	{
		Console.WriteLine(why);
		return 1;
	}
}
