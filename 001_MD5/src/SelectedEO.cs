/*
 * Tracks the one placed environment object the player has selected and deletes or moves it. Both
 * actions free the grid cells the object used and end with Deselect, which restores the left panel
 * and the cell visuals. Both read EO without a null check, so they expect a selection.
 */
using FrozenFramework;
using UnityEngine;

public class SelectedEO
{
	public SelectedEO()
	{	}

	public IEnvironmentObject EO
	{
		get;
		private set;
	}

	public bool IsSeleceted
	{
		get { return EO != null; }
	}

	public void Select( IEnvironmentObject eo )
	{
		EO = eo;
		GameLogic.Instance.SelectedNothing = true;
		EO.MyTransform.gameObject.animation.Play( "SelectEO" );
		GameLogic.SoundManager.ConstructSelectObject_FX.PlayFX();
	}

	public void Delete()
	{
		if( EO.CanDelete )
		{
			foreach( Cell cell in EO.CellsUsedInGrid )
			{
				cell.EnvironmentObject = null;
			}
			( (MonoBehaviour)EO ).animation.Play( "DeleteEO" );
			Deselect();
			GameLogic.SoundManager.ConstructEndDrag_FX.PlayFX();
		}
	}

	public void Deselect()
	{
		if( EO != null )
		{
			EO = null;
			GameLogic.Instance.LeftPanel.BringIn( "p_NotPanel" );
			Grid.Instance.ResetCellsVisualState();
		}
	}

	public GameObject Move()
	{
		if( EO.CanMove )
		{
			// Kept in a local because Deselect below sets EO to null.
			IEnvironmentObject selectedEO = EO;
			EO.MyTransform.gameObject.animation.Play( "ObjectToInsert" );
			Deselect();
			foreach( Cell cell in selectedEO.CellsUsedInGrid )
			{
				cell.EnvironmentObject = null;
			}
			return ( (MonoBehaviour)selectedEO ).gameObject;
		}
		return null;
	}
}
