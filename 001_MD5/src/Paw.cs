/*
 * Drives a collectible paw from spawn to pickup. Explode tosses it in an arc onto the grid, then
 * Update runs a small state machine that waits, blinks, and removes the paw if nobody taps it. A
 * tap or ForceTap launches it toward the scene object named PawTarget, and on arrival its Quantity
 * is added to the game's paw total. Every state reads and rewrites the shared speed, target,
 * scale-rate and countdown fields.
 */
using UnityEngine;

/// <summary>
/// Script that controls Paw instances.
/// </summary>
public class Paw : MonoBehaviour
{
    /// <summary>
    /// Compared against the 2D distance from tap point to paw, so depth is ignored.
    /// </summary>
    private const float MinTapDistance = 60;    // Needs to be in range of this to be tapped.
    private const float TimeToStartHiding = 10;
    /// <summary>
    /// Seconds of blinking before removal, so an untouched paw lasts 10 + 3 = 13 seconds after
    /// landing.
    /// </summary>
    private const float TimeToDestroy = 3;

    /// <summary>
    /// GoToTarget solves its launch speed against this pull, so the flight always peaks at the
    /// target height.
    /// </summary>
    private readonly Vector3 Gravity = new Vector3(0.0f, -2000.0f, 0.0f);
    private readonly Vector3 GravityExplode = new Vector3(0.0f, -3000.0f, 0.0f);

    #region Enums

    /// <summary>
    /// States of the Paw.
    /// </summary>
    private enum States
    {
        Exploding,      // Quando nasce, expandido ao redor da lata
        Waiting,        // Aguardando tap
        Hiding,         // Aguardando tap mas já escondendo para sumir
        ToTarget        // Indo em direção ao mirante
    }
    #endregion

    #region Private Static Fields
    
    /// <summary>
    /// Shared by every paw and bumped on each spawn, so throws alternate: even values go left, odd
    /// values go right.
    /// </summary>
    static int Direction = 0;
    
    #endregion
    
    #region Private Fields

    private States _state = States.Exploding;
    private Vector3 _startPosition;
    private Vector3 _target;
    private Vector3 _speed;
    private float _sizeRate;
    private PackedSprite _sprite;
    private float _timeCount;

    #endregion
    
    #region Public Properties
    public int Quantity { get; set; }
    #endregion
    
    #region Private Properties

    private PackedSprite Sprite
    {
        get
        {
            if (_sprite == null)
            {
                // Looked up once on first use and cached.
                _sprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
            }
            
            return _sprite;
        }
    }
    #endregion
    
    #region Public Methods

    public void Explode(Vector2 position, int quantity)
    {
        Quantity   = quantity;
        
        _state     = States.Exploding;
        transform.parent = Grid.Instance.transform;
        transform.position = new Vector3(position.x, position.y, Grid.Instance.ZDepth(position.y));
        _startPosition = transform.position;
        // The sine term is about ±0.479 depending on Direction's parity, so the paw lands up to
        // roughly 335 units to one side and up to 50 units lower.
        _target    = new Vector3(position.x + 0.001f + 700 * (Random.value * Mathf.Sin((Direction % 2) - 0.5f)), position.y - 50 * Random.value, 0.0f);
        Direction++;
           
        Vector3 distance = _target - transform.position;
        float flightTime = 0.5f;
         
        // Vertical speed solves y = v·t + g·t²/2 for t = 0.5 s. For a 50-unit drop, v = -50/0.5 +
        // 3000·0.5/2 = 650, so the paw rises and falls back to the target height in about half a
        // second.
        _speed    = new Vector3(
            distance.x * flightTime, 
            distance.y / flightTime - (GravityExplode.y * flightTime)/2, 
            0.0f);
        
    }

    /// <summary>
    /// Checks whether the Paw was tapped.
    /// </summary>
    public bool CheckTap(Vector2 tapPoint)
    {
        var position = (Vector2)transform.position;
        
        // Only landed paws respond, so a paw still in the air or already flying to the target
        // ignores taps.
        if (_state == States.Waiting || _state == States.Hiding)
        {
            if (Vector2.Distance(tapPoint, position) <= MinTapDistance)
            {
                // The mission event is raised only for real taps, and ForceTap on its own skips
                // it.
                GameLogic.MissionManager.Update(MissionEventType.Picked_Coin);
                ForceTap();
                return true;
            }
        }

        return false;
    }

    public void ForceTap()
    {
        _state = States.ToTarget;
        GoToTarget();        
    }
    #endregion
    
    #region Private Methods

    private void Start()
    {
        // Only the Waiting countdown is loaded here.
        _timeCount = TimeToStartHiding;
    }

    private void Update()
    {
        switch (_state)
        {
            case States.Exploding:
                _speed += GravityExplode * Time.deltaTime;

                var position = transform.position + _speed * Time.deltaTime;
                
                // Landing is detected once the paw is falling below the target height, and it is
                // then snapped to that height.
                if (_speed.y < 0.0f && position.y < _target.y)
                {
                    transform.position = new Vector3(position.x, _target.y, Grid.Instance.ZDepth(_target.y));
                    
                    _state = States.Waiting;
                }
                else
                {
                    transform.position = new Vector3(position.x, position.y, Grid.Instance.ZDepth(_target.y));
                }
                
                break;
            
            case States.Waiting:
                DoWaiting();
                break;
            
            case States.Hiding:
                DoHiding();
                break;
            
            case States.ToTarget:
                DoTarget();
                break;
        }
    }

    private void DoWaiting()
    {
        _timeCount -= Time.deltaTime;
        
        if (_timeCount <= 0)
        {
            // The same counter is reused for the Hiding phase.
            _timeCount = TimeToDestroy;
            _state = States.Hiding;
        }
    }
    
    private void DoHiding()
    {
        _timeCount -= Time.deltaTime;
        
        // Convert.ToInt32 rounds the countdown times 12, so the parity flips every 1/12 s and the
        // alpha blinks between 0.1 and 1 about six times a second.
        if (System.Convert.ToInt32(_timeCount * 12) % 2 == 0)
        {
            // Checked first so SetColor runs only when the alpha actually changes.
            if (Sprite.Color.a != 0.1f)
            {
                Sprite.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.1f));
            }
        }
        else
        {
            if (Sprite.Color.a != 1.0f)
            {
                Sprite.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
            }
        }
        
        if (_timeCount <= 0)
        {
            Destroy();
        }
        
        // The scale step is applied only while it keeps the scale positive. Otherwise the paw is
        // removed.
        if (transform.localScale.x + _sizeRate * Time.deltaTime > 0.0f)
        {
            transform.localScale += new Vector3(_sizeRate * Time.deltaTime, _sizeRate * Time.deltaTime);
        }
        else
        {
            Destroy();
        }
    }

    private void DoTarget()
    {
        float oldDistance = Vector3.Distance(transform.position, _target);
        
        _speed += Gravity * Time.deltaTime;

        transform.position += _speed * Time.deltaTime;
        transform.localScale += new Vector3(_sizeRate * Time.deltaTime, _sizeRate * Time.deltaTime);
        
        // Arrival is the first frame where the distance stops shrinking, meaning the paw has
        // passed its closest point to the target.
        if (Vector3.Distance(transform.position, _target) >= oldDistance)
        {
            GameLogic.SoundManager.Cash_FX.StopFX();
            GameLogic.SoundManager.Cash_FX.PlayFX();
            GameLogic.Instance.Paws += Quantity;
            Destroy(gameObject);
        }
    }
    
    private void GoToTarget()
    {
        Sprite.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        
        _state = States.ToTarget;
        _target = GameObject.Find("PawTarget").transform.position;
        transform.parent = null;        
        transform.position = new Vector3(transform.position.x, transform.position.y, _target.z);
        
        Vector3 distance = _target - transform.position;
        // This is the launch speed whose apex lies exactly at the target height, from v² =
        // 2·|g|·dy, and it needs the target at or above the paw. For dy = 400, v = √(2·2000·400) ≈
        // 1265.
        float initialSpeed = Mathf.Sqrt(-2.0f * Gravity.y * distance.y);
         
        // Horizontal speed covers dx in the time to the apex, t = v/|g|. For dy = 400 and dx =
        // 300, t ≈ 0.632 s and vx ≈ 474.
        _speed    = new Vector3(
            -distance.x * Gravity.y / initialSpeed, 
            initialSpeed, 
            0.0f);
        
        // Scale changes at the rate that reaches 0.8 exactly at the apex.
        _sizeRate = (0.8f - transform.localScale.x) * -Gravity.y / initialSpeed; 
    }

    /// <summary>
    /// Calls Unity's Object.Destroy on the whole game object, not just this component.
    /// </summary>
    private void Destroy()
    {
        Destroy(gameObject);
    }
    #endregion
}
