/*
 * Plays the example game through its own text commands, with one xunit fact for each job the game
 * does. Each fact inherits Play, so it begins from a fresh start with its own prefs file and fails
 * on any printed exception. Run sends start commands such as frames, click, mouse, down, up, drag,
 * slider, key and show, then returns the printed lines that the facts search for sound, url,
 * everyplay, label and position text. Facts also read engine objects by name and PlayerPrefs
 * directly. Restart saves one pref and starts over, so a fact can begin with levels unlocked or
 * recording on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

//one test a job of the game, played from the example's start
public class JobTests : Play
{
	[Fact]
	public void MainMenuSlidesInAfterASecondWithMusic()
	{
		// Twenty-five frames in, no window is current yet; by frame 100 the main menu has slid in
		// to a y under 10, shows its play button at screen (480, 429) and has music at half
		// volume, as the prefs are new.
		Run("frames 25");
		Assert.Equal(Window.None, Current);
		Run("frames 75");
		Assert.Equal(Window.MainMenu, Current);
		Assert.True(Engine.Find("mainMenuWindow").transform.localPosition.y < 10);
		Assert.Contains("button play at (480.0, 429.0)", Run("show"));
		Assert.Equal(.5f, SoundManager.manager.musicVolume);
	}

	[Fact]
	public void PlayLoadsTheFirstUnlockedLevel()
	{
		// With level_unlocked saved as 2 before the fresh start, play loads level_2 rather than
		// level_1.
		Restart("level_unlocked", 2);
		Run("frames 100", "click play", "frames 60");
		Assert.Equal("level_2", Application.loadedLevelName);
		Assert.Equal(2, LevelInfo.manager.currentLevel);
	}

	[Fact]
	public void LevelStartsWithTipsThenSpawnsThePlayer()
	{
		// Two tips come one after the other, each closed by accept; the player is still absent
		// right after the second and spawns at (-25, -8.5) within 50 more frames, with the spawn
		// glow playing.
		Run("frames 100", "click play", "frames 100");
		Assert.Equal(Window.Tutorial, Current);
		Assert.Contains("tipText: Drag back", Run("show"));
		Run("click accept", "frames 60");
		string shown = Run("show");
		Assert.Contains("tipText: Collect every orb", shown);
		Assert.DoesNotContain("tipText: Drag back", shown);
		Run("click accept", "frames 30");
		Assert.Equal(Window.GameScreen, Current);
		Assert.Null(Player);
		Run("frames 50");
		Assert.Equal(new Vector3(-25, -8.5f), Player.transform.position);
		Assert.Equal("spawn", Find<tk2dSpriteAnimator>("spawnGlow").playing);
	}

	[Fact]
	public void DragAimsDrawsThePathAndReleaseLaunches()
	{
		Level1();
		Vector3 at = Camera.main.WorldToScreenPoint(Player.transform.position);
		// The press lands on the player's own screen point and the pointer moves 40 px left and
		// down; the launch goes opposite the drag, up and right, so the path ends right of the
		// player and the release gives velocity (5, 5).
		Assert.Contains("sound draw_path", Run(Mouse(at.x, at.y), "down", Mouse(at.x - 40, at.y - 40), "frames 1"));
		Assert.True(DragAndLaunch.AboutToLaunch);
		LineRenderer path = Engine.Live<LineRenderer>().Single();
		Assert.True(path.positions.Count > 10);
		Assert.True(path.positions.Last().x > Player.transform.position.x + 2);
		Assert.Contains("sound launch", Run("up"));
		Assert.Equal(new Vector2(5, 5), Player.rigidbody2D.velocity);
		// The same LineRenderer stays after the release, with at most one point left by ClearPath.
		Assert.True(path.positions.Count <= 1);
		Assert.Equal("1 Stroke", Find<UILabel>("strokes").text);
	}

	[Fact]
	public void FlightIsPulledByTheBlackHoleFloatsInZeroGravityAndTheCameraFollows()
	{
		Level1();
		// Launch drags by pixels and the player flies the other way, so (-80, -80) sends it up and
		// right.
		string said = Launch(-80, -80);
		float fastest = 0;
		float camera = -15;
		bool floated = false;
		// Over 110 frames the fact keeps the fastest x speed, the largest camera x starting from
		// -15, and whether gravity was ever off; the pull must take the speed past 10.2 and the
		// camera past x 0.
		for(int i = 0; i < 110; i++)
		{
			said += Run("frames 1");
			fastest = Mathf.Max(fastest, Player.rigidbody2D.velocity.x);
			camera = Mathf.Max(camera, Camera.main.transform.position.x);
			floated |= !Player.GetComponent<ForceManager>().applyGravity;
		}
		Assert.Contains("sound black_hole", said);
		Assert.True(fastest > 10.2f);
		Assert.True(floated);
		Assert.True(camera > 0);
	}

	[Fact]
	public void PortalSendsThePlayerOutOfItsPairTurnedAndTheMovablePortalSlides()
	{
		Level1();
		// An 80 px drag left fires the player right into the portal; ten frames later it comes out
		// of its pair at x 15, falling with almost no sideways speed.
		string said = Launch(-80, 0, 60);
		Assert.Contains("sound portal", said);
		Run("frames 10");
		Assert.Equal(15, Player.transform.position.x, 1);
		Assert.True(Player.rigidbody2D.velocity.y < -5 && Mathf.Abs(Player.rigidbody2D.velocity.x) < .01f);
		// After 200 frames the portal at screen (480, 384) is dragged 80 px right, which moves it
		// 2.5 units, from 15 to 17.5; dragging it to the screen's left edge leaves it at (10, 2),
		// where its slide stops.
		Run("frames 200", Mouse(480, 384), "down", Mouse(560, 384), "frames 20", "up");
		Assert.Equal(17.5f, Engine.Find("portalB").transform.position.x, 1);
		Run(Mouse(560, 384), "down", Mouse(0, 384), "frames 30", "up");
		Assert.Equal(new Vector3(10, 2), Engine.Find("portalB").transform.position);
	}

	[Fact]
	public void SpikeKillsThePlayerWhoRespawnsAtTheStartAsTheRespawnButtonDoes()
	{
		Level1();
		// An 80 px drag right fires the player left into the spike; the death animation plays, and
		// 45 frames later the player is back at the start.
		Assert.Contains("sound spike", Launch(80, 0, 15));
		Assert.Equal("spike_death", Find<tk2dSpriteAnimator>("spikeDeath(Clone)").playing);
		Run("frames 45");
		Assert.Equal(new Vector3(-25, -8.5f), Player.transform.position);
		Launch(-40, 0, 20);
		Assert.True(Player.transform.position.x > -22);
		// The respawn button gives the same start point and also zeroes the velocity.
		Run("click respawn", "frames 30");
		Assert.Equal(new Vector3(-25, -8.5f), Player.transform.position);
		Assert.Equal(Vector2.zero, Player.rigidbody2D.velocity);
		//a death cut short by leaving the level does not spare the player next time
		Launch(80, 0, 12);
		Run("click pause", "click pauseMainMenu");
		Level1();
		Launch(80, 0, 45);
		Assert.Equal(new Vector3(-25, -8.5f), Player.transform.position);
	}

	[Fact]
	public void FinishingSavesTheScoreUnlocksTheNextLevelAndShowsTheEndWindow()
	{
		Level1();
		// Two rightward launches, of 230 and then 60 frames, open and enter the end portal, so two
		// strokes are saved for level 1 and level 2 is unlocked.
		string said = Launch(-80, 0, 230) + Launch(-80, 0, 60);
		Assert.Contains("sound end_open", said);
		Assert.Contains("sound end_enter", said);
		Assert.Equal(Window.EndLevel, Current);
		Assert.Equal(2, PlayerPrefs.GetInt("level_unlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("level_1_current_strokes"));
		// After 200 frames the end window has filled in: two strokes, a stroke bonus of +1 and
		// four stars, counted by their star_on sprites.
		Run("frames 200");
		Assert.Contains("label levelCompleted: Level 1 Completed", said = Run("show"));
		Assert.Contains("label yourStrokes: 2", said);
		Assert.Contains("label strokeStars: +1", said);
		Assert.Equal(4, EndLevelWindow.manager.StarsAquired);
		Assert.Equal(4, StarsShown("star1", "star2", "star3", "star4"));
		Assert.True(Find<UIWidget>("controls").gameObject.activeSelf);
	}

	[Fact]
	public void EndWindowRestartsGoesToTheMenuOrToTheNextLevel()
	{
		Level1();
		Finish();
		// Restart from the end window clears the strokes and spawns a new player; next level loads
		// level_2, and after finishing that one the end window offers no nextLevel button.
		Run("click restartLevel", "frames 80");
		Assert.Equal(Window.GameScreen, Current);
		Assert.Equal("0 Strokes", Find<UILabel>("strokes").text);
		Assert.NotNull(Player);
		Finish();
		Run("click nextLevel", "frames 60");
		Assert.Equal("level_2", Application.loadedLevelName);
		Run("frames 150");
		Finish();
		Assert.Null(Engine.Find("nextLevel"));
		Run("click mainMenu", "frames 5");
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void HudShowsTheLevelAndRestartPutsMovedObjectsBack()
	{
		Level1();
		string shown = Run("frames 60", "show");
		Assert.Contains("levelName: Level 1", shown);
		// The HUD shows the level name, three optimal strokes and a time against a 20 s limit.
		Assert.Contains("optimalStrokes: 3 Optimal Strokes", shown);
		Assert.Contains("s / 20s", shown);
		Launch(-40, 0, 10);
		// portalB is moved by hand from (15, 2) to (19, 2); restart must put it back and reset the
		// player and strokes.
		Engine.Find("portalB").transform.position = new Vector3(19, 2);
		Run("click restart", "frames 70");
		Assert.Equal(new Vector3(15, 2), Engine.Find("portalB").transform.position);
		Assert.Equal(new Vector3(-25, -8.5f), Player.transform.position);
		Assert.Equal("0 Strokes", Find<UILabel>("strokes").text);
		Launch(-40, 0, 5);
		// Pausing mid-flight stops the player, and resume later brings back its speed of 5.
		Run("click pause", "frames 5");
		Assert.True(TimeManager.manager.GamePaused);
		Assert.Equal(Vector2.zero, Player.rigidbody2D.velocity);
	}

	[Fact]
	public void PauseMenuResumesShowsLevelsOptionsAndTheMainMenu()
	{
		Level1();
		Launch(-40, 0, 5);
		Run("click pause", "frames 60", "click pauseLevels", "frames 60");
		Assert.Equal(Window.HighScores, Current);
		Run("click levelsBack", "frames 60", "click pauseOptions", "frames 60");
		Assert.Equal(Window.Options, Current);
		Run("click back", "frames 60", "click resume", "frames 60");
		Assert.Equal(Window.GameScreen, Current);
		Assert.Equal(5, Player.rigidbody2D.velocity.x, 1);
		Run("click pause", "frames 60", "click pauseMainMenu", "frames 2");
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelListShowsStarsLocksScrollsAndLoadsAnUnlockedLevel()
	{
		PlayerPrefs.SetInt("level_1_current_strokes", 2);
		Restart("level_unlocked", 2);
		Run("frames 100", "click levels", "frames 80");
		string shown = Run("show");
		// The list builds 42 tiles; level_1 shows 4 stars from its two saved strokes, and level_3
		// is locked because only 2 levels are unlocked.
		Assert.Equal(42, Engine.Live<SingleLevel>().Count);
		Assert.Contains("tile level_1 at (280.0, 479.0), stars 4\n", shown);
		Assert.Contains("tile level_2 at (480.0, 479.0), stars 0\n", shown);
		Assert.Contains("tile level_3 at (680.0, 479.0), stars 0, locked", shown);
		// Dragging the list 150 px up moves level_1's tile from y 479 to 629.
		Run("drag tile 0 150", "frames 30");
		Assert.Equal(629, UIManager.manager.uiCamera.WorldToScreenPoint(Engine.Find("level_1").transform.position).y, 0);
		// After the drag back, a press on locked level_3 at (680, 479) loads nothing, while a
		// press on level_2 at (480, 479) loads it.
		Run("drag tile 0 -150", "frames 30", Mouse(680, 479), "down", "up", "frames 60");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Run(Mouse(480, 479), "down", "up", "frames 60");
		Assert.Equal("level_2", Application.loadedLevelName);
	}

	[Fact]
	public void OptionsSaveVolumesResetAfterConfirmingAndToggleRecording()
	{
		PlayerPrefs.SetInt("level_1_current_strokes", 2);
		Restart("level_unlocked", 2);
		// Leaving options saves the two slider values as music_volume and fx_volume.
		Run("frames 100", "click options", "frames 80", "slider music 0.2", "slider effects 0.8", "click back", "frames 60");
		Assert.Equal(.2f, PlayerPrefs.GetFloat("music_volume"));
		Assert.Equal(.8f, PlayerPrefs.GetFloat("fx_volume"));
		// Reset needs confirmation: back while the question waits keeps Options, decline keeps the
		// unlock, and confirm clears the unlock and strokes but not the volumes.
		Run("click options", "frames 80", "click resetGame", "click back");
		Assert.Equal(Window.Options, Current);
		Run("click decline");
		Assert.Equal(2, PlayerPrefs.GetInt("level_unlocked"));
		Run("click resetGame", "click confirm");
		Assert.Equal(1, PlayerPrefs.GetInt("level_unlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("level_1_current_strokes"));
		Assert.Equal(.8f, PlayerPrefs.GetFloat("fx_volume"));
		// recordYes saves record_pref 1 and updates the label; a later recordNo leaves recording
		// enabled.
		Run("click recording", "click recordYes");
		Assert.Equal(1, PlayerPrefs.GetInt("record_pref"));
		Assert.Equal("Recording is enabled", Find<UILabel>("recordingState").text);
		Run("click recording", "click recordNo");
		Assert.True(EveryPlayController.manager.RecordingEnabled);
	}

	[Fact]
	public void EscapeOpensTheQuitPanelWhichQuitsOrCancels()
	{
		// Escape opens the quit panel, and quitNo closes it without quitting.
		Run("frames 100", "key Escape");
		Assert.True(QuitConfirm.Showing);
		Run("click quitNo");
		Assert.False(QuitConfirm.Showing);
		Run("click options", "frames 80", "slider music 0.3", "click back", "frames 80", "key Escape", "click quitYes");
		Assert.True(Engine.quit);
		// Starting again from the same prefs file shows the music at 0.3, so the volume set before
		// quitting was kept.
		Scenes.Start(prefs);
		Assert.Contains("slider music 0.3", Run("frames 100", "click options", "frames 80", "show"));
		Run("click back", "frames 80", "click quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ExtraOpensItsLinksAndShowsOnTheMainMenuOnly()
	{
		// The homePage button sits at y 40 on the main menu and at y -495, below the screen, once
		// options is open.
		string said = Run("frames 100", "click homePage", "click goPro");
		Assert.Contains("url http://www.studio.example/", said);
		Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.blueprintpro", said);
		Assert.Contains("button homePage at (380.0, 40.0)", Run("show"));
		Run("click options", "frames 80");
		Assert.Contains("button homePage at (380.0, -495.0)", Run("show"));
	}

	[Fact]
	public void EachSoundEventPlaysOneOfItsClipsAtTheEffectsVolume()
	{
		Run("frames 100", "click options", "frames 80", "slider effects 0.25");
		Assert.Contains("sound click at 0.25", Run("click back"));
		// clips is in AudioEvent's order, since (AudioEvent)i pairs each event with the name at
		// the same index; only the start of each printed line is compared.
		string[] clips = { "star_2", "spike", "black_hole", "portal", "end_open", "end_enter", "wall_hit_", "collect", "draw_path", "launch", "click" };
		for(int i = 0; i < clips.Length; i++)
			Assert.StartsWith("sound " + clips[i], Said(() => SoundManager.manager.PlaySound((AudioEvent)i, 2)));
		// A call with the default param is also played at the 0.25 effects volume.
		Assert.Contains(" at 0.25", Said(() => SoundManager.manager.PlaySound(AudioEvent.Collect)));
	}

	[Fact]
	public void RecordingCoversEachLevelAndThePopupOffersItsVideo()
	{
		Restart("record_pref", 1);
		string said = Level1();
		Assert.Contains("everyplay recording", said);
		// A restart stops the recording and starts a new one.
		said = Run("click restart", "frames 80");
		Assert.Contains("everyplay stopped", said);
		Assert.Contains("everyplay recording", said);
		Finish();
		// After the finish and 100 frames, recording has stopped, the level number is in its
		// metadata, and the popup has slid to x -65.
		Run("frames 100");
		Assert.False(Everyplay.recording);
		Assert.Equal(1, Everyplay.metadata["level"]);
		Assert.Equal(-65, Engine.Find("everyplayPopup").transform.localPosition.x, 0);
		said = Run("click everyplay", "click lastVideo", "click share");
		Assert.Contains("everyplay shown", said);
		Assert.Contains("everyplay playing the last recording", said);
		Assert.Contains("everyplay sharing", said);
	}

	[Fact]
	public void AdOfferComesAfterRestartsAndPaysGems()
	{
		Level1();
		// Four restarts bring no offer; the fifth does, and adNo closes it without gems; five more
		// bring it back worth 10 gems, which adYes pays once the ad stub reports the ad watched.
		for(int i = 0; i < 4; i++)
			Run("click restart", "frames 70");
		Assert.Null(Engine.Find("adOffer"));
		Run("click restart", "frames 70", "click adNo");
		Assert.Null(Engine.Find("adOffer"));
		Assert.Equal("0", Find<UILabel>("gemCount").text);
		for(int i = 0; i < 5; i++)
			Run("click restart", "frames 70");
		Assert.Equal("10", Find<UILabel>("adValue").text);
		Assert.Contains("ad played", Run("click adYes"));
		Assert.Null(Engine.Find("adOffer"));
		Assert.Equal("10", Find<UILabel>("gemCount").text);
		Assert.Equal(10, PlayerPrefs.GetInt("playerGems"));
	}

	[Fact]
	public void DraggingTheBackgroundMovesTheCameraBetweenTheEdgesOnlyInALevelAndNotWhileAiming()
	{
		// On the main menu the background drag only has to run without an exception; in level 1
		// the camera follows the player to x 15, a 300 px drag right takes it below 10, and a 3000
		// px drag left stops it at 15 at most.
		Run("frames 100", "drag background -300 0");
		Level1();
		Launch(-80, 0, 260);
		Assert.Equal(15, Camera.main.transform.position.x, 0);
		Run("drag background 300 0");
		Assert.True(Camera.main.transform.position.x < 10);
		Run("drag background -3000 0");
		Assert.True(Camera.main.transform.position.x > 14 && Camera.main.transform.position.x <= 15);
		Vector3 at = Camera.main.WorldToScreenPoint(Player.transform.position);
		// With a press held on the player, a background drag leaves camPos at 15.
		Run(Mouse(at.x, at.y), "down", "drag background 300 0");
		Assert.True(DragAndLaunch.AboutToLaunch);
		Assert.Equal(15, CameraController.manager.camPos.x);
	}

	[Fact]
	public void SmallPartsLockTheFrameRateSortLayersPulseAndShowDigits()
	{
		Level1();
		Launch(-40, 0);
		// A launch is enough to have set 30 fps and a screen that never sleeps.
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal("Scene", Engine.Live<LineRenderer>().Single().sortingLayerName);
		Assert.Equal(2, Player.GetComponent<TrailRenderer>().sortingLayerID);
		Assert.Equal("Scene", Find<Renderer>("openIndicator").sortingLayerName);
		// The pulse sprite's alpha changes within five frames.
		float pulse = Find<tk2dSprite>("pulse").color.a;
		Run("frames 5");
		Assert.NotEqual(pulse, Find<tk2dSprite>("pulse").color.a);
		EndLevelInfo info = EndLevelWindow.manager.GetComponentInChildren<EndLevelInfo>();
		// After a one-digit 5, SetUp(-125) must show minus, 1, 2 and 5, with hundredsDigit and
		// zecimalDigit enabled, thousandsDigit off, and the info at local (15, 80).
		info.SetUp(5);
		info.SetUp(-125);
		DigitNumber digits = info.numberClass;
		Assert.Equal("minus 1 2 5", string.Join(" ", new[] { digits.signDigit, digits.hundredsDigit, digits.zecimalDigit, digits.unitDigit }.Select(d => d.spriteName)));
		Assert.True(digits.hundredsDigit.enabled && digits.zecimalDigit.enabled);
		Assert.False(digits.thousandsDigit.enabled);
		Assert.Equal(new Vector3(15, 80), info.transform.localPosition);
		// A FrameCounter on the player writes into the time label; within two frames it logs a
		// reminder and shows 30 fps.
		FrameCounter counter = Player.AddComponent<FrameCounter>();
		counter.fps = Find<UILabel>("time");
		Assert.Contains("log remember to remove", Run("frames 2"));
		Assert.Equal("30 fps", counter.fps.text);
		// PositionLog prints the player's name, player(Clone), each frame.
		Player.AddComponent<PositionLog>();
		Assert.Contains("player(Clone)", Run("frames 1"));
	}

	[Fact]
	public void TitleShineSweepsTheMainMenu()
	{
		// The title shine moves its clip offset between two frames.
		Run("frames 40");
		float x = Find<UIPanel>("titleShine").clipOffset.x;
		Run("frames 2");
		Assert.NotEqual(x, Find<UIPanel>("titleShine").clipOffset.x);
	}
}
