/*
 * Holds the player's hit points and redraws the HP text and bar every frame. It plays step and
 * jump sounds from input and upward velocity, and tells the parent Survival_System to end once HP
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using calvolor.services;
using UnityStandardAssets.Characters.FirstPerson;

public class Survival_HP_Player : MonoBehaviour {
	FirstPersonController _FPC;
	int _hp;
	Survival_System _dead;
	[SerializeField] Image _hpBar;
	[SerializeField] Text _hpText;
	[SerializeField] AudioClip _stepSounds;
	[SerializeField] AudioClip _jumpSounds;

	float _currHP;
	bool _end;

	// Use this for initialization
	void Start () {
		_FPC = GameObject.FindGameObjectWithTag ("Player").GetComponent<FirstPersonController>();
		_end = true;
		_dead = GetComponentInParent<Survival_System> ();
		_hp = 100;
		_hpText.text = "HP: " + _hp + "/100";
	}
	
	// Update is called once per frame
	void Update () {
		// Sounds are requested on every frame the condition holds. The _FPC checks skip them when
		// the tagged player has no FirstPersonController.
		if (_FPC && (CnControls.CnInputManager.GetAxis("Horizontal") != 0 || CnControls.CnInputManager.GetAxis("Vertical") != 0)) {
			ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true,"Step", false, this._stepSounds);
		}
		if (_FPC && _FPC.GetComponent<Rigidbody>().velocity.y > 0) {
			ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true,"Jump", false, this._jumpSounds);
		}		
		_currHP = _hp;
		_hpText.text = "HP: " + _hp + "/100";
		// Float division, e.g. 37 HP gives a fill of 0.37.
		_hpBar.fillAmount = _currHP / 100;
		// _end makes this fire once, even if HP keeps falling below zero.
		if(_hp <= 0 && _end == true){
			_dead.End = true;
			_end = false;
		}
	}

	public int HP{
		get{
			return _hp;
		}
		set{
			_hp = value;
		}
	}
}
