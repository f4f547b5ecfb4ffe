/*
 * Moves the pet across the grid one step per frame. When a path is needed, CalculePath picks a
 * destination (the given cell or a random one), asks Grid.FindPath for a route, chooses walking or
 * running and fills a stack of cells. Update moves toward the current cell at 80 units per second,
 * three times that when running, and turns the pet toward its direction of travel. On each arrival
 * it snaps the pet to the cell, refreshes the pet's memory, may hand over to a forced or command
 * action, and passes any object on the cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class WalkAction : IAction
{
    #region Fields

    private const float _speed = 80.0f;

    private Pet _pet;
    private Cell _nextMove;
    private Cell _endCell;
    /// <summary>
    /// While true, the next Update first computes a new path.
    /// </summary>
    private bool _calculateNextUpdate = true;
    private Stack<Cell> _path = new Stack<Cell>();

    /// <summary>
    /// Only these attributes can trigger a desire effect. Because the lowest-value test is strict,
    /// the first one listed wins a tie.
    /// </summary>
    private readonly IList<AttributeType> DesireAttributes = new[]{
        AttributeType.Hunger,
        AttributeType.Thirst,
        AttributeType.Health,
        AttributeType.Cleaning,
        AttributeType.Sleepiness,
        AttributeType.Fun
        };

    #endregion

    #region Constructors

    public WalkAction(Pet pet)
    {
        _pet = pet;
    }

    public WalkAction(Pet pet, Cell endCell)
    {
        this._pet = pet;
        this._endCell = endCell;
    }

    #endregion

    #region Properties

    private bool IsRunning { get; set; }

    #endregion

    #region IAction Members

    public bool Update(bool forceQuit)
    {
        if (_calculateNextUpdate)
        {
            _nextMove = CalculePath();
            // No path means the action ends; CalculePath has already switched the pet to Idle.
            if (_nextMove == null)
                return false;

            _calculateNextUpdate = false;
        }

        // At 60 fps (deltaTime about 0.0167) a walking pet covers about 1.33 units per frame, and
        // a running pet about 4.
        var distFrame = _speed * Time.deltaTime * (IsRunning ? 3.0f : 1.0f);
        var directionVector = (Vector2)_nextMove.AdjustedPosition - (Vector2)_pet.transform.position;

        // Only the sign of the x direction matters. A zero x keeps the current facing.
        if (directionVector.x > 0.0f)
        {
            if (_pet.transform.localRotation.y != 0.0f)
                _pet.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (directionVector.x < 0.0f)
        {
            if (_pet.transform.localRotation.y != -180.0f)
                _pet.transform.localRotation = Quaternion.Euler(0.0f, -180.0f, 0.0f);
        }

        var newCurrentPosition = _pet.transform.position + (Vector3)directionVector.normalized * distFrame;

        // If pet reached dest
        if (Vector2.Distance(_nextMove.AdjustedPosition, _pet.transform.position) <= distFrame)
        {
            // If the final cell's object became occupied, the pet stops short and clears its
            // destination. A new path, to a new random destination, is computed on the next frame.
            if (_nextMove.EnvironmentObject != null && _nextMove.EnvironmentObject.IsOccupied && _path.Count == 0)
            {
                _calculateNextUpdate = true;
                _endCell = null;
                return true;
            }

            // The pet's z is replaced by the grid depth for the cell's y.
            _pet.transform.position = _nextMove.AdjustedPosition + new Vector3(0, 0, -_nextMove.AdjustedPosition.z + Grid.Instance.ZDepth(_nextMove.AdjustedPosition.y));
            _pet.RefreshMemoryAround();
            if (_path.Count > 0)
            {
                // A forced action takes over only if DoForcedAction returns true, otherwise the
                // walk continues. A command action always ends this frame's step before the next
                // cell is popped.
                if (_pet.HaveForcedAction)
                {
                    if (_pet.DoForcedAction())
                        return true;
                }
                else if (_pet.HaveCommandAction)
                {
                    _pet.DoCommandAction();
                    return true;
                }

                // Drops consecutive path cells that share the current position, leaving at least
                // one so the following Pop always has a cell.
                while (_nextMove.AdjustedPosition == _path.Peek().AdjustedPosition && _path.Count > 1)
                    _path.Pop();
                _nextMove = _path.Pop();
            }
            else
            {
                _pet.DestinationReached();
            }

            // The cell is looked up from the pet's snapped position, so the object passed is the
            // one under the pet now.
            var envCell = Grid.Instance.GetClosestCell(_pet.transform.position.x, _pet.transform.position.y, false);
            if (envCell.EnvironmentObject != null)
                envCell.EnvironmentObject.Pass(_pet);

        }
        else
        {
            // A step that would leave GridBounds is dropped, and the pet stays in place this
            // frame.
            if (Grid.Instance.GridBounds.Contains(newCurrentPosition))
            {
                _pet.transform.position = newCurrentPosition + new Vector3(0, 0, -newCurrentPosition.z + Grid.Instance.ZDepth(newCurrentPosition.y));
            }
        }

        return true;
    }

    private Cell CalculePath()
    {
        var startCell = Grid.Instance.GetClosestCell(_pet.transform.position.x, _pet.transform.position.y, false);

        PathFinderElement elt = null;

        // Keeps drawing random destinations while there is none, or while it is the start cell,
        // shares the start's object or adjusted position, or holds an occupied object. A given
        // destination is used only if it passes the same tests.
        while (_endCell == null || startCell == _endCell || (startCell.EnvironmentObject != null && startCell.EnvironmentObject == _endCell.EnvironmentObject) || (_endCell.EnvironmentObject != null && _endCell.EnvironmentObject.IsOccupied || startCell.AdjustedPosition == _endCell.AdjustedPosition))
        {
            Vector2 pos = ChooseRandomPosition();
            _endCell = Grid.Instance.GetClosestCell(pos.x, pos.y, false);
        }
        IList<Cell> cellsToSkip;
        // The cells of the object the pet stands on, if any, are passed to FindPath as cells to
        // skip.
        if (startCell.EnvironmentObject != null && startCell.EnvironmentObject.CellsUsedInGrid != null)
            cellsToSkip = startCell.EnvironmentObject.CellsUsedInGrid;
        else
            cellsToSkip = new Cell[0];

        elt = Grid.Instance.FindPath(startCell, _endCell, cellsToSkip);
        if (elt == null)
        {
            IsRunning = false;
            _pet.PlayAnim(AnimationType.Idle);
            return null;
        }

        // Because && binds tighter than ||, the pet runs when the target object's ActionType is a
        // key in ActionTypeToAttributeType, or else on a 2% random chance; otherwise it walks.
        if (_endCell.EnvironmentObject != null && Constants.ActionTypeToAttributeType.ContainsKey(_endCell.EnvironmentObject.ActionType) || Random.value < 0.02f)
        {
            _pet.PlayAnim(AnimationType.Run);
            IsRunning = true;
        }
        else
        {
            _pet.PlayAnim(AnimationType.Walk);
            IsRunning = false;
        }

        // Cleared so that any later recalculation picks a random destination.
        _endCell = null;
        // Follows parent links and pushes every element except the one with no parent. The element
        // closest to that root ends on top and is popped first.
        while (elt.Parent != null)
        {
            _path.Push(elt.Cell);
            elt = elt.Parent;
        }

        // A result with no parent chain gives nothing to walk, so the action ends.
        if (_path.Count == 0)
            return null;

        return _path.Pop();
    }

    public Vector2 ChooseRandomPosition()
    {
        var gridBounds = Grid.Instance.GridBounds;

        // Each coordinate is uniform across the grid bounds. For example, xMin 0 and xMax 800 with
        // a random 0.25 give x = 200.
        var randX = gridBounds.xMin + Random.value * (gridBounds.xMax - gridBounds.xMin);
        var randY = gridBounds.yMin + Random.value * (gridBounds.yMax - gridBounds.yMin);

        return new Vector2(randX, randY);
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.EveryUpdate; }
    }

    public void Start()
    {
        CreateDesireEffect();
    }

    #endregion

    void CreateDesireEffect()
    {
        // Desire effects alternate between walks: after one was shown, this walk shows none and
        // clears the flag.
        if (_pet.DesiredLastTime)
        {
            _pet.DesiredLastTime = false;
            return;
        }

        AttributeType? desiredAttribute = null;
        float lowestValue = float.MaxValue;

        foreach (AttributeType at in DesireAttributes)
        {
            // Only attributes unlocked at the current maximum pet level compete.
            if (_pet.AttributeManager[at].Value < lowestValue && GameLogic.Instance.MaxPetLevel >= Constants.AttributeRequiredLevel[at])
            {
                desiredAttribute = at;
                lowestValue = _pet.AttributeManager[at].Value;
            }

        }

        // The chance of showing the effect is 1 minus the lowest value. With Hunger at 0.2 it
        // appears about 80% of the time; at 1 it never appears.
        if (desiredAttribute.HasValue && UnityEngine.Random.value > lowestValue)
        {
            ((GameObject)Object.Instantiate(GamePrefabs.Instance._desireEffectPrefab)).GetComponent<DesireEffect>().Reset(_pet, desiredAttribute.Value);
            _pet.DesiredLastTime = true;
        }
    }

    public bool IsEOAction
    {
        get { return false; }
    }
}
