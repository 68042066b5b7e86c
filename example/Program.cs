// The start: dotnet run --project example, then one command a line (see the README).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Start("game.prefs");
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null)
			Commands.Run(line);
		PlayerPrefs.Save();//the end of the input closes the game's window
	}
}
