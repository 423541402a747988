/*
 * Stretches the background sprite so its untrimmed size fills the tk2d camera's screen extents; a
 * screen 20 wide and a sprite 4 wide give x scale 5.
 */
using UnityEngine;

public class ScaleBackground : MonoBehaviour {

	private tk2dSprite background;
	
	// Use this for initialization
	void Start () {
		background = GetComponent<tk2dSprite>();
		
		background.transform.localScale = new Vector3(tk2dCamera.Instance.ScreenExtents.width/background.CurrentSprite.GetUntrimmedBounds().size.x, 
														tk2dCamera.Instance.ScreenExtents.height/background.CurrentSprite.GetUntrimmedBounds().size.y,
														10);
	}
	

}
