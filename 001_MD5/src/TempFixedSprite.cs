/*
 * Repeats a background sprite across the screen with parallax, moving each copy by
 * GameLogic.XPosition times _factor and wrapping copies that leave the screen.
 */
using UnityEngine;

public class TempFixedSprite : MonoBehaviour, IXPositionUpdate
{
	public int _id;

	private float _total;
	public float _factor;
	private float _xRef;

	private SmoothMoves.Sprite _sprite;
	private PackedSprite _packedSprite;
	private float _size;

	private void Start()
	{
		_sprite = GetComponent<SmoothMoves.Sprite>();
		_packedSprite = GetComponent<PackedSprite>();
		if( _sprite != null )
		{
			_size = _sprite.size.x;
		}
		else
		{
			_size = _packedSprite.width;
		}
		// The tile count is the number needed to cover the screen plus two. For example,
		// ScreenWidth 1000 and size 300 give 2 + 4 = 6, so copies with _id 6 or more destroy
		// themselves.
		_total = 2f + Mathf.Ceil( GameManager.ScreenWidth / _size );
		if( _id >= _total )
		{
			Destroy( gameObject );
			return;
		}
		_size--;
		_xRef = _id * _size;
		transform.position = new Vector3( _xRef + GameLogic.XPosition * _factor, transform.position.y , transform.position.z );
		GameLogic.AttachXPositionUpdate( this );
	}

	public void XPositionUpdate()
	{
		if( transform.position.x + _size < -GameManager.ScreenWidth/2f )
		{
			_xRef += _size * _total;
		}
		else if( transform.position.x - _size > GameManager.ScreenWidth/2f )
		{
			_xRef -= _size * _total;
		}
		transform.position = new Vector3( _xRef + GameLogic.XPosition * _factor, transform.position.y , transform.position.z );
	}
}
