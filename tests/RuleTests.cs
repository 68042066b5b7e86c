/*
 * Play-through tests that drive the game with scripted input and frame steps, then assert on
 * labels, saved PlayerPrefs and physics state. Each test first loads a start point, either level 1
 * or a restart with a preset level_unlocked value. Stars, unlocks, level loading, path prediction,
 * portals, scene bounds and the ad offer are each checked at their edge cases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

//the rules the jobs rest on, at their edges
public class RuleTests : Play
{
	//level 1 wants 3 strokes in 20s; a finish after about 3s earns a time star
	[Theory]
	[InlineData(7, 0)]
	[InlineData(6, 1)]
	public void StarsDropOneForEachStrokeOverTheOptimal(int strokes, int stars)
	{
		// each Stroke call adds one stroke before the level is finished.
		Level1();
		for(int i = 0; i < strokes; i++)
			PersistentDataManager.manager.Stroke();
		Finish();
		Run("frames 100");
		Assert.Equal(stars, StarsShown("star1", "star2", "star3", "star4"));
		Assert.True(Find<UIWidget>("controls").gameObject.activeSelf);
	}

	/// <summary>
	/// the first case, with no strokes and an immediate finish, shows +1 and +1 and is worth 4. The
	/// second uses 9 strokes and 600 frames to push both labels down to -3 and -1, worth 0.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "+1", "+1", 4)]
	[InlineData(9, 600, "-3", "-1", 0)]
	public void EndWindowClampsItsStarsToTheirRange(int strokes, int frames, string strokeStars, string timeStars, int worth)
	{
		Level1();
		for(int i = 0; i < strokes; i++)
			PersistentDataManager.manager.Stroke();
		Run("frames " + frames);
		Finish();
		Assert.Equal(strokeStars, Find<UILabel>("strokeStars").text);
		Assert.Equal(timeStars, Find<UILabel>("timeStars").text);
		Assert.Equal(worth, EndLevelWindow.manager.StarsAquired);
		// the saved time bonus holds the same number as the time label.
		Assert.Equal(int.Parse(timeStars), PlayerPrefs.GetInt("level_1_time_stars_bonus"));
	}

	[Fact]
	public void LevelTilesCountStarsFromStrokesAndBonusNeverBelowNoneAndNoneWhenUnplayed()
	{
		// level_2's saved bonus of -3 still shows 0 stars, not fewer. level_3 has a bonus but no
		// stroke count and also shows 0.
		PlayerPrefs.SetInt("level_1_current_strokes", 7);
		PlayerPrefs.SetInt("level_1_time_stars_bonus", 1);
		PlayerPrefs.SetInt("level_2_current_strokes", 5);
		PlayerPrefs.SetInt("level_2_time_stars_bonus", -3);
		PlayerPrefs.SetInt("level_3_time_stars_bonus", 2);
		Restart("level_unlocked", 3);
		string shown = Run("frames 100", "click levels", "frames 80", "show");
		Assert.Contains("tile level_1 at (280.0, 479.0), stars 1\n", shown);
		Assert.Contains("tile level_2 at (480.0, 479.0), stars 0\n", shown);
		Assert.Contains("tile level_3 at (680.0, 479.0), stars 0\n", shown);
		// the fourth star image on the level_1 tile stays off.
		Assert.False(Engine.Find("level_1").GetComponent<SingleLevel>().stars[3].enabled);
	}

	[Fact]
	public void FinishingAnEarlierLevelKeepsLaterLevelsUnlocked()
	{
		Restart("level_unlocked", 5);
		// the tile at (280, 479) is level_1, as the tile positions in the test above show. The two
		// accepts pass the windows shown before play.
		Run("frames 100", "click levels", "frames 80", Mouse(280, 479), "down", "up", "frames 150", "click accept", "frames 60", "click accept", "frames 120");
		Finish();
		// finishing level 1 leaves the unlock count at 5 and does not lower it to 2.
		Assert.Equal(5, PlayerPrefs.GetInt("level_unlocked"));
	}

	[Fact]
	public void PlayPastTheLastLevelLoadsTheLastOne()
	{
		// with 7 unlocked, play loads level_2 as the last level.
		Restart("level_unlocked", 7);
		Run("frames 100", "click play", "frames 60");
		Assert.Equal("level_2", Application.loadedLevelName);
	}

	[Fact]
	public void LevelWithoutTipsGoesStraightToTheGame()
	{
		Restart("level_unlocked", 2);
		Run("frames 100", "click play", "frames 150");
		Assert.Equal(Window.GameScreen, Current);
		// the player sits at its start point on the game screen.
		Assert.Equal(new Vector3(-25, -8.5f), Player.transform.position);
	}

	[Fact]
	public void PredictedPathBouncesOffWallsAndCrossesPortals()
	{
		Level1();
		// the shot starts at (0, -6) and heads right at speed 10. The path never reaches x 4.6 and
		// ends at least 1 short of its furthest x, so it has turned back.
		PathPrediction.manager.PredictPath(new Vector3(0, -6), 1, new Vector2(10, 0), new Vector2(20, 0), .5f, .5f);
		Vector3[] path = Engine.Live<LineRenderer>().Single().positions.ToArray();
		Assert.True(path.Max(p => p.x) < 4.6f);
		Assert.True(path.Last().x < path.Max(p => p.x) - 1);
		PathPrediction.manager.PredictPath(new Vector3(-12, -7.5f), 1, new Vector2(10, 0), new Vector2(20, 0), .5f, .5f);
		// the shot from (-12, -7.5) splits into two lines. The second starts at the exit portal's
		// x of 15 and drops more than 2.
		LineRenderer[] lines = Engine.Live<LineRenderer>().Where(l => l.positions.Count > 1).ToArray();
		Assert.Equal(2, lines.Length);
		Assert.Equal(15, lines[1].positions[0].x, 0);
		Assert.True(lines[1].positions.Last().y < lines[1].positions[0].y - 2);
	}

	[Fact]
	public void PortalTurnsTheVelocityByTheAnglesBetweenThePairAndCapsTheSpeedAfterwards()
	{
		Level1();
		Portal entry = Engine.Find("portalA").GetComponent<Portal>();
		Portal exit = entry.pair;
		Assert.Equal(exit.centerBack.position, entry.GetTeleportPoint(new Vector3(-8.5f, -7.5f), new Vector3(10, 0)));
		// a rightward speed of 10 entering from the front comes out as a downward speed of 10 from
		// the exit's back.
		Assert.Equal(new Vector3(0, -10), entry.AdjustVelocity(new Vector3(-8.5f, -7.5f), new Vector3(10, 0)));
		Assert.Equal(exit.centerFront.position, entry.GetTeleportPoint(new Vector3(-7.5f, -7.5f), new Vector3(-5, 0)));
		Assert.Equal(entry.centerBack.position, exit.GetTeleportPoint(new Vector3(15, 1.5f), new Vector3(0, 10)));
		Vector3 back = exit.AdjustVelocity(new Vector3(15, 1.5f), new Vector3(0, 10));
		Assert.Equal(-10, back.x, 3);
		Assert.Equal(0, back.y, 3);
		Player.transform.position = new Vector3(-10, -7.5f);
		Player.rigidbody2D.velocity = new Vector2(80, 0);
		Run("frames 11");
		// after going through at speed 80, the player's speed is cut to about 60.
		Assert.InRange(Player.rigidbody2D.velocity.magnitude, 59, 61);
	}

	[Fact]
	public void SceneBoundsTurnBackAPlayerGoingPastThem()
	{
		Level1();
		Vector2[] from = { new Vector2(-30.5f, 0), new Vector2(30.5f, 0), new Vector2(0, 10.5f), new Vector2(0, 10.5f) };
		Vector2[] going = { new Vector2(-5, 3), new Vector2(5, 3), new Vector2(2, 4), new Vector2(2, -4) };
		Vector2[] turned = { new Vector2(5, 3), new Vector2(-5, 3), new Vector2(2, -4), new Vector2(2, -4) };
		for(int i = 0; i < from.Length; i++)
		{
			Player.transform.position = from[i];
			Player.rigidbody2D.velocity = going[i];
			Run("frames 1");
			Assert.Equal(turned[i].x, Player.rigidbody2D.velocity.x, 1);
			// within one frame, y may drop by up to 0.5. A downward y at the top edge is kept, not
			// flipped.
			Assert.InRange(Player.rigidbody2D.velocity.y - turned[i].y, -.5f, 0);
		}
	}

	[Fact]
	public void AdOfferComesAfterTwoFinishedLevels()
	{
		Level1();
		Finish();
		Assert.Null(Engine.Find("adOffer"));
		Run("click nextLevel", "frames 200");
		Finish();
		Assert.NotNull(Engine.Find("adOffer"));
		// the second finish shows the offer and resets the finished-level counter to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("adFinishedLevelCount"));
	}
}
