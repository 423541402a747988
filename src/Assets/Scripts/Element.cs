/*
 * A board piece that keeps its type, cell, row and column, and a move direction. moveTo slides it
 * to a position over 0.3 seconds, then calls MatrixController.setCellFree with its cell index and
 * false. moveUndo restores the cell, direction and position saved in a HistoryData.
 */
using UnityEngine;
using Holoville.HOTween;

public class Element : MonoBehaviour {
	
	public int type;
	public int cellIndex;
	public int rowId;
	public int columnId;
	
	public int startCellIndex;
	public int startMoveType;
	
	private int _moveType;
	
	public int moveType{
		get{
			return _moveType;
		}
	}
	
	public void setMoveType(int direction)
	{
		_moveType = direction;
	}
	
	public void moveTo(Vector3 pos)
	{
		TweenParms moveParams = new TweenParms()
				.Prop("localPosition", pos)
				.Ease(EaseType.Linear)
				.OnComplete(moveComplete);
		HOTween.To(transform, 0.3f, moveParams);
	}
	
	private void moveComplete()
	{
		MatrixController.instance.setCellFree(cellIndex, false);
	}
	
	public void deleteElement()
	{
		Destroy(gameObject);
	}
	
	public void moveUndo(HistoryData h)
	{
		rowId = h.rowId;
		columnId = h.columnId;
		cellIndex = h.cellIndex;
		setMoveType(h.direction);
		transform.localPosition = h.pos;
	}
}
