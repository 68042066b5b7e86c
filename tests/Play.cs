using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//the engine stand-in's state is global: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test starts the example afresh, with its own prefs file, and reads what it prints
public abstract class Play : IDisposable
{
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;
	/// <summary>
	/// A fresh file per test keeps saved prefs from leaking between tests.
	/// </summary>
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected Play()
	{
		Console.SetOut(output);
		Scenes.Start(prefs);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	//runs the start's commands and returns what they printed
	protected string Run(params string[] lines)
	{
		string said = Said(() => { foreach(string line in lines) Commands.Run(line); });
		// Any output containing "Exception" fails the test.
		Assert.DoesNotContain("Exception", said);
		return said;
	}

	//what the call printed
	protected string Said(Action call)
	{
		// Only text printed after this point is returned, so earlier output never counts.
		int from = output.GetStringBuilder().Length;
		call();
		return output.ToString().Substring(from);
	}

	//saves the prefs and starts again, as a new run of the game
	protected void Restart(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		// The prefs are saved first so the new start reads the value back from the file.
		PlayerPrefs.Save();
		Scenes.Start(prefs);
	}

	protected Window Current { get { return UIManager.manager.CurrentWindow; } }
	protected GameObject Player { get { return PlayerCreator.manager.player; } }
	protected T Find<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }

	protected string Level1()
	{
		return Run("frames 100", "click play", "frames 100", "click accept", "frames 60", "click accept", "frames 120");
	}

	//a drag from the player by (dx, dy) pixels
	protected string Launch(float dx, float dy, int frames = 1)
	{
		Vector3 at = Camera.main.WorldToScreenPoint(Player.transform.position);
		return Run(Mouse(at.x, at.y), "down", Mouse(at.x + dx, at.y + dy), "up", "frames " + frames);
	}

	protected static string Mouse(float x, float y)
	{
		// Invariant formatting keeps 12.5 from becoming "12,5" under a comma-decimal culture.
		return FormattableString.Invariant($"mouse {x} {y}");
	}

	//collects the orbs and puts the player into the end portal
	protected string Finish()
	{
		foreach(ObjectiveOrb orb in SceneControl.manager.toCollect.ToArray())
			SceneControl.manager.Collect(orb);
		Player.transform.position = LevelFinish.manager.transform.position;
		return Run("frames 200");
	}

	protected int StarsShown(params string[] names)
	{
		return names.Count(n => Find<UISprite>(n).spriteName == "star_on");
	}
}
