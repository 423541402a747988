/*
 * Checks hints in the gameplay scene. Each press plays one move of the level's solution, and after
 * a move of the player's own the hints start again from the level's start. Hints count as undoable
 * moves, and with none left a press opens an ad dialog whose OK grants thirty.
 */
using Xunit;

public class HintTests
{
	[Fact]
	public void HintsSolveTheLevelFromItsStart()
	{
		Play.Scene("GameplayScene", 1, 3);
		string screen = Play.Run("press hint", "press hint", "press hint");
		Assert.Contains("hints: 0", screen);
		Assert.Contains("win label", screen);
		Assert.Contains("level: 2", screen);
	}

	[Fact]
	public void AHintAfterAMoveOfOnesOwnStartsFromTheLevelsStartAndUndoStepsBackOneHint()
	{
		Play.Scene("GameplayScene", 1, 2);
		// Cell (1,0) empties and the board matches the solution's first move, the same as tapping
		// 0 1 from the start.
		string screen = Play.Run("tap 1 1", "press hint");
		Assert.Equal("....", Play.At(screen, 1, 0));
		Assert.Equal("1>..", Play.At(screen, 1, 1));
		Assert.Equal("2^1.", Play.At(screen, 2, 1));
		screen = Play.Run("press hint", "press undo");
		Assert.Equal("1>..", Play.At(screen, 1, 1));
		Assert.Equal("2^1.", Play.At(screen, 2, 1));
		Assert.Contains("moves: 1", screen);
	}

	[Fact]
	public void WithNoHintsLeftTheDialogOffersThirtyForAnAd()
	{
		Play.Scene("GameplayScene");
		string screen = Play.Run("press hint");
		Assert.Contains("ad dialog", screen);
		Assert.Contains("moves: 0", screen);
		Assert.Contains("AdsGol: an ad would show", Play.Log(() => screen = Play.Run("press ok")));
		Assert.Contains("hints: 30", screen);
		Assert.DoesNotContain("ad dialog", screen);
	}
}
