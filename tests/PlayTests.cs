/*
 * Exercises the gameplay rules through Play, reading each cell as square type and direction,
 * target type and arrow. A tap moves a square one cell along its direction, pushing the square
 * ahead of it, and an arrow it lands on turns it. A square moved off the board disappears.
 * Covering every target wins and loads the next level, undo and reset restore earlier boards, and
 * ads show when level 3 starts and on the back key.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void LevelStartsAndATapMovesPushesAndTurnsOnArrows()
	{
		string screen = Play.Scene("GameplayScene");
		Assert.Equal("1>..", Play.At(screen, 0, 1));
		Assert.Equal("2^..", Play.At(screen, 1, 1));
		Assert.Equal("..1.", Play.At(screen, 2, 1));
		// Square 1 moves right into (1,1) and pushes square 2 onto target 1 at (2,1).
		screen = Play.Run("tap 0 1");
		Assert.Equal("....", Play.At(screen, 0, 1));
		Assert.Equal("1>..", Play.At(screen, 1, 1));
		Assert.Equal("2^1.", Play.At(screen, 2, 1));
		screen = Play.Scene("GameplayScene", 2);
		Assert.Equal("...>", Play.At(screen, 0, 1));
		// Square 3 moves down from (0,0) onto the right arrow at (0,1) and turns to face right.
		screen = Play.Run("tap 0 0");
		Assert.Equal("3>.>", Play.At(screen, 0, 1));
	}

	[Fact]
	public void ASquareThatLeavesTheBoardIsGoneAndPushesNothing()
	{
		Play.Scene("GameplayScene", 3);
		string screen = Play.Run("tap 0 6");
		Assert.Equal("..5.", Play.At(screen, 0, 6));
		Assert.Equal("1>..", Play.At(screen, 1, 0));
		Assert.Equal("....", Play.At(screen, 1, 1));
	}

	[Fact]
	public void CoveringEveryTargetWinsAndTheNextLevelLoads()
	{
		Play.Scene("GameplayScene");
		string screen = Play.Run("tap 0 1", "tap 2 1", "tap 1 1");
		Assert.Matches("win label: (Perfect|Excellent|Brilliant|Good)", screen);
		Assert.Contains("level: 2", screen);
		// The win label and the next level number show while level 1's finished board is still up;
		// after one second of waiting, level 2's board replaces it.
		Assert.Equal("1>1.", Play.At(screen, 2, 1));
		Assert.Equal(-10, MatrixController.instance.transform.localPosition.x);
		Assert.Equal(10, GUIScript.instance.transform.localPosition.x);
		screen = Play.Run("wait 1");
		Assert.Equal("3v..", Play.At(screen, 0, 0));
		Assert.DoesNotContain("win label", screen);
	}

	[Fact]
	public void UndoTakesBackOneMoveAtATime()
	{
		Play.Scene("GameplayScene");
		Play.Run("tap 0 1", "tap 2 1");
		string screen = Play.Run("press undo");
		Assert.Equal("2^1.", Play.At(screen, 2, 1));
		Assert.Equal("1>..", Play.At(screen, 1, 1));
		screen = Play.Run("press undo", "tap 0 1");
		Assert.Equal("2^1.", Play.At(screen, 2, 1));
		Play.Scene("GameplayScene", 2);
		Play.Run("tap 0 0", "tap 0 1");
		screen = Play.Run("press undo");
		Assert.Equal("3>.>", Play.At(screen, 0, 1));
		Assert.Equal("..3.", Play.At(screen, 1, 1));
		screen = Play.Run("press undo");
		Assert.Equal("3v..", Play.At(screen, 0, 0));
		Assert.Contains("moves: 0", screen);
		Play.Scene("GameplayScene", 3);
		// Undo brings back a square that left the board, and it sits on its target again.
		screen = Play.Run("tap 0 6", "press undo");
		Assert.Equal("5v5.", Play.At(screen, 0, 6));
	}

	[Fact]
	public void ResetShowsTheLevelAsItStarted()
	{
		string start = Play.Scene("GameplayScene");
		Play.Run("tap 0 1");
		Assert.Equal(start, Play.Run("press reset"));
	}

	[Fact]
	public void OnlyEveryThirdLevelShowsAnAdWhenItStarts()
	{
		Assert.DoesNotContain("ad would show", Play.Log(() => Play.Scene("GameplayScene", 1)));
		Assert.DoesNotContain("ad would show", Play.Log(() => Play.Scene("GameplayScene", 2)));
		Assert.Contains("AdsGol: an ad would show", Play.Log(() => Play.Scene("GameplayScene", 3)));
	}

	[Fact]
	public void BackKeyShowsAnAdAndTheMainMenu()
	{
		Play.Scene("GameplayScene");
		Assert.Contains("HZManager: an ad would show", Play.Log(() => Play.Run("back")));
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}
}
