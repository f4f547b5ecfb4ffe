/*
 * A pooled scene object that can be switched on and off and saved as its position, rotation and
 * name. Deactivate parks it at z -200, hands it back to the factory and then disables it. Activate
 * re-enables it and caches its sprite on first use.
 */
using FrozenFramework;
using FrozenFramework.Patterns;
using FrozenFramework.ReusableObject;
using UnityEngine;

public class BasicReusableObject: MonoBehaviour, IOriginator, IReusableObject<ReusableObjectType>
{
	public ReusableObjectType _reusableObjectType;
	private PackedSprite _sprite;

	/// <summary>
	/// Outside the "gameplay" scene the object activates itself; in that scene it stays inactive
	/// until Activate is called.
	/// </summary>
	private void Start()
	{
		if( Application.loadedLevelName != "gameplay" )
		{
			Activate();
		}
	}

	public void Activate()
	{
		gameObject.SetActive( true );
		IsActive = true;
		if( _sprite == null )
		{
			_sprite = GetComponent<PackedSprite>();
		}
	}

	public void Deactivate()
	{
		transform.position = new Vector3( 0f, 0f, -200f );
		IsActive = false;
		GameManager.ReusableObjectsFactory.DownReusableObject( this );
		gameObject.SetActive( false );
	}

	public ReusableObjectType Type { get { return _reusableObjectType; } }
	public bool IsActive { get; private set; }

	public void SetMemento( IMemento memento )
	{
		BasicMemento basicMemento = (BasicMemento)memento;

		transform.position = new Vector3( basicMemento.X , basicMemento.Y , basicMemento.Z );
		transform.eulerAngles = new Vector3( basicMemento.RotationX , basicMemento.RotationY , basicMemento.RotationZ );
		name = basicMemento.Name;
	}

	public IMemento CreateMemento()
	{
		return new BasicMemento( name , transform.position , transform.rotation.eulerAngles , Type );
	}
}
