/*
 * A grid cell component that knows its column, its index in that column and its vertical offset,
 * holds the environment object placed on it, and switches its PackedSprite between free, blocked,
 * selected, static and hidden looks. Column creates each cell and calls Init; world positions come
 * from the column's position plus YRef.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    private PackedSprite _sprite;
   
    public int Id {
        get;
        private set;
    }
    
    public IEnvironmentObject EnvironmentObject {
        get;
        set;
    }
    
    /// <summary>
    /// Looked up lazily on first use, so ChangeVisualState still works if it is called before
    /// Start.
    /// </summary>
    private PackedSprite Sprite {
        get {
            if (_sprite == null) {
                _sprite = GetComponent<PackedSprite>();
            }

            return _sprite;
        }
    }
    
	void Start() {
		ChangeVisualState(false);
	}
	
	public bool IsBlocked {
		get {
			return EnvironmentObject != null && EnvironmentObject.IsBlock;
		}
	}
	
	public Column Column {
		get;
		private set;
	}
	
	public float YRef {
		get;
		private set;
	}
	
	public Vector3 Position {
		get {
			return Column.Position + Vector3.up * YRef;
		}
	}
	
	/// <summary>
	/// For an object spread over several cells, the result is the mean of all those cells'
	/// positions plus the object's offset. For example, two cells in one column at y 75 and 25 give
	/// y 50 plus the offset.
	/// </summary>
	public Vector3 AdjustedPosition {
		get {
			Vector3 adjust = EnvironmentObject == null ? Vector3.zero : EnvironmentObject.AdjustPosition;
			if(EnvironmentObject != null && EnvironmentObject.CellsUsedInGrid != null && EnvironmentObject.CellsUsedInGrid.Count > 0) {
				Vector3 pos = Vector3.zero;
				foreach(Cell cell in EnvironmentObject.CellsUsedInGrid)
					pos+=cell.Position;
				return pos/EnvironmentObject.CellsUsedInGrid.Count+adjust;
			}
			else
				return adjust+Position;
		}
	}
	
	public void Init(int id, Column column, float yRef) {
		Id = id;
		Column = column;
		YRef = yRef;
	}

    public void ChangeVisualState(bool tryInsert) {
        Sprite.Hide(false);
        if (tryInsert) {
            if (IsAvailable) {
                Sprite.PlayAnim("free");
            }
            else {
                Sprite.PlayAnim("blocked");
            }
        }
        else {
            // Outside insertion, a cell shows as selected only when it belongs to the currently
            // selected object. Otherwise it stays visible as static in edit mode and is hidden in
            // any other mode.
            if (GameLogic.Instance.SelectedEO.EO != null && GameLogic.Instance.SelectedEO.EO.CellsUsedInGrid.Contains(this))
                Sprite.PlayAnim("selected");
            else {
                if (GameLogic.Instance.IsEditMode)
                    Sprite.RevertToStatic();
                else
                    Sprite.Hide(true);
            }
        }
    }
	
	public bool IsAvailable {
		get { return EnvironmentObject == null; }
	}
	
	/// <summary>
	/// X is the column id and Y the cell index, which matches how Grid.GetCell(V2) reads it.
	/// </summary>
	public V2<int> V2 {
		get {
			return new V2<int>(Column.Id,Id);
		}
	}
}
