/*
 * Shows the splash scene for half a second, then loads the main menu.
 */
using UnityEngine;

public class SplashScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke("changeScene", 0.5f);
	}
	
	private void changeScene()
	{
		Application.LoadLevel("MainMenuScene");
	}
}
