/*
 * One saved element state for undo: cell, grid place, direction, position.
 */
using UnityEngine;

public class HistoryData {
	
	public int rowId;
	public int columnId;
	public int direction;
	public int cellIndex;
	public Vector3 pos;
}
