/*
 * Checks that the splash scene hands over to the main menu after half a second, and that the menu
 * background's scale stretches its sprite to the camera's screen extents.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashGivesWayToMainMenuAfterHalfASecond()
	{
		Play.Scene("MainMenuScene");
		Application.LoadLevel("SplashScene");
		Engine.Frame();
		Engine.Frame();
		// At a 0.1 s frame time the loop runs four frames, so the splash still shows after six
		// frames and the menu loads on the seventh.
		for (int i = 1; i < 0.5f / Time.deltaTime; i++) Engine.Frame();
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackgroundFillsTheScreen()
	{
		Play.Scene("MainMenuScene");
		ScaleBackground background = Object.FindObjectsOfType<ScaleBackground>()[0];
		Vector3 size = background.GetComponent<tk2dSprite>().CurrentSprite.GetUntrimmedBounds().size;
		Rect screen = tk2dCamera.Instance.ScreenExtents;
		Vector3 scale = background.transform.localScale;
		Assert.Equal(screen.width / size.x, scale.x);
		Assert.Equal(screen.height / size.y, scale.y);
	}
}
