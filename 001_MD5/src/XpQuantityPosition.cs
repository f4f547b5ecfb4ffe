/*
 * Holds an XP amount, its on-screen position and a callback to run when it is removed.
 */
using System;
using UnityEngine;

public class XpQuantityPosition
{
	private Vector3 _position;

	public XpQuantityPosition( int quantity , Vector3 position , Action<int> whenRemove )
	{
		Quantity = quantity;
		Position = position;
		WhenRemove = whenRemove;
	}

	public int Quantity { get; set; }

	public System.Action<int> WhenRemove { get; private set; }

	public Vector3 Position
	{
		get
		{
			// Unless the mission panel is open, the position is the bn_Mission button's x and y at
			// the stored z, looked up on every read.
			if( GameLogic.PanelsScript.CurrentPanelName != "p_Mission" )
			{
				Vector3 buttonPosition = GameObject.Find( "bn_Mission" ).transform.position;
				return new Vector3( buttonPosition.x, buttonPosition.y, _position.z );
			}
			else
			{
				return _position;
			}
		}
		private set{ _position = value;}
	}
}
