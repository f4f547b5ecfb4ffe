/*
 * Owns the playfield: a row of columns indexed from _leftIndex to _rightIndex and spaced 100 units
 * apart. On a fresh build, the two outermost columns on each side get boundary obstacles. Clearing
 * every boundary obstacle from an inner wall column adds a new obstacle column beyond it, so the
 * field grows outward. The class also maps points to the nearest cell or block of cells, turns y
 * into a z depth, runs A* over all cells through PathFinder, and saves or restores its column
 * range as a memento.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrozenFramework.Patterns;

public class Grid : MonoBehaviour, IOriginator {
	
	public GameObject _columnPrefab;
	private IList<GameObject> _obstacles;
	/// <summary>
	/// Current column range; Clear resets it to -3..3, which gives seven columns.
	/// </summary>
	private int _leftIndex = -3;
	private int _rightIndex = 3;

	/// <summary>
	/// Columns and PathFinder are created here rather than in Start, so they exist as soon as Unity
	/// constructs the component.
	/// </summary>
	public Grid() {
		Columns = new Columns();
		PathFinder = new PathFinder();
	}

	public Columns Columns {
		get;
		private set;
	}
	
	private PathFinder PathFinder {
		get;
		set;
	}
	
	//SINGLETON
	public static Grid Instance {
		get;
		private set;
	}
	
	/// <summary>
	/// Built on first use because GamePrefabs.Instance is only set once its own Start runs.
	/// </summary>
	private IList<GameObject> Obstacles
	{
		get
		{
			if(_obstacles == null)
				_obstacles = new GameObject[] {
					GamePrefabs.Instance._rock0Prefab,
					GamePrefabs.Instance._rock1Prefab,
					GamePrefabs.Instance._rock2Prefab,
					GamePrefabs.Instance._grass0Prefab,
					GamePrefabs.Instance._grass1Prefab,
					GamePrefabs.Instance._grass4Prefab
				};
			
			return _obstacles;
		}
	}

	// Use this for initialization
	void Start () {
		Instance = this;
		transform.position = transform.position + new Vector3(0.0f, GameLogic.OffsetY, 0.0f); 
	}
	
	/// <summary>
	/// Each cell's environment object is destroyed before the cell itself. Any remaining children
	/// of the grid are destroyed next, and Columns is replaced so LeftIndex and RightIndex start
	/// over.
	/// </summary>
	public void Clear() {
		foreach(Column column in Columns) {
			while (column.Cells.Count > 0) {
				Cell cell = column.Cells[0];
				if (cell.EnvironmentObject != null) {
					Destroy(cell.EnvironmentObject.MyTransform.gameObject);
				}
			
				column.Cells.RemoveAt(0);
				Destroy(cell.gameObject);
			}
			
			Destroy(column.gameObject);
		}
		
		_leftIndex = -3;
		_rightIndex = 3;
		
		for (int i = 0; i < this.gameObject.transform.childCount; i++) {
			Destroy(this.gameObject.transform.GetChild(i).gameObject);
		}
		
		Columns = new Columns();
	}
	
	void Update () {
	    
	}
	
	/// <summary>
	/// When isLoad is false, every cell of the two outer columns on each side gets a random
	/// obstacle marked as a boundary; with the default range these are columns -3, -2, 2 and 3. A
	/// load skips this step.
	/// </summary>
	public void CreateGrid(bool isLoad) {
		for (int i = _leftIndex; i <= _rightIndex; i++) 
		{
			GameObject go = (GameObject)Instantiate(_columnPrefab);
			go.transform.parent = transform;
			// Column i sits at local x 100 * i and local y -125.
			go.transform.localPosition = new Vector3(100 * i, -125, 0);
			Column column = go.GetComponent<Column>();
			column.Id = i;
			Columns.AddColumn(i, column);
			
            if(!isLoad) {
			    if (i == _leftIndex + 1 || i == _rightIndex - 1){
				    foreach(Cell cell in column.Cells) {
					    IBoundaryObstacle bo = (IBoundaryObstacle)GameLogic.Instance.AddGOInGrid(Obstacles[Random.Range(0, Obstacles.Count)], cell);
					    bo.IsBoundaryObstacle = true;
				    }
			    }
            }
			if (!isLoad) {
				if (i == _leftIndex || i == _rightIndex) {
					foreach(Cell cell in column.Cells) {
						IBoundaryObstacle bo = (IBoundaryObstacle)GameLogic.Instance.AddGOInGrid(Obstacles[Random.Range(0, Obstacles.Count)], cell);
						bo.IsBoundaryObstacle = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Called after a boundary obstacle is removed from a column, and returns early while any
	/// boundary obstacle remains in it. Only the inner wall column makes the grid grow: with range
	/// -3..3, clearing column 2 adds column 4, after which column 3 becomes the new inner wall.
	/// </summary>
	public void DeletedBoundaryObstacle(Column column) {
		
		GameLogic.MissionManager.Update(MissionEventType.Removed_WallObstacle);
		foreach(Cell cell in column.Cells) {
			if (cell.EnvironmentObject is IBoundaryObstacle && ((IBoundaryObstacle)cell.EnvironmentObject).IsBoundaryObstacle)
				return;
		}
		
		if (column.Id == _rightIndex - 1) {
			GameLogic.MissionManager.Update(MissionEventType.Removed_Wall);
			AddColumnRight();
		}
		else if (column.Id == _leftIndex + 1) {
			GameLogic.MissionManager.Update(MissionEventType.Removed_Wall);
			AddColumnLeft();
		}
	}
	
	public static Vector2 ScreenToWorldPoint(Vector2 v) {
		return (Vector2)Camera.main.ScreenToWorldPoint(new Vector3(v.x, v.y, 500));
	}
	
	/// <summary>
	/// Finds the nearest column by 2D distance to its transform, after converting screen points at
	/// depth 500. Returns null when there are no columns.
	/// </summary>
	public Column GetClosestColumn(float x, float y, bool isScreen)
	{
		Vector3 v;
		if (isScreen) {
			v = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 500));
		}
		else {
			v = new Vector3(x, y);
		}
		
		float minDist = float.MaxValue;
		Column closestColumn = null;
		
		foreach(Column c in Columns)
		{
            float dist = Vector2.Distance(c.transform.position, v);
			if (dist < minDist)
			{
				minDist = dist;
				closestColumn = c;
			} 
		}
		
		return closestColumn;
	}
	
	public Cell GetClosestCell(float x, float y, bool isScreen, Column column) 
	{
		Vector3 v;
		if (isScreen) {
			v = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 500));
		}
		else {
			v = new Vector3(x, y);
		}
		
		float minDist = float.MaxValue;
		Cell closestCell = null;
		
		foreach(Cell c in column.Cells)
		{
            float dist = Vector2.Distance(c.Position, v);
			if (dist < minDist)
			{
				minDist = dist;
				closestCell = c;
			} 
		}
		
		return closestCell;
	}
	
	public Cell GetClosestCell(float x, float y, bool isScreen = false)
	{
		Column column = GetClosestColumn(x, y, isScreen);
		return this.GetClosestCell(x, y, isScreen, column);
	}
	
	/// <summary>
	/// The new outer column is filled entirely with random boundary obstacles, so two wall columns
	/// remain on that side.
	/// </summary>
	public void AddColumnRight() {
		_rightIndex++;		
		GameObject go = (GameObject)Instantiate(_columnPrefab);
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(100 * _rightIndex, -125, 0);
		Column column = go.GetComponent<Column>();
		column.Id = _rightIndex;
		Columns.AddColumn(column.Id, column);
		
		foreach(Cell cell in column.Cells) {
			IBoundaryObstacle bo = (IBoundaryObstacle)GameLogic.Instance.AddGOInGrid(Obstacles[Random.Range(0, Obstacles.Count)], cell);
			bo.IsBoundaryObstacle = true;
		}
	}
	
	public void AddColumnLeft() {
		_leftIndex--;
		GameObject go = (GameObject)Instantiate(_columnPrefab);
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(100 * _leftIndex, -125, 0);
		Column column = go.GetComponent<Column>();
		column.Id = _leftIndex;
		Columns.AddColumn(column.Id, column);
		
		foreach(Cell cell in column.Cells) {
			IBoundaryObstacle bo = (IBoundaryObstacle)GameLogic.Instance.AddGOInGrid(Obstacles[Random.Range(0, Obstacles.Count)], cell);
			bo.IsBoundaryObstacle = true;
		}
	}
	
	/// <summary>
	/// The corners pad the extreme columns by 50 units horizontally and 100 units vertically around
	/// each column's position.
	/// </summary>
	public Vector2 TopLeft
	{
		get 
		{
			Column lColumn = Columns[Columns.LeftIndex];
			Vector3 pos = lColumn.Position;
			return new Vector2(-50 + pos.x, pos.y + 100);
		}
	}
	
	public Vector2 BottomRight
	{
		get
		{
			Column rColumn = Columns[Columns.RightIndex];
			Vector3 pos = rColumn.Position;
			return new Vector2(50 + pos.x, pos.y - 100);
		}
	}
	
	public Rect GridBounds
	{
		get
		{
			// Width is the span between the outer column centres plus 100; for example, columns at
			// x -300 and 300 give 700. Height is 200 when both columns share the same y.
			Vector2 d = TopLeft - BottomRight;
			return new Rect(TopLeft.x, BottomRight.y, Mathf.Abs(d.x), Mathf.Abs(d.y));
		}
	}
	
	/// <summary>
	/// Maps y linearly from -100 at the bottom of GridBounds to 20 at the top, so objects lower on
	/// the grid get a smaller z.
	/// </summary>
	public float ZDepth(float y)
	{
		return -100.0f + (y - GridBounds.yMin) * 120 / GridBounds.height;
	}
	
	/// <summary>
	/// Registers every cell with the path finder. The end cell counts as unblocked even if it is
	/// occupied, and cells in nonBlockCells may be crossed even when blocked. The result is the end
	/// element or null; the path is read back through its Parent links.
	/// </summary>
	public PathFinderElement FindPath(Cell startCell, Cell endCell, IList<Cell> nonBlockCells) {
	
		foreach(Column column in Columns) {
			
			foreach(Cell cell in column.Cells) {
				PathFinder.Add(new PathFinderElement(
					cell.Column.Id,
					cell.Id,
					cell == startCell,
					cell == endCell,
		            cell != endCell && cell.IsBlocked,
					cell,
					nonBlockCells.Contains(cell)
				));
			}
		}
		
		return PathFinder.Run();
	}
	
	public void InsertEnvironmentObjectInCell(Cell cell, IEnvironmentObject eo)
	{
		cell.EnvironmentObject = eo;
		eo.MyTransform.transform.position = cell.Position + new Vector3(0.0f, 0.0f, ZDepth(cell.Position.y) + 0.001f);
	}
	
	
	/// <summary>
	/// Picks a uniform random point inside GridBounds and snaps it to the nearest cell, so the cell
	/// it returns may be occupied.
	/// </summary>
	public Cell RandomCell()
	{
		Rect bounds = Instance.GridBounds;
		float randX = bounds.xMin + Random.value * (bounds.xMax - bounds.xMin);
		float randY = bounds.yMin + Random.value * (bounds.yMax - bounds.yMin);
		Vector2 randPos = new Vector2(randX, randY);
		return GetClosestCell(randPos.x, randPos.y, false);
	}
	
	public void ResetCellsVisualState() {
		IEnumerable<Cell> cells = Cells;
		foreach(Cell cell in cells) {
			cell.ChangeVisualState(false);
		}
	}

	public Cell GetCell(V2<int> v2)
	{
		return GetCell(v2.X, v2.Y);
	}

	public Cell GetCell(int columnId, int cellId)
	{
		return Columns[columnId].Cells[cellId];
	}

	private IEnumerable<Cell> Cells
	{
		get 
		{
			foreach(Column column in Columns) {
				foreach(Cell cell in column.Cells) {
					yield return cell;
				}
			}
		}
	}
	
	public IList<Cell> GetClosestGrid(float x, float y, bool isScreen, int lines, int columns)
	{
		Column column = GetClosestColumn(x, y, isScreen);
		if (column.Id - Columns.LeftIndex < columns - 1)
			column = Columns[Columns.LeftIndex + columns - 1];
		
		Cell cell = GetClosestCell(x, y, isScreen, column);
		if (cell.Id < lines - 1)
			cell = cell.Column.Cells[lines - 1];
		
		IList<Cell> grid = null;
		if (Columns.LeftIndex <= cell.Column.Id - columns + 1 && cell.Id - lines + 1 >= 0) {
			grid = new List<Cell>();
			for (int i = 0; i > -columns; i--) {
				for (int j = 0; j > -lines; j--) {
					grid.Add(Columns[cell.Column.Id + i].Cells[cell.Id + j]);
				}
			}
		}
		
		return grid;
	}
	
	/// <summary>
	/// Searches outward from the nearest cell. For each growing offset i it tries column +i and
	/// then -i, and within each column it tries cell +j and then -j. At each cell it asks
	/// GetClosestGrid for a block anchored there and returns the first block with no occupied
	/// cells. The +i side stays below RightIndex, the -i side above LeftIndex, and the -j side
	/// above index 0. If nothing free is found, it returns the block at the original point.
	/// </summary>
	public IList<Cell> GetClosestAvailableGrid(float x, float y, bool isScreen, int lines, int columns)
	{
		Column column = GetClosestColumn(x, y, isScreen);
		if (column.Id - Columns.LeftIndex < columns - 1)
			column = Columns[Columns.LeftIndex + columns - 1];
		
		Cell cell = GetClosestCell(x, y, isScreen, column);		
		
		int columnId = cell.Column.Id;
		int cellId = cell.Id;
		
		for(int i = 0; columnId + i < Columns.RightIndex || columnId - i > Columns.LeftIndex; i++) {
			if (columnId + i < Columns.RightIndex) {	
				for(int j = 0;cellId + j < Constants.CellsInColumns || cellId - j > 0; j++)
				{
					if (cellId + j < Constants.CellsInColumns) {
						Vector3 pos = Columns[columnId + i].Cells[cellId + j].Position;
						IList<Cell> aux = GetClosestGrid(pos.x, pos.y, false, lines, columns);
						if (CheckIfGridIsAvailable(aux))
							return aux;
					}
					if (cellId - j > 0) {
						Vector3 pos = Columns[columnId + i].Cells[cellId - j].Position;
						IList<Cell> aux = GetClosestGrid(pos.x, pos.y, false, lines, columns);
						if (CheckIfGridIsAvailable(aux))
							return aux;
					}
				}
			}

			if (columnId - i > Columns.LeftIndex) {
				for(int j = 0;cellId + j < Constants.CellsInColumns || cellId - j > 0; j++)
				{
					if (cellId + j < Constants.CellsInColumns) {
						Vector3 pos = Columns[columnId - i].Cells[cellId + j].Position;
						IList<Cell> aux = GetClosestGrid(pos.x, pos.y, false, lines, columns);
						if (CheckIfGridIsAvailable(aux))
							return aux;
					}
					if (cellId - j > 0) {
						Vector3 pos = Columns[columnId - i].Cells[cellId - j].Position;
						IList<Cell> aux = GetClosestGrid(pos.x, pos.y, false, lines, columns);
						if (CheckIfGridIsAvailable(aux))
							return aux;
					}
				}
			}
		}
	
		return GetClosestGrid(x, y, isScreen, lines, columns);
	}
	
	private bool CheckIfGridIsAvailable(IList<Cell> cells)
	{
		bool isAvailable = true;
		foreach(Cell cell in cells) {
			if (!cell.IsAvailable) {
				isAvailable = false;
				break;
			}
		}
		return isAvailable;
	}
	
	public static Vector2 CellsPositionMean(IList<Cell> cells)
	{
		Vector2 v = Vector2.zero;
		foreach(Cell cell in cells)
			v += (Vector2)cell.Position;
		v /= cells.Count;
		return v;
	}
	
	/// <summary>
	/// Widens the current range to include the saved one and never shrinks it. It then builds the
	/// columns without boundary obstacles.
	/// </summary>
	public void SetMemento(IMemento memento)
	{
		GridMemento gridMemento = (GridMemento)memento;
		_leftIndex = Mathf.Min(_leftIndex, gridMemento.LeftIndex);
		_rightIndex = Mathf.Max(_rightIndex, gridMemento.RightIndex);
		CreateGrid(true);
	}
	
	public IMemento CreateMemento()
	{
		return new GridMemento(_leftIndex, _rightIndex);
	}
	
	public IList<Cell> AvailableCells
	{
		get {
			List<Cell> availableCells = new List<Cell>();
			foreach(Column column in Columns) {
				foreach(Cell cell in column.Cells) {
					if (cell.IsAvailable) {
						availableCells.Add(cell);
					}
				}
			}
			return availableCells;
		}
	}
	
	/// <summary>
	/// Null when every cell holds an object.
	/// </summary>
	public Cell RandomAvailableCell {
		get {
			IList<Cell> cells = AvailableCells;
			if (cells.Count == 0)
				return null;
			return cells[Random.Range(0, cells.Count)];
		}
	}
}
