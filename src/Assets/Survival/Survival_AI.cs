/*
 * Drives an enemy that chases its target on a NavMesh. Once it is within 2.5 units and the
 * player's collider is inside its trigger, it attacks every 1.5 seconds. It reads the player's
 * blocking state from Survival_Atack and lowers Survival_HP_Player.HP only on unblocked hits,
 * showing a damage image for 1.5 seconds. The attack sound plays 0.7 seconds after each attack,
 * and the attack animation flags clear 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using calvolor.services;

public class Survival_AI : MonoBehaviour {

	[SerializeField] Transform _target;
	[SerializeField] Collider _playerTarget;
	[SerializeField] Image _playerDamageIMG;
	[SerializeField] AudioClip _attackAISounds;
	Transform _thisPosition;
	UnityEngine.AI.NavMeshAgent _agent;
	Vector3 speedRotate;
	Survival_HP_Player _hpPlayer;
	bool _getAttack;
	float _timer;
	float _endTime;
	float _damageTimer;
	float _timerDamageIMG;
	float _timeEndDamageIMG;
	bool _timeDamageIMGBool;
	float _timerSound;
	float _timeEndSound;
	bool _timeOutSound;
	int _damageAtack;
	Survival_Atack _block;
	bool _blocking;

	Animator _animation;
	bool _runAnim;
	bool _blockAnim;
	bool _atackLAnim;
	bool _atackRAnim;

	// Use this for initialization
	void Start () {
		_playerDamageIMG = GameObject.FindGameObjectWithTag ("Damage_Image").GetComponent<Image>();
		_animation = GetComponentInChildren<Animator> ();
		_agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		_hpPlayer = GameObject.FindGameObjectWithTag ("Player").GetComponent<Survival_HP_Player> ();
		_thisPosition = GetComponent<Transform> ();
		_block = GameObject.FindGameObjectWithTag ("Player").GetComponent<Survival_Atack> ();
		// Starting the timer at the interval makes the first attack land as soon as the player is
		// in range.
		_timer = 1.5f;
		_endTime = 1.5f;
		_timerSound = 0.7f;
		_timeOutSound = false;
		_timeDamageIMGBool = false;
		_timerDamageIMG = 1.5f;
		_playerDamageIMG.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (_timeDamageIMGBool == true) {
			_timeEndDamageIMG += Time.deltaTime;

			if(_timeEndDamageIMG >= _timerDamageIMG){
				_playerDamageIMG.enabled = false;
				_timeDamageIMGBool = false;
				_timeEndDamageIMG = 0;
			}
		}
		if (_timeOutSound == true) {
			_timeEndSound += Time.deltaTime;

			if(_timeEndSound >= _timerSound){
				ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true,"attackAISounds", false, this._attackAISounds);
				_timeOutSound = false;
				_timeEndSound = 0;
			}
		}
		_animation.SetBool ("Run", _runAnim);
		_animation.SetBool ("Block", _blockAnim);
		_animation.SetBool ("AtackL", _atackLAnim);
		_animation.SetBool ("AtackR", _atackRAnim);
		// Distance is checked before the trigger, so an enemy 2.5 units or more away keeps chasing
		// even while its trigger overlaps the player.
		if(Vector3.Distance(_target.position, _thisPosition.position) >= 2.5f){
			_runAnim = true;
			_agent.SetDestination(_target.position);
		}
		else if(_trigger){
			_blocking = _block.Blocking;
			// This timer only advances while in range with the trigger set, so it keeps its value
			// between approaches.
			_timer += Time.deltaTime;
			if(_timer >= _endTime){
				_runAnim = false;
				if(_blocking == true){
					System.Random rnd = new System.Random();
					// Next's upper bound is exclusive, so this gives 3 or 4. The value only picks
					// the animation and is never subtracted from HP.
					_damageAtack = rnd.Next(3, 5);
					
					if(_damageAtack >= 4){
						_atackLAnim = true;
					}
					else{
						_atackRAnim = true;
					}
					_timeOutSound = true;
				}
				if(_blocking == false){
					System.Random rnd = new System.Random();
					// Rolls 10 to 14. A roll of 12 to 14 plays the left attack, and 10 or 11 plays
					// the right.
					_damageAtack = rnd.Next(10, 15);
					
					if(_damageAtack >= 12){
						_atackLAnim = true;
					}
					else{
						_atackRAnim = true;
					}
					_timeOutSound = true;
					_block.TimeOutAtack = true;
					_block.TimeOutPunch = false;
					_block.TimeOutBlock = false;
					_hpPlayer.HP -= _damageAtack;
					_timeDamageIMGBool = true;
					_playerDamageIMG.enabled = true;
				}
				_getAttack = true;
				_timer = 0;
			}
		}
		if(_getAttack == true){
			_damageTimer += Time.deltaTime;
			if(_damageTimer >= _endTime){
				_atackLAnim = false;
				_atackRAnim = false;
				_damageTimer = 0;
				_getAttack = false;
			}
		}
	}

	/// <summary>
	/// Set and cleared only for the assigned player collider, so other objects entering the trigger
	/// don't count.
	/// </summary>
	bool _trigger;
	void OnTriggerEnter(Collider other){
		if(other == _playerTarget){
			_trigger = true;
		}
	}
	void OnTriggerExit(Collider other){
		if(other == _playerTarget){
			_trigger = false;
		}
	}
}
