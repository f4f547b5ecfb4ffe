/*
 * A chic bed that follows the same flow as Bed_BasicEO. Its quantity lives in a lazily created
 * FixHelper, Interact spends it and applies the configured changes and XP, and the memento pair
 * saves position and quantity while settling sleep capacity with the TimeManager. It differs in
 * its config, its repair and XP rewards, and an Attention of 1.
 */
using UnityEngine;
using System.Collections;
using FrozenFramework.Patterns;
using System.Collections.Generic;

public class Bed_ChicEO : MonoBehaviour, IEnvironmentObject, IQuantity
{
	private const ConfigType MyConfigType = ConfigType.Bed_Chic;
	
	/// <summary>
	/// SetMemento sets this so that Start does not refill a restored bed, which assumes SetMemento
	/// runs before Start.
	/// </summary>
	private bool _fromMemento;
	private PackedSprite _packedSprite;
	
	private FixHelper _fixHelper;
	private bool _isOccupied;
	/// <summary>
	/// Built on first use, so quantity reads work even before Start.
	/// </summary>
	private FixHelper FixHelper
	{
		get
		{
			if (_fixHelper == null)
			{
				_fixHelper = new FixHelper(this, 
				                           FixType.RepairBed,
				                           RewardCoinType.RepairBedChic, MyConfigType);
			}
			return _fixHelper;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		if (!_fromMemento)
		{
			Quantity = FullQuantity;
		}		
		
		_packedSprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
		RefreshAnim();
	}

	public bool Interact(Pet pet)
	{
		if (Quantity <= 0)
		{
			_packedSprite.PlayAnim("empty");
			IsOccupied = false;
			return false;
		}
		
		// Takes at most the remaining quantity, so the quantity bottoms out at 0.
		Quantity -= Mathf.Min(Constants.EOConfig[MyConfigType].ConsumeSpeed, Quantity);
		RefreshAnim();
		
		foreach (AttributeChange attributeChange in UseAttributeChanges)
		{
			attributeChange.Change(pet.AttributeManager);
		}
		
		pet.Level.XP += Constants.RewardXp[RewardXPType.SleepBedChic];
		
		float sleepiness = pet.AttributeManager[AttributeType.Sleepiness].Value;
		// With Attention at 1 the random branch never fires, because Random.value is never below
		// 0. Here the pet leaves only when sleepiness reaches 1 or repair starts.
		if (sleepiness >= 1 || ((sleepiness > 0.6f && UnityEngine.Random.value < 1-Attention) || IsFixing))
		{
			IsOccupied = false;
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public ActionType ActionType
	{
		get
		{
			return ActionType.Sleep;
		}
	}
	
	public IList<AttributeChange> UseAttributeChanges
	{
		get
		{
			return Constants.EOConfig[MyConfigType].UseAttributeChanges;
		}
	}
	
	public float Attention
	{
		get
		{
			return 1;
		}
	}
	
	public Transform MyTransform
	{
		get
		{
			return transform;
		}
	}

	public bool IsBlock
	{
		get
		{
			return true;
		}
	}
	
	public IList<AttributeChange> PassAttributeChanges
	{
		get
		{
			return Constants.EOConfig[MyConfigType].PassAttributeChanges;
		}
	}
	
	public void Pass(Pet pet)
	{
		foreach (AttributeChange attributeChange in PassAttributeChanges)
		{
			attributeChange.Change(pet.AttributeManager, 1f);
		}
	}
	
	public bool IsOccupied
	{
		get
		{
			// Forced to true while repairing.
			return IsFixing || _isOccupied;
		}
		private set
		{
			_isOccupied = value;
		}
	}
	
	public bool CanMove
	{
		get
		{
			return true;
		}
	}
	
	public bool CanDelete
	{
		get
		{
			return true;
		}
	}
	
	public bool CanUse
	{
		get
		{
			return true;
		}
	}
	
	public int[] SpaceCellsUsedInGrid
	{
		get
		{
			return new int[]{2,2};
		}
	}

	public IList<Cell> CellsUsedInGrid
	{
		get;
		set;
	}
	
	/// <summary>
	/// Re-arms the occupied flag that Interact clears when the pet leaves.
	/// </summary>
	public void ResetInteraction()
	{
		IsOccupied = true;
	}
	
	public Vector3 AdjustPosition
	{
		get
		{
			return Vector3.left * 35;
		}
	}
	
	public float AdjustZDepth
	{
		get
		{
			return 0f;
		}
	}
	
	public void Delete()
	{
		Destroy(gameObject);
	}
	
	public void SetMemento(IMemento memento)
	{
		transform.parent = Grid.Instance.transform;
		EOMemento eomemento = (EOMemento)memento;
		Cell cell = Grid.Instance.Columns[eomemento.X].Cells[eomemento.Y];

		// Finds a 2x2 block near the saved cell and marks each cell as holding this bed.
		IList<Cell> cells = Grid.Instance.GetClosestGrid(cell.Position.x, cell.Position.y, false, SpaceCellsUsedInGrid[0], SpaceCellsUsedInGrid[1]);
		foreach (Cell fromGridCell in cells)
		{
			fromGridCell.EnvironmentObject = this;
		}
		
		CellsUsedInGrid = cells;
		Vector2 mean = Grid.CellsPositionMean(cells);
		transform.position = (Vector3)mean + new Vector3(0, 0, Grid.Instance.ZDepth(mean.y + AdjustZDepth));
		Quantity = eomemento.Quantity;	

		_fromMemento = true;
		
		// 쉬는 시간만큼 사용한 침대 수치를 침대에서 차감
		IDictionary<AttributeType,float> consumedTime = GameLogic.Instance.TimeManager.Consumed;
		// Takes the lesser of pending sleep and remaining steps. For example, quantity 0.3 at
		// speed 0.05 gives 6 steps, so 10 pending takes 6, empties the bed and leaves 4.
		float consumed = Mathf.Min(consumedTime[AttributeType.Sleepiness], Quantity/Constants.EOConfig[MyConfigType].ConsumeSpeed);
		Quantity -= consumed * Constants.EOConfig[MyConfigType].ConsumeSpeed;
		consumedTime[AttributeType.Sleepiness] -= consumed;
		RefreshAnim();
		
	}
	public IMemento CreateMemento()
	{
		// Reports the remaining steps (quantity / consume speed) to the TimeManager each time
		// state is saved.
		GameLogic.Instance.TimeManager.AddHaveQuantity(AttributeType.Sleepiness, Quantity/Constants.EOConfig[MyConfigType].ConsumeSpeed);
		// Stores the largest column and cell ids seen, which SetMemento later reads back as X and
		// Y.
		int x = int.MinValue;
		int y = int.MinValue;
		foreach (Cell cell in CellsUsedInGrid)
		{
			if (x < cell.Column.Id)
			{
				x = cell.Column.Id;
			}
			if (y < cell.Id)
			{
				y = cell.Id;
			}
		}
		return new EOMemento(EOType.Bed_Chic, x, y, Quantity);
	}
	
	public float FullQuantity
	{
		get
		{
			return FixHelper.FullQuantity;
		}
	}
	
	public float Quantity
	{
		get
		{
			return FixHelper.Quantity;
		}
		set
		{
			FixHelper.Quantity = value;
		}
	}
	
	public FixType FixType
	{
		get
		{
			return FixHelper.FixType;
		}
	}
	
	public void Fix()
	{
		FixHelper.Fix();
	}
	
	public bool IsFixing
	{
		get
		{
			return FixHelper.IsFixing;
		}
	}
	
	private void RefreshAnim()
	{
		if (_packedSprite == null)
		{
			_packedSprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
		}
		
		if (Quantity <= 0)
		{
			// Empty at 0 or below, half when under half of FullQuantity, full otherwise.
			_packedSprite.PlayAnim("empty");
		}
		else if (Quantity < 0.5f*FullQuantity)
		{
			_packedSprite.PlayAnim("half");
		}
		else
		{
			_packedSprite.PlayAnim("full");
		}
	}
	
	void Update()
	{
		if (IsFixing)
		{
			FixHelper.FixStep(transform.position);
			RefreshAnim();
		}
	}
}
