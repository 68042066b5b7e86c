// The start's commands: turns typed lines into frames and input, and prints what the scene shows.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Every command that changes the game ends by running frames through Frames, except mouse and
/// show, so each command's effects appear after its own frames.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same under any locale; bad text throws
	/// FormatException, which Run(string) catches and prints.
	/// </summary>
	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public static void Frames(int count)
	{
		// Stops early once the game has quit; a count of zero or less runs no frame.
		for(int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	//the active object of that name, with what NGUI sends it
	private static GameObject Target(string name)
	{
		GameObject target = Engine.Find(name);
		// A missing object is only reported: click and slider still run their frame, while drag
		// stops without one.
		if(target == null)
			Console.WriteLine("no active " + name);
		return target;
	}

	public static void Run(string line)
	{
		// Repeated spaces give no empty words, so a blank or all-space line gives no words and
		// does nothing.
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return;
		try
		{
			Run(words);
		}
		catch(Exception e)
		{
			// A missing argument (IndexOutOfRangeException) or a bad number ends up here, so one
			// bad line does not end the input loop.
			Console.WriteLine("cannot " + line + ": " + e.Message);
		}
	}

	private static void Run(string[] words)
	{
		GameObject target;
		switch(words[0])
		{
		case "frames":
			Frames(int.Parse(words[1]));
			break;
		case "click":
			if((target = Target(words[1])) != null)
				target.SendMessage("OnClick");
			Frames(1);
			break;
		case "drag":
			if((target = Target(words[1])) == null)
				break;
			// The drag is split into ten equal moves: "drag x 50 -20" sends (5, -2) ten times, and
			// with the press and release frames the command runs twelve frames.
			Vector2 step = new Vector2(Number(words[2]), Number(words[3])) / 10;
			target.SendMessage("OnPress", true);
			Frames(1);
			for(int i = 0; i < 10; i++)
			{
				target.SendMessage("OnDrag", step);
				Frames(1);
			}
			target.SendMessage("OnPress", false);
			Frames(1);
			break;
		case "slider":
			UISlider slider = (target = Target(words[1])) != null ? target.GetComponent<UISlider>() : null;
			// A slider that is missing or disabled is left as it is, but the frame still runs.
			if(slider != null && slider.enabled)
				slider.value = Number(words[2]);
			Frames(1);
			break;
		case "mouse":
			// Moves the pointer without running a frame, so the next down, up or frames command
			// sees the new position.
			Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
			break;
		case "down":
		case "up":
			// The single frame that follows sees the flag, and Engine.Frame clears input at its
			// end.
			Engine.Press(words[0] == "down");
			Frames(1);
			break;
		case "key":
			// Enum.Parse is case-sensitive here, so the name must match a KeyCode exactly; an
			// unknown name throws and is printed by Run(string).
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			Frames(1);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command " + words[0]);
			break;
		}
	}

	private static string OnScreen(Transform t)
	{
		// UI objects are projected through the UI camera, while the player line below uses
		// Camera.main.
		Vector3 p = UIManager.manager.uiCamera.WorldToScreenPoint(t.position);
		return new Vector2(p.x, p.y).ToString();
	}

	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", window " + UIManager.manager.CurrentWindow);
		foreach(UILabel label in Engine.Live<UILabel>())
			Console.WriteLine("label " + label.name + ": " + label.text);
		foreach(UIButton button in Engine.Live<UIButton>())
			Console.WriteLine("button " + button.name + " at " + OnScreen(button.transform) + (button.isEnabled ? "" : " disabled"));
		foreach(UISlider slider in Engine.Live<UISlider>())
			Console.WriteLine("slider " + slider.name + " " + PlayerPrefs.Text(slider.value));
		foreach(SingleLevel tile in Engine.Live<SingleLevel>())
			Console.WriteLine("tile " + tile.name + " at " + OnScreen(tile.transform) + ", stars " + Array.FindAll(tile.stars, s => s.enabled && s.spriteName == tile.spriteUnlocked).Length + (tile.sprite.color.r < 1 ? ", locked" : ""));
		// The player, strokes and orbs are reported only outside the main menu.
		if(!SceneControl.manager.MainMenuScene)
		{
			GameObject player = PlayerCreator.manager.player;
			if(player != null)
				Console.WriteLine("player at " + (Vector2)player.transform.position + ", on screen " + (Vector2)Camera.main.WorldToScreenPoint(player.transform.position) + ", velocity " + player.rigidbody2D.velocity);
			Console.WriteLine("strokes " + PersistentDataManager.manager.CurrentStrokes + ", orbs " + SceneControl.manager.collected.Count + " of " + SceneControl.manager.toCollect.Count);
		}
		foreach(System.Collections.Generic.KeyValuePair<string, object> pref in PlayerPrefs.All())
			Console.WriteLine("pref " + pref.Key + " = " + PlayerPrefs.Text(pref.Value));
	}
}
