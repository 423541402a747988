/*
 * A board square: its index, grid place, type, direction and free flag.
 */
using UnityEngine;

public class Cell : MonoBehaviour {
	
	public int index;
	public int direction;
	public int type;
	
	public int _rowId;
	public int _columnId;
	
	public bool isFree = true;
}
