/*
 * Wires the hint, undo and reset buttons to MatrixController and shows the hint count from
 * GameDataController. Awake publishes the instance, and OnEnable and OnDisable add and remove the
 * click handlers, so all three buttons must be set first. A hint click spends one hint and asks
 * for a hint, or shows the dialog when none are left.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour {
	
	public tk2dUIItem hintButton;
	public tk2dUIItem undoButton;
	public tk2dUIItem resetButton;
	public tk2dTextMesh hintsLabel;
	
	private static GUIScript _instance;
	
	public static GUIScript instance
	{
		get {return _instance;}
	}
	
	private void Awake(){
		_instance = this;
	}
	
	private void Start () {
		setHintsCount();
	}
	
	private void OnEnable()
	{
		hintButton.OnClick += hintClicked;
		undoButton.OnClick += undoClicked;
		resetButton.OnClick += resetClicked;
	}
	
	private void OnDisable()
	{
		hintButton.OnClick -= hintClicked;
		undoButton.OnClick -= undoClicked;
		resetButton.OnClick -= resetClicked;
	}
	
	private void hintClicked()
	{
		if (GameDataController.instance.hintsCount>0)
		{
			GameDataController.instance.addHintsCount(-1);
			setHintsCount();
			MatrixController.instance.hint();
		}
		else
		{
			MatrixController.instance.showDialog();
		}
	}
	
	private void undoClicked()
	{
		MatrixController.instance.undo();
	}
	
	private void resetClicked()
	{
		MatrixController.instance.resetLevel();
	}
	
	public void setHintsCount()
	{
		hintsLabel.text = GameDataController.instance.hintsCount.ToString();
	}
}
