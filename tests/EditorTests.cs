/*
 * Drives the level editor through Play: it places squares and targets, plays and undoes moves on
 * the edited board, and saves it. The saved file is then loaded as level 99 in the gameplay scene,
 * which is checked to start from the edited layout and to be winnable with two hints. A second
 * test shows that tapping an empty cell moves nothing.
 */
using System;
using System.IO;
using Xunit;

public class EditorTests
{
	[Fact]
	public void AnEditedLevelIsSavedAndTheGamePlaysIt()
	{
		Play.Scene("EditorScene");
		Play.Run("tap 1 1", "press target1", "press element2", "tap 0 1", "press elementright1");
		Play.Run("tap 2 1", "press up", "tap 2 0", "press target2");
		// Taps in the editor play moves, and the undo takes back only the last of them.
		string screen = Play.Run("tap 0 1", "tap 2 1", "tap 1 1", "press undo", "type edited", "press save");
		Assert.Equal("2^2.", Play.At(screen, 2, 0));
		Assert.DoesNotContain("win label", screen);
		string saved = File.ReadAllText("DesktopsquaresLevel_edited.txt");
		Assert.Equal("8:1:\n2:1:\n1:4:\n15:\n2:\n8:14:\n1:2:\n0:1:\n1:2:\n", saved.Replace(Environment.NewLine, "\n"));
		string level = Path.Combine(AppContext.BaseDirectory, "Resources", "levels", "DesktopsquaresLevel_99.txt");
		File.Move("DesktopsquaresLevel_edited.txt", level, true);
		try
		{
			screen = Play.Scene("GameplayScene", 99, 2);
			Assert.Equal("1>..", Play.At(screen, 0, 1));
			Assert.Equal("2v1.", Play.At(screen, 1, 1));
			Assert.Equal("...^", Play.At(screen, 2, 1));
			// Only target 2 is left here, because the file keeps the layout as placed, not where
			// the moves left the squares.
			Assert.Equal("..2.", Play.At(screen, 2, 0));
			Assert.Contains("win label", Play.Run("press hint", "press hint"));
		}
		finally { File.Delete(level); }
	}

	[Fact]
	public void TappingACellWithoutASquareSelectsItAndMovesNothing()
	{
		Play.Scene("EditorScene");
		Play.Run("tap 1 1", "press element1");
		string screen = Play.Run("tap 3 3", "press target3");
		Assert.Equal("1v..", Play.At(screen, 1, 1));
		Assert.Equal("..3.", Play.At(screen, 3, 3));
		Assert.Contains("moves: 0", screen);
	}
}
