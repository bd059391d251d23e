// The example start: does the host's part (builds the scenes, runs the frames) and boots the game.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Boot();
		Engine.RunUntil(() => Application.loadedLevelName == "2.meniuri", 600);
		Console.WriteLine("scene: " + Application.loadedLevelName + ", coins: " + TheIndestructible.coins);
		return 0;
	}
}
