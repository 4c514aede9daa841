/*
 * Drives a melee enemy that does nothing until its HP is 99 or below, then chases the tagged
 * Player with a NavMeshAgent and swings every 1.5 seconds while the player collider is inside its
 * trigger. Each Update runs its timers in a fixed order: hiding the damage overlay, playing a
 * delayed attack sound, choosing between chasing and attacking, and clearing the attack animation
 * flags. A swing rolls damage and uses that roll to pick the left or right animation. Player HP
 * drops only when the player's Atack component is not blocking. The trigger callbacks toggle the
 * in-range flag.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using calvolor.services;

public class AI : MonoBehaviour
{
    [SerializeField]
    private Transform _target;

    [SerializeField]
    private Collider _playerTarget;

    [SerializeField]
    private AudioClip _attackAISounds;

    [SerializeField]
    private Image _playerDamageIMG;

    Transform _thisPosition;

    private NavMeshAgent _agent;

    Vector3 speedRotate;

    HPPlayer _hpPlayer;
    HPEnemy _hpEnemy;

    /// <summary>
    /// Set after each swing. Update then counts _damageTimer up to _endTime before clearing both
    /// attack animation flags.
    /// </summary>
    private bool _getAttack;

    private float _timer;
    private float _endTime;

    private float _damageTimer;

    /// <summary>
    /// _timerSound is the 0.7 s delay from a swing to its sound. _timeEndSound counts up toward it
    /// while _timeOutSound is set.
    /// </summary>
    private float _timerSound;
    private float _timeEndSound;
    private bool _timeOutSound;

    private float _timerDamageIMG;
    private float _timeEndDamageIMG;
    private bool _timeDamageIMGBool;

    private int _damageAtack;

    private Atack _block;

    private Animator _animation;
    private bool _runAnim;
    private bool _blockAnim;
    private bool _atackLAnim;
    private bool _atackRAnim;

    private bool _trigger;
    private bool _oneTime;

    private void Start()
    {
        // The tagged image replaces any image assigned in the Inspector.
        _playerDamageIMG = GameObject.FindGameObjectWithTag("Damage_Image").GetComponent<Image>();

        _animation = GetComponentInChildren<Animator>();

        _agent = GetComponent<NavMeshAgent>();
        _hpPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<HPPlayer>();

        _hpEnemy = GetComponent<HPEnemy>();

        _thisPosition = GetComponent<Transform>();

        _block = GameObject.FindGameObjectWithTag("Player").GetComponent<Atack>();

        // _timer starts equal to _endTime, so the first swing lands on the first in-range frame.
        // Resetting it to 0 after each swing then spaces later swings 1.5 s apart.
        _timer = 1.5f;
        _endTime = 1.5f;

        _oneTime = true;

        _timerSound = 0.7f;
        _timeOutSound = false;

        _timeDamageIMGBool = false;
        _timerDamageIMG = 1.5f;

        // The overlay stays hidden until an unblocked hit enables it.
        _playerDamageIMG.enabled = false;
    }

    private void Update()
    {
        if(_timeDamageIMGBool)
        {
            _timeEndDamageIMG += Time.deltaTime;

            if(_timeEndDamageIMG >= _timerDamageIMG)
            {
                _playerDamageIMG.enabled = false;

                _timeDamageIMGBool = false;
                _timeEndDamageIMG = 0;
            }
        }

        if (_timeOutSound)
        {
            _timeEndSound += Time.deltaTime;

            if (_timeEndSound >= _timerSound)
            {
                ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, "attackAISounds", false, _attackAISounds);

                _timeOutSound = false;
                _timeEndSound = 0;
            }
        }

        // These flags are pushed before this frame's decisions, so changes made below reach the
        // Animator on the next frame.
        _animation.SetBool("Run", _runAnim);
        _animation.SetBool("Block", _blockAnim);
        _animation.SetBool("AtackL", _atackLAnim);
        _animation.SetBool("AtackR", _atackRAnim);

        // The enemy stays idle until its HP has dropped to 99 or below.
        if (_hpEnemy.HP <= 99)
        {
            if (Vector3.Distance(_target.position, _thisPosition.position) >= 2.5f)
            {
                // _oneTime is never set back to true, so this snap toward the target happens only
                // once.
                if(_oneTime)
                {
                    transform.LookAt(_target.position);
                    _oneTime = false;
                }

                _runAnim = true;

                _agent.SetDestination(_target.position);
            }
            else
            {
                if (_oneTime)
                {
                    transform.LookAt(_target.position);
                    _oneTime = false;
                }

                // _trigger is true only while _playerTarget is inside this object's trigger, so
                // distance alone never starts a swing.
                if (_trigger)
                {
                    _timer += Time.deltaTime;

                    if (_timer >= _endTime)
                    {
                        _runAnim = false;

                        if (_block.Blocking)
                        {
                            // Next excludes its upper bound, so a blocked swing rolls 3 or 4: 4
                            // plays the left swing and 3 the right. This roll is not taken from
                            // player HP.
                            System.Random r = new System.Random();
                            _damageAtack = r.Next(3, 5);

                            if (_damageAtack>=4)
                            {
                                _atackLAnim = true;
                            }
                            else
                            {
                                _atackRAnim = true;
                            }

                            _timeOutSound = true;
                        }

                        if (!_block.Blocking)
                        {
                            System.Random r = new System.Random();
                            // Unblocked damage is 10 to 14, and only 14 plays the left swing. For
                            // example, a roll of 12 plays the right swing and removes 12 HP.
                            _damageAtack = r.Next(10, 15);

                            if (_damageAtack >= 14)
                            {
                                _atackLAnim = true;
                            }
                            else
                            {
                                _atackRAnim = true;
                            }

                            _timeOutSound = true;

                            _block.TimeOutAtack = true;
                            _block.TimeOutPunch = false;
                            _block.TimeOutBlock = false;
                       
                            _hpPlayer.HP -= _damageAtack;

                            // Starts the 1.5 s countdown at the top of Update that hides the
                            // overlay again.
                            _timeDamageIMGBool = true;
                            _playerDamageIMG.enabled = true;
                        }

                        _getAttack = true;                        
                        _timer = 0;
                    }
                }                                                
            }
        }        

        if (_getAttack)
        {
            _damageTimer += Time.deltaTime;

            // Attack flags stay set for _endTime (1.5 s), the same length as the swing interval.
            if (_damageTimer >= _endTime)
            {
                _atackLAnim = false;
                _atackRAnim = false;
                _damageTimer = 0;
                _getAttack = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Compares against the serialized collider rather than a tag, so other colliders entering
        // the trigger are ignored.
        if (other == _playerTarget)
        {
            _trigger = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other == _playerTarget)
        {
            _trigger = false;
        }
    }

    /// <summary>
    /// Start overwrites any value set here before it runs.
    /// </summary>
    public Image DamageIMG
    {
        get { return _playerDamageIMG; }
        set { _playerDamageIMG = value; }
    }
}
