/*
 * A column component that spawns its cells from a prefab the first time Cells is read. Cells are
 * stacked downward from a y offset of 75 in steps of Constants.CellHeight, so cell index 0 is the
 * topmost.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Column : MonoBehaviour {
	
	public GameObject _cellPrefab;
	private IList<Cell> _cells;
	

	public int Id {
		get;
		set;
	}
	
	void Start () {
	    
	}
	
	public IList<Cell> Cells
	{
		get 
		{
			if (_cells == null)
			{
				_cells = new List<Cell>();
				float refY = 75;
				for (int i = 0; i < Constants.CellsInColumns; i++) {
					if (i != 0) {
						refY -= Constants.CellHeight;
					}
					// Z is fixed at 51 in world space, whatever the column's own z is.
					GameObject go = (GameObject)Instantiate(_cellPrefab, new Vector3(transform.position.x, transform.position.y + refY, -50 + 101), Quaternion.identity);
					Cell cell = go.GetComponent<Cell>();
					cell.transform.parent = transform;
					cell.Init(i, this, refY);
					_cells.Add(cell);
				}
			}
			
			return _cells;
		}

	}
	
	public Vector3 Position
	{
		get {
			return transform.position;
		}
	}
}
