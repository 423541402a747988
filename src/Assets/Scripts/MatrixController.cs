/*
 * Runs a sliding-tile puzzle on a grid of cells and also serves as a level editor. In play mode it
 * reads a nine-line, colon-separated level text asset into parallel arrays, builds the grid and
 * spawns elements. Clicking an element moves it one cell in its direction, pushing any occupant
 * ahead and removing elements that leave the grid. Before every move, each element's state goes
 * into a per-type snapshot list, which undo steps back through and hint clears when it rebuilds
 * the board. In editor mode the grid starts empty, UI buttons place elements, targets and arrows
 * on the clicked cell, and save writes the same nine-line format.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Holoville.HOTween;

public class MatrixController : MonoBehaviour {
	
	/// <summary>
	/// When true, Start builds an empty grid without loading a level, and createMatrix skips
	/// directions, targets and elements.
	/// </summary>
	public bool editor = false;
	public GameObject showAddObject;
	public tk2dUIItem okButton;
	public tk2dTextMesh winLabel;
	public GameObject guiObject;
	
	public Camera camera;
	
	/// <summary>
	/// Cells are numbered column by column, so cell index = column * rowsCount + row; with
	/// rowsCount 5, column 1 row 2 is cell 7.
	/// </summary>
	public int rowsCount;
	public int columnsCount;
	/// <summary>
	/// Spacing between neighbouring cells in local units; rows step down and columns step right
	/// from the first cell at (x-2, y+3).
	/// </summary>
	public float offset;

	private List<Cell> cellsList = new List<Cell>();
	
	private List<Element> elementsList = new List<Element>();
	/// <summary>
	/// Parallel arrays from the level file: entry i gives the start cell, type and move type of
	/// element i.
	/// </summary>
	private int[] elements;
	private int[] elementsTypes;
	private int[] elementsMoveTypes;
	
	/// <summary>
	/// Parallel arrays: cell cellsWithDirection[i] gets direction cellDirection[i], and
	/// cellsWithTargets pairs with cellType the same way.
	/// </summary>
	private int[] cellsWithDirection;
	private int[] cellDirection;
	
	private int[] cellsWithTargets;
	private int[] cellType;
	
	/// <summary>
	/// Parallel arrays from the last two level lines: the move number of each hint and the element
	/// type to click on that move.
	/// </summary>
	private int[] moveCountHint;
	private int[] elementHint;
	
	

	//*editor
	private Cell selectedCell = null;
	/// <summary>
	/// Element being moved; findPathForElement reads its move type even while it pushes other
	/// elements.
	/// </summary>
	private Element selectedElement = null;
	
	//undo
	//snapshots element1
	private List<HistoryData> firstElementSnapshots = new List<HistoryData>();
	//snapshots element2
	private List<HistoryData> secondElementSnapshots = new List<HistoryData>();
	//snapshots element3
	private List<HistoryData> thirdElementSnapshots = new List<HistoryData>();
	//snapshots element4
	private List<HistoryData> fourthElementSnapshots = new List<HistoryData>();
	//snapshots element5
	private List<HistoryData> fifthElementSnapshots = new List<HistoryData>();
	
	/// <summary>
	/// Type of the element clicked on each move, in order; saveClicked writes it out as the hint
	/// lines, and undo pops the last entry.
	/// </summary>
	private List<int> hintsList = new List<int>();
	/// <summary>
	/// Elements pushed off the grid, kept so undo can re-create them.
	/// </summary>
	private List<Element> removedElements = new List<Element>();
	
	/// <summary>
	/// Moves since load or the last hint reset; _hintMovesCount counts only hint moves, so the two
	/// differ once the player moves by hand.
	/// </summary>
	private int _movesCount;
	private int _hintMovesCount;

	public int movesCount{
		get{
			return _movesCount;
		}
	}
	
	/// <summary>
	/// Set in Awake, so the last MatrixController to wake is the one instance returns.
	/// </summary>
	private static MatrixController _instance;
	
	public static MatrixController instance
	{
		get {return _instance;}
	}
	
	private void Awake(){
		_instance = this;	
	}
	
	public tk2dUITextInput nameInput;
	// Use this for initialization
	private void Start () {
		if (!editor)
		{
			initLevel();
		}
		else
		{
			createMatrix();
		}
		// Shows an ad when the level number is a multiple of 3.
		if (GameDataController.instance.level%3==0)
			AdsGol.instance.showAd();
	}
	
	public void showDialog()
	{
		TweenParms addTweenParams = new TweenParms()
				.Prop("localPosition", new Vector3(0,0,-3))			
				.Ease(EaseType.EaseOutBack)					
				.Delay(0);
		// Slides the dialog to the origin over half a second with an overshoot ease.
		HOTween.To(showAddObject.transform, 0.5f, addTweenParams);
	}
	
	/// <summary>
	/// Hides the dialog by sliding it up to y 23, then grants 30 hints, refreshes the hint counter
	/// and shows an ad.
	/// </summary>
	private void okClicked()
	{
		TweenParms addTweenParams = new TweenParms()
				.Prop("localPosition", new Vector3(0,23,-3))			
				.Ease(EaseType.EaseInBack)					
				.Delay(0f);
		HOTween.To(showAddObject.transform, 0.5f, addTweenParams);
		GameDataController.instance.addHintsCount(30);
		GUIScript.instance.setHintsCount();
		AdsGol.instance.showAd();
	}
	
	private void initLevel()
	{
		// The path prefix matches the file name saveClicked produces, where the Desktop enum name
		// is put in front of the name.
		TextAsset levelText  = (TextAsset)Resources.Load("levels/DesktopsquaresLevel_"+GameDataController.instance.level);
		// Lines are split on '\n' only; with "\r\n" endings the '\r' lands in the last token after
		// the trailing colon, which the Length-1 bounds below skip.
		string[] lines = levelText.text.Split(new char[] {'\n'});
		
		// Line order: element cells, element types, element move types, direction cells, direction
		// values, target cells, target values, hint move numbers, hint element types.
		string[] levelValues = lines[0].Split(new char[] {':'});
		string[] typeValues = lines[1].Split(new char[] {':'});
		string[] elementClickType = lines[2].Split(new char[]{':'});
		
		string[]directionCells = lines[3].Split(new char[]{':'});
		string[]directionValues = lines[4].Split(new char[]{':'});
		
		string[]targetCells = lines[5].Split(new char[]{':'});
		string[]targetValues = lines[6].Split(new char[]{':'});
		
		string[]moveCountHints = lines[7].Split(new char[]{':'});
		string[]HintsMoveElement = lines[8].Split(new char[]{':'});
		
		// Each value is written with a trailing colon, so every split line ends in an empty token,
		// hence Length-1; a line "3:7:" gives two elements.
		elements = new int[levelValues.Length-1];
		elementsTypes = new int[levelValues.Length-1];
		elementsMoveTypes = new int[elementClickType.Length-1];
		
		cellsWithDirection = new int[directionCells.Length-1];
		cellDirection = new int[directionCells.Length-1];
		
		cellsWithTargets = new int[targetCells.Length-1];
		cellType = new int[targetCells.Length-1];
		
		moveCountHint = new int[moveCountHints.Length-1];
		elementHint = new int[moveCountHints.Length-1];
		
		Debug.Log("lenght=="+levelValues.Length);
		for (int i=0; i<levelValues.Length-1; i++)
		{
			int index=-1;
			int type=-1;
			int moveType=-1;
			
			// int.TryParse sets the out value to 0 when parsing fails, so an unparsable token
			// becomes 0, not -1.
			int.TryParse(levelValues[i],out index);
			int.TryParse(typeValues[i],out type);
			int.TryParse(elementClickType[i],out moveType);
			elements[i]=index;
			elementsTypes[i]=type;
			elementsMoveTypes[i]=moveType;
		}
		
		for (int i=0; i<directionCells.Length-1; i++)
		{
			int index=-1;
			int indexDirection=-1;
			int.TryParse(directionCells[i],out index);
			int.TryParse(directionValues[i],out indexDirection);
			
			cellsWithDirection[i]=index;
			cellDirection[i]=indexDirection;
		}
		
		for (int i=0; i<targetCells.Length-1; i++)
		{
			int index=-1;
			int type=-1;
			int.TryParse(targetCells[i],out index);
			int.TryParse(targetValues[i],out type);
			
			cellsWithTargets[i]=index;
			cellType[i]=type;
		}
		
		for (int i =0; i < moveCountHints.Length-1; i++)
		{
			int index=-1;
			int elementMove=-1;
			int.TryParse(moveCountHints[i],out index);
			int.TryParse(HintsMoveElement[i],out elementMove);
			
			moveCountHint[i]=index;
			elementHint[i]=elementMove;
		}
		
		for (int i =0; i < moveCountHint.Length; i++)
		{
			Debug.Log("hint on move "+moveCountHint[i]);
			Debug.Log("element to move"+elementHint[i]);
		}
		// The arrays must be filled before createMatrix, which reads them to place directions,
		// targets and elements.
		createMatrix();
	}
	
	/// <summary>
	/// Lays cells out column by column from (x-2, y+3), stepping down by offset per row and right
	/// by offset per column; in play mode it also applies directions and targets and spawns
	/// elements.
	/// </summary>
	private void createMatrix()
	{
		float newPosX = transform.localPosition.x-2;
		float newPosY = transform.localPosition.y+3;
		
		int cellIndex=0;
		
		for (int column=0; column<columnsCount; column++)
		{
			for (int row=0; row<rowsCount; row++)
			{
				// Direction and type are set to 0 here, so the level data alone decides them.
				GameObject cell = (GameObject)Instantiate(Resources.Load("Prefabs/cell"));
				
				Cell c = cell.GetComponent<Cell>();
				c.index = cellIndex;
				
				c.direction = 0;
				c.type = 0;
				
				c._rowId = row;
				c._columnId = column;
				
				c.transform.parent = transform;
				c.transform.localPosition = new Vector3(newPosX, newPosY, -0.1f);
				
				if (!editor)
				{
					// All pairs are scanned, so if a cell is listed twice the last entry wins; the
					// same holds for targets.
					for (int i=0; i<cellsWithDirection.Length;i++)
					{
						if (cellsWithDirection[i]==cellIndex)
						{
							c.direction = cellDirection[i];
							
						}
					}
				
					for (int i=0; i<cellsWithTargets.Length;i++)
					{
						if (cellsWithTargets[i]==cellIndex)
						{
							c.type = cellType[i];
						}
					}
				}
				
				cellsList.Add(c);
				
				if (!editor)
				{
					for (int i=0; i < elements.Length; i++)
					{
						if (elements[i]==cellIndex)
						{
							// A cell holding an element starts out not free; setFreeCells later
							// recomputes this from elementsList.
							c.isFree = false;
							GameObject elementGo = (GameObject)Instantiate(Resources.Load("Prefabs/element"));
							Element e = elementGo.GetComponent<Element>();
							e.type=elementsTypes[i];
							e.transform.localPosition = new Vector3(newPosX, newPosY, -0.3f);
							e.setMoveType(elementsMoveTypes[i]);
							e.transform.parent = transform;
							e.cellIndex=cellIndex;
							e.rowId = row;
							e.columnId = column;
							
							elementsList.Add(e);
						}
					}
				}
				
				newPosY -= offset;				
				cellIndex++;
			}
			
			newPosX+=offset;
			// Resets y so the next column starts again at the top row.
			newPosY = transform.localPosition.y+3;
		}
	}
	
	/// <summary>
	/// Editor placement: spawns an element on the cell, storing the cell and direction as its start
	/// values for saveClicked and undo, then recomputes cell occupancy.
	/// </summary>
	private void addElementOnMatrix(Cell _cl, int elementType, int elementDirection)
	{
		GameObject elementGo = (GameObject)Instantiate(Resources.Load("Prefabs/element"));
				Element e = elementGo.GetComponent<Element>();
				
				e.transform.parent = transform;
				e.transform.localPosition = getPosToMoveElement(_cl.index);
				
				e.startCellIndex = _cl.index;
				e.startMoveType = elementDirection;
				e.cellIndex = _cl.index;
				e.rowId = _cl._rowId;
				e.columnId = _cl._columnId;
				e.type = elementType;
				e.setMoveType(elementDirection);
				
				elementsList.Add(e);
		setFreeCells();
	}
	
	private void setCellDirection(Cell _cl,int direction)
	{
		_cl.direction = direction;
	}
	
	private void setCellTarget(Cell _cl, int targetType)
	{
		_cl.type = targetType;
	}
	
	/// <summary>
	/// Elements take the cell's local x and y with z -0.3, while cells sit at -0.1.
	/// </summary>
	private Vector3 getPosToMoveElement(int index)
	{
		return new Vector3( cellsList[index].transform.localPosition.x, cellsList[index].transform.localPosition.y, -0.3f);
	}
	
	private void elementClicked(Element el)
	{
		// Set before pathing because findPathForElement reads selectedElement.
		selectedElement = el;
		findPathForElement(el);
	}
	
	
	/// <summary>
	/// Moves el one cell: type 1 steps row +1 (index +1), 2 row -1 (index -1), 3 column -1 (index
	/// -rowsCount), 4 column +1 (index +rowsCount); with rowsCount 5, type 4 from cell 7 (column 1,
	/// row 2) lands on cell 12.
	/// </summary>
	private void findPathForElement(Element el)
	{
		int cellIndex = el.cellIndex;
		int rowCoordinates = el.rowId;
		int columnCoordinates = el.columnId;
		
		// The direction comes from selectedElement, not el, so pushed elements travel the same way
		// as the clicked one.
		switch (selectedElement.moveType)
		{
			case 1:
				cellsList[cellIndex].isFree = true;
				cellIndex+=1;				
				rowCoordinates+=1;
				break;
			
			case 2:
				cellsList[cellIndex].isFree = true;
				cellIndex-=1;
				rowCoordinates-=1;
				break;
			case 3:
				cellsList[cellIndex].isFree = true;
				cellIndex-=rowsCount;
				columnCoordinates-=1;
				break;
			case 4:
				cellsList[cellIndex].isFree = true;
				cellIndex+=rowsCount;
				columnCoordinates+=1;
				break;
		}
		
		// The bounds check uses row and column, since an index step of ±1 at a column edge would
		// wrap into the next column.
		if (rowCoordinates>rowsCount-1 || rowCoordinates<0 || columnCoordinates>columnsCount-1 || columnCoordinates<0)
		{
			// Leaving the grid removes the element; it goes to removedElements so undo can bring
			// it back.
			elementsList.Remove(el);
			removedElements.Add(el);
			el.deleteElement();
			return;
		}
		else
		{
			el.moveTo(getPosToMoveElement(cellIndex));
		}
		
		try
		{
			// An occupied destination pushes its occupant first; el.cellIndex is updated only
			// afterwards, so Find matches the occupant rather than el. Any exception in the chain
			// is discarded, and the destination's isFree is left to setCellFree or setFreeCells.
			if (!cellsList[cellIndex].isFree)
			{
				findPathForElement(elementsList.Find(x => x.cellIndex==cellIndex));
			}
		}
		catch{}
		el.rowId = rowCoordinates;
		el.columnId = columnCoordinates;
		
		el.cellIndex = cellIndex;
		
	}
	
	
	/// <summary>
	/// Updates one cell's occupancy; if the cell has a direction arrow, the element on it takes
	/// that direction as its move type. Ends with a win check.
	/// </summary>
	public void setCellFree(int index, bool free)
	{
		cellsList[index].isFree = free;
		if (cellsList[index].direction!=0)	
		{
			elementsList.Find(x => x.cellIndex == index).setMoveType(cellsList[index].direction);
		}
		
		chekWin ();
	}
	
	public int getCellDirection(int cellIndex)
	{
		return cellsList[cellIndex].direction;
	}
	
	/// <summary>
	/// A win needs every target cell (type not 0) to hold an element of the same type; with no
	/// target cells the level counts as won. Any exception, such as an occupied target with no
	/// element in elementsList, is discarded and no win follows.
	/// </summary>
	private void chekWin()
	{
		bool won = true;
		
		List<Cell> targetCells = new List<Cell>();
		try{
		for (int i=0; i<cellsList.Count; i++)
		{
			if (cellsList[i].type!=0)
			{
				targetCells.Add(cellsList[i]);
			}
		}
		for (int i=0; i<targetCells.Count; i++)
		{
			if (targetCells[i].isFree)
			{
				won = false;
				break;
			}
			
			if (targetCells[i].type!=elementsList.Find(x => x.cellIndex == targetCells[i].index).type)
			{
				won = false;
				break;
			}
		}
		
		if (won)
		{
			Debug.Log("WINNNNNNNNN");
			// Without the play toggle on, a win is only logged.
			if (playSwitcher.IsOn)
			{
				//+1 level
				GameDataController.instance.setCurLevel(1);
				showWin();
			}
		}
		}
		catch{}
		
	}
	
	private void showWin()
	{
		
		// Random.Range with ints excludes the maximum, giving 0 to 3, one per label.
		int perfectLabel = Random.Range(0,4);
		switch (perfectLabel)
		{
		case 0: 
			winLabel.text = "Perfect";
			break;
		case 1:
			winLabel.text = "Excellent";
			break;
		case 2:
			winLabel.text = "Brilliant";
			break;
		case 3:
			winLabel.text = "Good";
			break;
		}
		// The 0.6 s delay starts the label after the 0.5 s slides of board and GUI.
		TweenParms okParams = new TweenParms()
				   .Prop("localPosition", new Vector3(0,0,-1))			
				   .Ease(EaseType.EaseOutBack)					
				   .Delay(0.6f);
		HOTween.To(winLabel.transform, 0.5f, okParams);
		
		TweenParms matrixParams = new TweenParms()
				   .Prop("localPosition", new Vector3(-10,0,-1))			
				   .Ease(EaseType.EaseInBack)					
				   .Delay(0f);
		HOTween.To(this.gameObject.transform, 0.5f, matrixParams);
		
		TweenParms guiParams = new TweenParms()
				   .Prop("localPosition", new Vector3(10,0,-1))			
				   .Ease(EaseType.EaseInBack)					
				   .Delay(0f);
		HOTween.To(guiObject.transform, 0.5f, guiParams);
		
		// Reloads the gameplay scene after two seconds, once the tweens have finished.
		Invoke("changeScene", 2f);
	}
	
	private void changeScene()
	{
		Application.LoadLevel("GameplayScene");
	}
	
	/// <summary>
	/// Rebuilds the starting layout: destroys all elements, respawns them from the parsed arrays as
	/// createMatrix does, recomputes occupancy and clears all snapshots and removed elements. Cells
	/// keep their directions and targets.
	/// </summary>
	private void hintReset()
	{
		for (int i=0; i<elementsList.Count; i++)
		{
			Destroy(elementsList[i].gameObject);
		}
		elementsList.Clear();
		
		float newPosX = transform.localPosition.x-2;
		float newPosY = transform.localPosition.y+3;
		
		int cellIndex=0;
		
		for (int column=0; column<columnsCount; column++)
		{
			for (int row=0; row<rowsCount; row++)
			{
				if (!editor)
				{
					for (int i=0; i < elements.Length; i++)
					{
						if (elements[i]==cellIndex)
						{
							GameObject elementGo = (GameObject)Instantiate(Resources.Load("Prefabs/element"));
							Element e = elementGo.GetComponent<Element>();
							e.type=elementsTypes[i];
							e.transform.localPosition = new Vector3(newPosX, newPosY, -0.3f);
							e.setMoveType(elementsMoveTypes[i]);
							e.transform.parent = transform;
							e.cellIndex=cellIndex;
							e.rowId = row;
							e.columnId = column;
							
							elementsList.Add(e);
						}
					}
				}
				
				newPosY -= offset;				
				cellIndex++;
			}
			
			newPosX+=offset;
			newPosY = transform.localPosition.y+3;
		}
		setFreeCells();
		firstElementSnapshots.Clear();
		secondElementSnapshots.Clear();
		thirdElementSnapshots.Clear();
		fourthElementSnapshots.Clear();
		fifthElementSnapshots.Clear();
		removedElements.Clear();
	}
	
	//backlight of move
	public void hint()
	{
		// If the player moved by hand since the last hint, hints restart from the initial layout
		// so the stored solution applies.
		if (_movesCount!=_hintMovesCount)
		{
			hintReset();
			_movesCount=0;
			_hintMovesCount = 0;
		}
		// indexHint stays 0 when no hint matches the current move. The matched value, not i,
		// becomes the index; saveClicked writes each hint's position as its move number, so in
		// saved files the two are equal.
		int indexHint=0;
		for (int i=0; i < moveCountHint.Length; i++)
		{
			if (movesCount==moveCountHint[i])
			{
				indexHint = moveCountHint[i];
				break;
			}
		}
		Element el = null;
		// Picks the first element of the hinted type; the move then runs like a click, with a
		// snapshot first.
		for (int i=0; i<elementsList.Count; i++)
		{
			if (elementsList[i].type==elementHint[indexHint])
			{
				el = elementsList[i];
				break;
			}
		}
		makeSnapshot();
		elementClicked(el);
		_movesCount++;
		_hintMovesCount++;
	}
	
	public void resetLevel()
	{
		Application.LoadLevel("GameplayScene");
	}
	
	/// <summary>
	/// Reverses the last move. With one element per type, each type's list gains one snapshot per
	/// move the element is on the board, so a removed element whose list length equals movesCount
	/// was still present before the last move; it is re-created at its start cell and then restored
	/// like the others.
	/// </summary>
	public void undo()
	{
		List<HistoryData>[] snapshots = {firstElementSnapshots, secondElementSnapshots, thirdElementSnapshots, fourthElementSnapshots, fifthElementSnapshots};
		// x.type-1 maps types 1 to 5 onto the five lists.
		foreach (Element el in removedElements.FindAll(x => snapshots[x.type-1].Count==movesCount))
		{
			removedElements.Remove(el);
			addElementOnMatrix(cellsList[el.startCellIndex], el.type, el.startMoveType);
		}
		foreach (Element el in elementsList)
		{
			Debug.Log("el type"+el.type);
			// Restores each element to its state before the last move and drops that entry; index
			// movesCount-1 and the last entry coincide when a list holds one snapshot per move.
			if (_movesCount>0)
			{
				switch (el.type)
				{
				case 1:
					el.moveUndo(firstElementSnapshots[movesCount-1]);
					firstElementSnapshots.RemoveAt(firstElementSnapshots.Count-1);
					break;
				case 2:
					el.moveUndo(secondElementSnapshots[movesCount-1]);
					secondElementSnapshots.RemoveAt(secondElementSnapshots.Count-1);
					break;
				case 3:
					el.moveUndo(thirdElementSnapshots[movesCount-1]);
					thirdElementSnapshots.RemoveAt(thirdElementSnapshots.Count-1);
					break;
				case 4:
					el.moveUndo(fourthElementSnapshots[movesCount-1]);
					fourthElementSnapshots.RemoveAt(fourthElementSnapshots.Count-1);
					break;
				case 5:
					el.moveUndo(fifthElementSnapshots[movesCount-1]);
					fifthElementSnapshots.RemoveAt(fifthElementSnapshots.Count-1);
					break;
				}
		
			}
		}
		
		if (movesCount>0)
		{
			_movesCount--;
			if (hintsList.Count>0) hintsList.RemoveAt(hintsList.Count-1);
		}
		// Occupancy is recomputed from the restored element cells.
		setFreeCells ();
	}
	
	/// <summary>
	/// Rebuilds occupancy from scratch: every cell free, then each element's cell taken.
	/// </summary>
	private void setFreeCells ()
	{
		foreach (Cell cl in cellsList)
		{
			cl.isFree = true;
		}
		
		for (int i=0; i<elementsList.Count; i++)
		{
			cellsList[elementsList[i].cellIndex].isFree = false;
		}
	}
	
	//elements
	[SerializeField] public tk2dUIItem element1;
	[SerializeField] public tk2dUIItem element2;
	[SerializeField] public tk2dUIItem element3;
	[SerializeField] public tk2dUIItem element4;
	[SerializeField] public tk2dUIItem element5;
	
	[SerializeField] public tk2dUIItem elementup1;
	[SerializeField] public tk2dUIItem elementup2;
	[SerializeField] public tk2dUIItem elementup3;
	[SerializeField] public tk2dUIItem elementup4;
	[SerializeField] public tk2dUIItem elementup5;
	
	[SerializeField] public tk2dUIItem elementright1;
	[SerializeField] public tk2dUIItem elementright2;
	[SerializeField] public tk2dUIItem elementright3;
	[SerializeField] public tk2dUIItem elementright4;
	[SerializeField] public tk2dUIItem elementright5;
	
	[SerializeField] public tk2dUIItem elementleft1;
	[SerializeField] public tk2dUIItem elementleft2;
	[SerializeField] public tk2dUIItem elementleft3;
	[SerializeField] public tk2dUIItem elementleft4;
	[SerializeField] public tk2dUIItem elementleft5;
	
	//targets
	
	[SerializeField] public tk2dUIItem target1;
	[SerializeField] public tk2dUIItem target2;
	[SerializeField] public tk2dUIItem target3;
	[SerializeField] public tk2dUIItem target4;
	[SerializeField] public tk2dUIItem target5;
	
	//directions
	
	[SerializeField] public tk2dUIItem upArrow;
	[SerializeField] public tk2dUIItem downArrow;
	[SerializeField] public tk2dUIItem rightArrow;
	[SerializeField] public tk2dUIItem leftArrow;
	
	//save
	[SerializeField] public tk2dUIItem saveButton;
	
	//editor switcher
	[SerializeField] public tk2dUIToggleButton playSwitcher;
	

	
	private void Update()
	{
		// The Android back key shows an ad and returns to the main menu.
		if (Application.platform==RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				HZManager.showHZAd();
				Application.LoadLevel("MainMenuScene");
			}
		}
		if (Input.GetButtonDown("Fire1"))
		{
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit))
			{
				// A clicked cell becomes the target for the editor placement buttons.
				if (hit.transform.GetComponent<Cell>()!=null) selectedCell = hit.transform.GetComponent<Cell>();
				Element el=null;
				for (int i=0; i<elementsList.Count; i++)
				{
					
					el = elementsList[i];
					// A click on an element counts as one move: snapshot every element, move this
					// one, count the move and record its type for hints.
					if (el.transform == hit.transform)
					{
						makeSnapshot();
						elementClicked(el);
						_movesCount+=1;
						hintsList.Add(el.type);
					}
				}
				
				
				
			}
		}
	}
	
	/// <summary>
	/// Appends each element's position, cell and move type to the list for its type; types outside
	/// 1 to 5 are not recorded. Runs before every move so undo can step back.
	/// </summary>
	private void makeSnapshot()
	{
		
		for (int i=0; i<elementsList.Count; i++)
		{
			Element el = elementsList[i];
			Debug.Log("make snapshot");
			HistoryData h  = new HistoryData();
			h.rowId = el.rowId;
			h.columnId = el.columnId;
			h.direction=el.moveType;
			h.cellIndex = el.cellIndex;
			h.pos = el.transform.localPosition;
			switch (el.type)
			{
			case 1:
				firstElementSnapshots.Add(h);
				break;
			case 2:
				secondElementSnapshots.Add(h);
				break;
			case 3:
				thirdElementSnapshots.Add(h);
				break;
			case 4:
				fourthElementSnapshots.Add(h);
				break;
			case 5:
				fifthElementSnapshots.Add(h);
				break;
			}
		}
	}
	
	/// <summary>
	/// OnDisable detaches the same set of handlers, so disabling and re-enabling does not attach
	/// them twice.
	/// </summary>
	private void OnEnable()
	{
		okButton.OnClick += okClicked;
		
		element1.OnClick+= element1Clicked;
		element2.OnClick+= element2Clicked;
		element3.OnClick+= element3Clicked;
		element4.OnClick+= element4Clicked;
		element5.OnClick+= element5Clicked;
		
		elementup1.OnClick+= elementup1Clicked;
		elementup2.OnClick+= elementup2Clicked;
		elementup3.OnClick+= elementup3Clicked;
		elementup4.OnClick+= elementup4Clicked;
		elementup5.OnClick+= elementup5Clicked;
		
		elementright1.OnClick+= elementright1Clicked;
		elementright2.OnClick+= elementright2Clicked;
		elementright3.OnClick+= elementright3Clicked;
		elementright4.OnClick+= elementright4Clicked;
		elementright5.OnClick+= elementright5Clicked;
		
		elementleft1.OnClick+= elementleft1Clicked;
		elementleft2.OnClick+= elementleft2Clicked;
		elementleft3.OnClick+= elementleft3Clicked;
		elementleft4.OnClick+= elementleft4Clicked;
		elementleft5.OnClick+= elementleft5Clicked;
		
		target1.OnClick+= target1Clicked;
		target2.OnClick+= target2Clicked;
		target3.OnClick+= target3Clicked;
		target4.OnClick+= target4Clicked;
		target5.OnClick+= target5Clicked;
		
		upArrow.OnClick+= upClicked;
		downArrow.OnClick+= downClicked;
		rightArrow.OnClick+= rightClicked;
		leftArrow.OnClick+= leftClicked;
		
		saveButton.OnClick+= saveClicked;
	}
	
	private void OnDisable()
	{
		okButton.OnClick -= okClicked;
		
		element1.OnClick-= element1Clicked;
		element2.OnClick-= element2Clicked;
		element3.OnClick-= element3Clicked;
		element4.OnClick-= element4Clicked;
		element5.OnClick-= element5Clicked;
		
		elementup1.OnClick-= elementup1Clicked;
		elementup2.OnClick-= elementup2Clicked;
		elementup3.OnClick-= elementup3Clicked;
		elementup4.OnClick-= elementup4Clicked;
		elementup5.OnClick-= elementup5Clicked;
		
		elementright1.OnClick-= elementright1Clicked;
		elementright2.OnClick-= elementright2Clicked;
		elementright3.OnClick-= elementright3Clicked;
		elementright4.OnClick-= elementright4Clicked;
		elementright5.OnClick-= elementright5Clicked;
		
		elementleft1.OnClick-= elementleft1Clicked;
		elementleft2.OnClick-= elementleft2Clicked;
		elementleft3.OnClick-= elementleft3Clicked;
		elementleft4.OnClick-= elementleft4Clicked;
		elementleft5.OnClick-= elementleft5Clicked;
		
		target1.OnClick-= target1Clicked;
		target2.OnClick-= target2Clicked;
		target3.OnClick-= target3Clicked;
		target4.OnClick-= target4Clicked;
		target5.OnClick-= target5Clicked;
		
		upArrow.OnClick-= upClicked;
		downArrow.OnClick-= downClicked;
		rightArrow.OnClick-= rightClicked;
		leftArrow.OnClick-= leftClicked;
		
		saveButton.OnClick-= saveClicked;
	}
	
	private void changeEditorState()
	{
		
	}
	

	
	/// <summary>
	/// Editor move type codes: 1 down (row +1), 2 up, 3 left, 4 right, matching findPathForElement;
	/// these plain buttons place down-moving elements.
	/// </summary>
	void element1Clicked () {addElementOnMatrix(selectedCell, 1,1);}
	void element2Clicked () {addElementOnMatrix(selectedCell, 2,1);}
	void element3Clicked () {addElementOnMatrix(selectedCell, 3,1);}
	void element4Clicked () {addElementOnMatrix(selectedCell, 4,1);}
	void element5Clicked () {addElementOnMatrix(selectedCell, 5,1);}
	
	void elementup1Clicked () {addElementOnMatrix(selectedCell, 1,2);}
	void elementup2Clicked () {addElementOnMatrix(selectedCell, 2,2);}
	void elementup3Clicked () {addElementOnMatrix(selectedCell, 3,2);}
	void elementup4Clicked () {addElementOnMatrix(selectedCell, 4,2);}
	void elementup5Clicked () {addElementOnMatrix(selectedCell, 5,2);}
	
	void elementright1Clicked () {addElementOnMatrix(selectedCell, 1,4);}
	void elementright2Clicked () {addElementOnMatrix(selectedCell, 2,4);}
	void elementright3Clicked () {addElementOnMatrix(selectedCell, 3,4);}
	void elementright4Clicked () {addElementOnMatrix(selectedCell, 4,4);}
	void elementright5Clicked () {addElementOnMatrix(selectedCell, 5,4);}
	
		
	void elementleft1Clicked () {addElementOnMatrix(selectedCell, 1,3);}
	void elementleft2Clicked () {addElementOnMatrix(selectedCell, 2,3);}
	void elementleft3Clicked () {addElementOnMatrix(selectedCell, 3,3);}
	void elementleft4Clicked () {addElementOnMatrix(selectedCell, 4,3);}
	void elementleft5Clicked () {addElementOnMatrix(selectedCell, 5,3);}
	
	/// <summary>
	/// Target types are compared with element types in chekWin.
	/// </summary>
	void target1Clicked () {setCellTarget(selectedCell, 1);}
	void target2Clicked () {setCellTarget(selectedCell, 2);}
	void target3Clicked () {setCellTarget(selectedCell, 3);}
	void target4Clicked () {setCellTarget(selectedCell, 4);}
	void target5Clicked () {setCellTarget(selectedCell, 5);}
	
	/// <summary>
	/// Arrows use the same direction codes; setCellFree makes an element on that cell adopt it.
	/// </summary>
	void upClicked () {setCellDirection(selectedCell, 2);}
	void downClicked () {setCellDirection(selectedCell, 1);}
	void rightClicked () {setCellDirection(selectedCell, 4);}
	void leftClicked () {setCellDirection(selectedCell, 3);}

	/// <summary>
	/// Writes the nine lines initLevel reads, each value followed by a colon. Elements are saved at
	/// their start cell and start move type, so moves made in the editor do not change the saved
	/// layout.
	/// </summary>
	void saveClicked()
	{
		string levelElementCells = string.Empty;
		for (int i=0; i<elementsList.Count; i++)
		{
			Element el = elementsList[i];
			levelElementCells+=el.startCellIndex.ToString();
			levelElementCells+=":";
		}
		
		
		string levelElementType = string.Empty;
		for (int i=0; i<elementsList.Count; i++)
		{
			Element el = elementsList[i];
			levelElementType+=el.type.ToString();
			levelElementType+=":";
		}
		
		string levelElementMoveType = string.Empty;
		for (int i=0; i<elementsList.Count; i++)
		{
			Element el = elementsList[i];
			levelElementMoveType+=el.startMoveType.ToString();
			levelElementMoveType+=":";
		}
		
		
		string levelCellWithDirection = string.Empty;
		for (int i=0; i<cellsList.Count; i++)
		{
			Cell cl = cellsList[i];
			if (cl.direction!=0)
			{
				levelCellWithDirection+=cl.index;
				levelCellWithDirection+=":";
			}
			
		}
		
		string levelCellWithDirectionValue = string.Empty;
		for (int i=0; i<cellsList.Count; i++)
		{
			Cell cl = cellsList[i];
			if (cl.direction!=0)
			{
				levelCellWithDirectionValue+=cl.direction;
				levelCellWithDirectionValue+=":";
			}
			
		}
		
		string levelTargetCells = string.Empty;
		for (int i=0; i<cellsList.Count; i++)
		{
			Cell cl = cellsList[i];
			if (cl.type!=0)
			{
				levelTargetCells+=cl.index;
				levelTargetCells+=":";
			}
			
		}
		
		string levelTargetValue = string.Empty;
		for (int i=0; i<cellsList.Count; i++)
		{
			Cell cl = cellsList[i];
			if (cl.type!=0)
			{
				levelTargetValue+=cl.type;
				levelTargetValue+=":";
			}
			
		}
		
		string levelHintMoveCount = string.Empty;
		string levelHintMoveElement = string.Empty;
		// Hint lines pair each move's position i with the type clicked; clicks on types 2 then 1
		// give "0:1:" and "2:1:".
		for (int i=0; i<hintsList.Count; i++)
		{
			levelHintMoveCount+=i.ToString();
			levelHintMoveCount+=":";
			
			levelHintMoveElement+=hintsList[i].ToString();
			levelHintMoveElement+=":";
		}
		
		string s = string.Empty;
		s+=levelElementCells;
		s+=System.Environment.NewLine;
		s+=levelElementType;
		s+=System.Environment.NewLine;
		s+=levelElementMoveType;
		s+=System.Environment.NewLine;
		
		s+=levelCellWithDirection;
		s+=System.Environment.NewLine;
		s+=levelCellWithDirectionValue;
		s+=System.Environment.NewLine;
		
		s+=levelTargetCells;
		s+=System.Environment.NewLine;
		s+=levelTargetValue;
		s+=System.Environment.NewLine;
		
		s+=levelHintMoveCount;
		s+=System.Environment.NewLine;
		s+=levelHintMoveElement;
		s+=System.Environment.NewLine;
		
		Debug.Log(s);
		
		// Desktop is an enum value, so the concatenation inserts its name: name "5" gives
		// "DesktopsquaresLevel_5.txt", relative to the working directory.
		File.WriteAllText(System.Environment.SpecialFolder.Desktop+"squaresLevel_"+nameInput.Text+".txt", s);
	}
}
