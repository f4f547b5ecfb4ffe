/*
 * Shrinks the object's x and y scale toward 90% of the scale captured in Start while its UIButton
 * is ACTIVE, and grows it back to full size otherwise. The speed rises every frame. The z scale is
 * left as captured.
 */
using UnityEngine;

public class FrozenResizeButton : MonoBehaviour {

    private const float _minFactor = 0.9f;
    private const float _startSpeed = .5f;
    private const float _acc = .5f;

	void Start () {
        _button = GetComponent<UIButton>();
        _scale = transform.localScale;
    }

    UIButton _button;
    Vector3 _scale;

    float _factor = 1;
    float _speed = 1;

    void Update()
    {
        if (_button.controlState == UIButton.CONTROL_STATE.ACTIVE && _factor > _minFactor)
        {
            // Speed carries over between frames and is reset to 1 only on reaching either end, so
            // reversing midway keeps the speed already gained.
            _speed += _acc * Time.deltaTime;

            _factor -= _speed * Time.deltaTime;
            if (_factor <= _minFactor)
            {                
                _speed = 1;
                _factor = _minFactor;
            }
                    
            transform.localScale = new Vector3(_scale.x * _factor, _scale.y * _factor, _scale.z);
        }
        else if (_button.controlState != UIButton.CONTROL_STATE.ACTIVE && _factor < 1)
        {
            _speed += _acc * Time.deltaTime;

            _factor += _speed * Time.deltaTime;
            if (_factor >= 1)
            {
                _speed = 1;
                _factor = 1;
            }
            transform.localScale = new Vector3(_scale.x * _factor, _scale.y * _factor, _scale.z);
        }
    }
}
