/*
 * Drives the player's melee combat: an attack, a knockback punch and a timed block, each started
 * by a public method and each gated by its own cooldown flag. AtackEnemy and PunchEnemy cast a ray
 * from the screen centre of Camera.main, subtract random damage from the hit object's HPEnemy and
 * show its HP on the UI. The methods only raise flags and start countdowns. Update then pushes the
 * flags to the Animator every frame, drains the cooldown bars, plays the hit sound after a delay
 * and clears the flags when each countdown ends. Attack and punch share one 1.5-second lockout,
 * and blocking and attacking exclude each other.
 */
using UnityEngine;
using UnityEngine.UI;
using calvolor.services;
using UnityEngine.EventSystems;

public class Atack : MonoBehaviour
{
    [SerializeField]
    private LayerMask _layerMask;

    [SerializeField]
    private AudioClip _attackSounds;

    [SerializeField]
    private Image _blockBar;
    [SerializeField]
    private Image _punchBar;
    [SerializeField]
    private Image _attackBar;

    [SerializeField]
    private Image _hpBg;
    [SerializeField]
    private Image _hpBar;
    [SerializeField]
    private Text _hpText;

    /// <summary>
    /// Float copy of the target's HP, so the bar fill is computed as a fraction.
    /// </summary>
    float _currHP;

    private RaycastHit _hit;

    private int _damageAtack;
    private int _damagePunch;

    private float _maxDistance;

    private bool _block;

    /// <summary>
    /// _endTime counts down from 1.5 seconds while an attack or punch is running; _timer is the
    /// zero floor where that countdown stops.
    /// </summary>
    private float _timer;
    private float _endTime;

    /// <summary>
    /// True while an attack or punch is running, which rejects new attacks, punches and blocks.
    /// </summary>
    private bool _timeOut;

    HPEnemy _hpEnemy;

    private Animator _animation;
    private bool _blockAnim;
    private bool _atackLAnim;
    private bool _atackRAnim;
    private bool _punchArmS;

    private GameObject _punchAnim;

    private Transform _enemyTransform;

    /// <summary>
    /// Hit sound delay: _timeEndSound counts up to _timerSound (0.5 s) once a hit sets
    /// _timeOutSound.
    /// </summary>
    private float _timerSound;
    private float _timeEndSound;
    private bool _timeOutSound;

    /// <summary>
    /// For block and punch the flag means ready: true when idle, false while the end time counts
    /// down to 0.
    /// </summary>
    private float _timerBlock;
    private float _timeEndBlock;
    private bool _timeOutBlock;

    private float _timerPunch;
    private float _timeEndPunch;
    private bool _timeOutPunch;

    private void Start()
    {
        // Tagged punch effect object; it stays hidden until PunchEnemy shows it, and Update hides
        // it again when the lockout ends.
        _punchAnim = GameObject.FindGameObjectWithTag("Animator_Punch");
        _punchAnim.SetActive(false);

        _animation = GetComponentInChildren<Animator>();

        _hpBg.enabled = false;
        _hpBar.enabled = false;
        _hpText.enabled = false;

        // Raycast reach, so targets further than 1.3 units are missed.
        _maxDistance = 1.3f;
        _timer = 0;

        _block = false;
        _timeOut = false;

        _timerSound = 0.5f;
        _endTime = 1.5f;
        _timeOutSound = false;

        _timerBlock = 0;
        _timeEndBlock = 8;
        _timeOutBlock = true;

        _timerPunch = 0;
        _timeEndPunch = 6;
        _timeOutPunch = true;

        _blockBar.fillAmount = 0;
        _punchBar.fillAmount = 0;
        _attackBar.fillAmount = 0;
    }

    private void Update()
    {
        // Animator parameters are refreshed every frame from these flags, so the action methods
        // only need to set or clear them.
        _animation.SetBool("Block", _blockAnim);
        _animation.SetBool("AtackL", _atackLAnim);
        _animation.SetBool("AtackR", _atackRAnim);
        _animation.SetBool("PunchArmS", _punchArmS);

        if (_timeOut)
        {
            // The bar shows the lockout time left, e.g. 0.75 s left gives a fill of 0.5.
            _attackBar.fillAmount = _endTime / 1.5f;
            _endTime -= Time.deltaTime;

            if (_endTime <= _timer)
            {
                _punchAnim.SetActive(false);

                _atackRAnim = false;
                _atackLAnim = false;
                _punchArmS = false;
                _timeOut = false;                
                _endTime = 1.5f;
            }
        }

        if(_timeOutSound)
        {
            _timeEndSound += Time.deltaTime;

            if(_timeEndSound >= _timerSound)
            {
                ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, "attackSounds", false, _attackSounds);

                _timeOutSound = false;
                _timeEndSound = 0;
            }
        }

        if(!_timeOutBlock)
        {
            _blockBar.fillAmount = _timeEndBlock / 8;
            _timeEndBlock -= Time.deltaTime;

            // The block itself holds only for the first 2 seconds of the 8-second cooldown (8 down
            // to 6); the rest is recovery before Block works again.
            if(_timeEndBlock<=6)
            {
                _blockAnim = false;
                _block = false;
            }

            if(_timeEndBlock<=_timerBlock)
            {
                _timeEndBlock = 8;
                _timeOutBlock = true;
            }
        }       
        
        if(!_timeOutPunch)
        {
            // The punch bar drains from 1 to 0 over 6 seconds.
            _punchBar.fillAmount = _timeEndPunch / 6;
            _timeEndPunch -= Time.deltaTime;            

            if (_timeEndPunch <= _timerPunch)
            {
                _timeEndPunch = 6;
                _timeOutPunch = true;
            }
        }        
    }

    public void AtackEnemy()
    {
        // Ignored while blocking or during the 1.5 s lockout from a previous attack or punch.
        if (!_block && !_timeOut)
        {
            Debug.Log("AtackEnemy");

            _timeOut = true;
            System.Random r = new System.Random();
            // Next excludes its upper bound, so damage is 20 to 29; 25 or more plays the left
            // swing, anything lower the right.
            _damageAtack = r.Next(20, 30);

            if (_damageAtack>=25)
            {
                _atackLAnim = true;
            }
            else
            {
                _atackRAnim = true;
            }

            // The ray goes through the centre of the screen, i.e. the crosshair point, of the
            // camera tagged MainCamera.
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));           

            if (Physics.Raycast(ray, out _hit, _maxDistance, _layerMask))
            {
                _hpEnemy = _hit.collider.gameObject.GetComponent<HPEnemy>();
                // The sound is scheduled only on a hit and plays 0.5 s later from Update.
                _timeOutSound = true;
                _hpEnemy.HP -= _damageAtack;

                _hpBg.enabled = true;
                _hpBar.enabled = true;
                _hpText.enabled = true;

                _currHP = _hpEnemy.HP;
                _hpText.text = "Target HP: " + _hpEnemy.HP + "/100";
                // Assumes a 100-HP maximum, so 45 HP gives a fill of 0.45; the HP panel stays
                // visible until the target reaches 0 or less.
                _hpBar.fillAmount = _currHP / 100;

                if (_hpEnemy.HP <= 0)
                {
                    _hpBg.enabled = false;
                    _hpBar.enabled = false;
                    _hpText.enabled = false;
                }
            }
        }        
    }

    public void PunchEnemy()
    {
        // Also needs the punch cooldown to be ready.
        if (!_block && !_timeOut && _timeOutPunch)
        {
            Debug.Log("PunchEnemy");

            _timeOut = true;

            System.Random r = new System.Random();
            // Damage is 25 to 34.
            _damagePunch = r.Next(25, 35);

            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));

            _punchArmS = true;
            // The punch effect shows whether or not the ray hits.
            _punchAnim.SetActive(true);

            if (Physics.Raycast(ray, out _hit, _maxDistance, _layerMask))
            {
                _hpEnemy = _hit.collider.gameObject.GetComponent<HPEnemy>();
                _enemyTransform = _hit.collider.gameObject.transform;

                _timeOutSound = true;
                _hpEnemy.HP -= _damagePunch;

                // Knockback: the ray direction is a unit vector, so the target moves 2 units away
                // from the camera.
                _enemyTransform.position += ray.direction + ray.direction;

                _hpBg.enabled = true;
                _hpBar.enabled = true;
                _hpText.enabled = true;

                _currHP = _hpEnemy.HP;

                _hpText.text = "Target HP: " + _hpEnemy.HP + "/100";
                _hpBar.fillAmount = _currHP / 100;

                if (_hpEnemy.HP <= 0)
                {
                    _hpBg.enabled = false;
                    _hpBar.enabled = false;
                    _hpText.enabled = false;
                }
            }

            // The 6-second cooldown starts even when the punch misses.
            _timeOutPunch = false;
        }        
    }

    public void Block()
    {
        // Blocking is refused mid-attack, and again for the whole 8 s after a block.
        if (!_timeOut && _timeOutBlock)
        {
            _blockAnim = true;
            _block = true;

            _timeOutBlock = false;
        }
    }

    /// <summary>
    /// Setting this false ends a block early, but the block cooldown still runs.
    /// </summary>
    public bool Blocking
    {
        get { return _block; }
        set { _block = value; }
    }

    public bool TimeOutAtack
    {
        get { return _timeOut; }
        set { _timeOut = value; }
    }

    /// <summary>
    /// Setting a cooldown flag true makes the action available at once but leaves its countdown
    /// where it stopped, so the next cooldown resumes from that value.
    /// </summary>
    public bool TimeOutPunch
    {
        get { return _timeOutPunch; }
        set { _timeOutPunch = value; }
    }
    public bool TimeOutBlock
    {
        get { return _timeOutBlock; }
        set { _timeOutBlock = value; }
    }


}
