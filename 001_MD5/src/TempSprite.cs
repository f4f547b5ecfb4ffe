/*
 * Moves a sprite with parallax, at GameLogic.XPosition times factor from its _xRef anchor.
 */
using UnityEngine;

public class TempSprite : MonoBehaviour, IXPositionUpdate
{
	public float factor;
	public float _xRef;
	public bool _repeat;

	private SmoothMoves.Sprite _sprite;
	private PackedSprite _packedSprite;

	private void Start()
	{
		_sprite = GetComponent<SmoothMoves.Sprite>();
		_packedSprite = GetComponent<PackedSprite>();
		GameLogic.AttachXPositionUpdate( this );
	}

	public void XPositionUpdate()
	{
		if( _repeat )
		{
			float halfWitdh;
			if( _sprite != null )
			{
				halfWitdh = _sprite.size.x/2f;
			}
			else
			{
				halfWitdh = _packedSprite.width/2f;
			}
			float nativeWidth = 854f;
			// With _repeat set, a sprite whose edge passes 1.5 × 854 = 1281 units beyond either
			// side is moved 3 × 854 = 2562 units toward the opposite side.
			if( transform.position.x + halfWitdh < -nativeWidth*1.5f )
			{
				_xRef += 3 * nativeWidth;
			}
			else if( transform.position.x - halfWitdh > nativeWidth*1.5f )
			{
				_xRef -= 3 * nativeWidth;
			}
		}

		transform.position = new Vector3( _xRef + GameLogic.XPosition * factor, transform.position.y , transform.position.z );
	}
}
