/*
 * Keeps the level (default 1) and hint count (default 0) in PlayerPrefs. Both setters add their
 * argument to the stored value rather than replacing it.
 */
using UnityEngine;

public class GameDataController {
	
	private static GameDataController _instance = new GameDataController();
	
	public static GameDataController instance
	{
		get {return _instance;}
	}
	
	public int level
	{
		get {return PlayerPrefs.GetInt("level", 1);}
	}
	
	public int hintsCount
	{
		get {return PlayerPrefs.GetInt("hints", 0);}
	}
	
	public void setCurLevel(int count)
	{
		PlayerPrefs.SetInt("level", level+count);
	}
	
	public void addHintsCount(int count)
	{
		PlayerPrefs.SetInt("hints", hintsCount+count);
	}
}
