/*
 * Pairs a paw amount with a position and a removal callback taking an int. The callback is stored
 * but not invoked here.
 */
using System;
using UnityEngine;

/// <summary>
/// Models PawQuantityPosition.
/// </summary>
public class PawQuantityPosition
{
    private Vector3 _position;

    #region Public Constructors

    public PawQuantityPosition(int quantity, Vector3 position, Action<int> whenRemove)
    {
        Quantity = quantity;
        Position = position;        
        WhenRemove = whenRemove;
    }
    #endregion
    
    #region Public Properties

    public int Quantity { get; set; }

    public Action<int> WhenRemove { get; private set; }
    
    public Vector3 Position
    {
        get
        {
            // Unless the p_Mission panel is open, the position is redirected to bn_Mission's x and
            // y while keeping the stored z. That object is looked up on every read.
            if (GameLogic.PanelsScript.CurrentPanelName != "p_Mission")
            {
                Vector3 missionPosition = GameObject.Find("bn_Mission").transform.position;
                return new Vector3(missionPosition.x, missionPosition.y, _position.z);
            }

            return _position;
        }
        
        private set
        {
            _position = value;
        }
    }
    #endregion
}
