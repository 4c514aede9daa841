/*
 * Handles the player's melee actions in survival: attack, punch and block. Attack and punch cast a
 * ray from the screen centre up to 1.3 units against _layerMask. On a hit they subtract random
 * damage from the target's AI_HP and show its HP bar. Update drives the animator flags and four
 * timers: the shared 1.5 s attack lockout, the hit sound after 0.5 s, the 8 s block cooldown
 * (blocking only for its first 2 s), and the 6 s punch cooldown. Each timer fills its bar.
 */
using UnityEngine;
using UnityEngine.UI;
using calvolor.services;

public class Survival_Atack : MonoBehaviour {
	[SerializeField] LayerMask _layerMask;
	[SerializeField] AudioClip _attackSounds;
	[SerializeField] Image _blockBar;
	[SerializeField] Image _punchBar;
	[SerializeField] Image _attackBar;
	[SerializeField] Image _hpBg;
	[SerializeField] Image _hpBar;
	[SerializeField] Text _hpText;
	float _currHP;
	RaycastHit _hit;
	int _damageAtack;
	int _damagePunch;
	float _maxDistance;
	bool _block;
	float _timer;
	float _endTime;
	/// <summary>
	/// True while an attack or punch is running. It prevents any further attack, punch or block.
	/// </summary>
	bool _timeOut;			
	AI_HP _hpEnemy;

	Animator _animation;
	bool _blockAnim;
	bool _atackLAnim;
	bool _atackRAnim;
	bool _punchArmS;

	Transform _enemyTransform;
	GameObject _punchAnim;

	float _timerSound;
	float _timeEndSound;
	bool _timeOutSound;

	float _timerBlock;
	float _timeEndBlock;
	bool _timeOutBlock;

	float _timerPunch;
	float _timeEndPunch;
	bool _timeOutPunch;

	// Use this for initialization
	void Start () {
		_punchAnim = GameObject.FindGameObjectWithTag ("Animator_Punch");
		_punchAnim.SetActive (false);
		_animation = GetComponentInChildren<Animator> ();
		_maxDistance = 1.3f;
		_hpBg.enabled = false;
		_hpBar.enabled = false;
		_hpText.enabled = false;
		_timer = 0;
		_block = false;
		_timeOut = false;
		// Delay before the hit sound. _timeEndSound counts up toward it.
		_timerSound = 0.5f;
		_endTime = 1.5f;
		_timeOutSound = false;
		//Bar//
		_timerBlock = 0;
		_timeEndBlock = 8;
		// The Ready flags for block and punch are true when the action can be used. Their
		// countdowns run while the flag is false.
		_timeOutBlock = true;
		_timerPunch = 0;
		_timeEndPunch = 6;
		_timeOutPunch = true;
		_blockBar.fillAmount = 0;
		_punchBar.fillAmount = 0;
		_attackBar.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		_animation.SetBool ("Block", _blockAnim);
		_animation.SetBool ("AtackL", _atackLAnim);
		_animation.SetBool ("AtackR", _atackRAnim);
		_animation.SetBool ("PunchArmS", _punchArmS);
		if (_timeOut == true) {
			// Drains from 1 to 0 over 1.5 s, so after 0.75 s the fill is 0.5. At zero the
			// animation flags clear and the lockout ends.
			_attackBar.fillAmount = _endTime / 1.5f;
			_endTime -= Time.deltaTime;
			if(_endTime <= _timer){
				_punchAnim.SetActive(false);
				_atackRAnim = false;
				_atackLAnim = false;
				_punchArmS = false;
				_timeOut = false;
				_endTime = 1.5f;
			}
		}
		if(_timeOutSound == true){
			_timeEndSound += Time.deltaTime;
			
			// Plays only when a swing actually hit something.
			if(_timeEndSound >= _timerSound){
				ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true,"attackSounds", false, this._attackSounds);
				_timeOutSound = false;
				_timeEndSound = 0;
			}
		}
		if(_timeOutBlock == false){
			// Blocking ends once the countdown passes 6, which is 2 s after it starts, but the
			// block stays on cooldown until 0.
			_blockBar.fillAmount = _timeEndBlock / 8;
			_timeEndBlock -= Time.deltaTime;
			if(_timeEndBlock <= 6){
				_blockAnim = false;
				_block = false;
			}
			if(_timeEndBlock <= _timerBlock){
				_timeEndBlock = 8;
				_timeOutBlock = true;
			}
		}
		if(_timeOutPunch == false){
			_punchBar.fillAmount = _timeEndPunch / 6;
			_timeEndPunch -= Time.deltaTime;
			if(_timeEndPunch <= _timerPunch){
				_timeEndPunch = 6;
				_timeOutPunch = true;
			}
		}
	}

	public void AtackEnemy(){
		if(_block == false){
			if(_timeOut == false){
				Debug.Log("AtackEnemy");
				_timeOut = true;
				// Next's upper bound is exclusive, so damage is 20 to 29.
				System.Random rnd = new System.Random();
				_damageAtack = rnd.Next(20, 30);
				
				Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width / 2, Screen.height / 2));
				// Damage of 25 to 29 plays the left swing, and 20 to 24 the right.
				if(_damageAtack >= 25){
					_atackLAnim = true;
				}
				else{
					_atackRAnim = true;
				}
				// A miss still plays the animation and uses up the 1.5 s lockout.
				if(Physics.Raycast(ray, out _hit, _maxDistance, _layerMask)){
					_hpEnemy = _hit.collider.gameObject.GetComponent<AI_HP>();
					_timeOutSound = true;
					_hpEnemy.HP -= _damageAtack;

					_hpBg.enabled = true;
					_hpBar.enabled = true;
					_hpText.enabled = true;

					// _currHP is a float so the division below is not integer division. For
					// example, HP 75 gives a fill of 0.75, with 100 taken as full.
					_currHP = _hpEnemy.HP;
					_hpText.text = "Target HP: " + _hpEnemy.HP + "/100";
					_hpBar.fillAmount = _currHP / 100;
					// Hides the HP display once the target reaches 0 or below.
					if(_hpEnemy.HP <= 0){
						_hpBg.enabled = false;
						_hpBar.enabled = false;
						_hpText.enabled = false;
					}
				}
			}
		}
	}

	public void PunchEnemy(){
		if(_block == false){
			if(_timeOut == false){
				// Punch also needs its own 6 s cooldown to be ready. The cooldown starts even on a
				// miss.
				if(_timeOutPunch == true){
					Debug.Log ("PunchEnemy");
					_timeOut = true;
					System.Random rnd = new System.Random ();
					// Punch damage is 25 to 34.
					_damagePunch = rnd.Next (25, 35);
				
					Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width / 2, Screen.height / 2));
					_punchArmS = true;
					_punchAnim.SetActive (true);
					if (Physics.Raycast (ray, out _hit, _maxDistance, _layerMask)) {
						_hpEnemy = _hit.collider.gameObject.GetComponent<AI_HP> ();
						_timeOutSound = true;
						_hpEnemy.HP -= _damagePunch;
						_enemyTransform = _hit.collider.gameObject.transform;
						// Ray directions are unit length, so this pushes the enemy 2 units away
						// from the camera.
						_enemyTransform.position += ray.direction + ray.direction;

						_hpBg.enabled = true;
						_hpBar.enabled = true;
						_hpText.enabled = true;

						_currHP = _hpEnemy.HP;
						_hpText.text = "Target HP: " + _hpEnemy.HP + "/100";
						_hpBar.fillAmount = _currHP / 100;
						if (_hpEnemy.HP <= 0) {
							_hpBg.enabled = false;
							_hpBar.enabled = false;
							_hpText.enabled = false;
						}
					}
					_timeOutPunch = false;
				}
			}
		}
	}

	/// <summary>
	/// Blocking is refused during an attack or punch, and while it lasts it shuts out both.
	/// </summary>
	public void Block(){
		if(_timeOut == false){
			if(_timeOutBlock == true){
				_blockAnim = true;
				_block = true;
				_timeOutBlock = false;
			}
		}
	}

	/// <summary>
	/// True only during the 2 s active part of a block.
	/// </summary>
	public bool Blocking{
		get{
			return _block;
		}
		set{
		}
	}

	/// <summary>
	/// Writing true starts the lockout countdown in Update. Writing false stops it without clearing
	/// the animation flags or resetting _endTime.
	/// </summary>
	public bool TimeOutAtack{
		get{
			return _timeOut;
		}
		set{
			_timeOut = value;
		}
	}

	/// <summary>
	/// Writing false starts the 6 s punch countdown in Update.
	/// </summary>
	public bool TimeOutPunch{
		get{
			return _timeOutPunch;
		}
		set{
			_timeOutPunch = value;
		}
	}

	/// <summary>
	/// Writing false starts the 8 s countdown in Update but does not turn blocking on.
	/// </summary>
	public bool TimeOutBlock{
		get{
			return _timeOutBlock;
		}
		set{
			_timeOutBlock = value;
		}
	}
}
