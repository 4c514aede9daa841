/*
 * Shows the player's health on a bar and in text, and plays step and jump sounds through the audio
 * service based on input and upward velocity. It raises the parent WLSystem's Dead flag once
 * health reaches zero; other code changes health through HP.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using CnControls;
using calvolor.services;

public class HPPlayer : MonoBehaviour
	{
		FirstPersonController _FPC;
		int _hp;
		WLSystem _dead;

		[SerializeField]
		Image _hpBar;
		[SerializeField]
		Text _hpText;

		[SerializeField]
		AudioClip _stepSounds;
		[SerializeField]
		AudioClip _jumpSounds;
		float _currHP;
		void Start()
		{
			_FPC = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
			_dead = GetComponentInParent<WLSystem>();
			_hp = 100;
			_hpText.text = "HP: " + _hp + "/100";
		}
		
	    void Update()
		{
			if(_FPC && (CnInputManager.GetAxis("Horizontal") != 0 || CnInputManager.GetAxis("Vertical") != 0))
				ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, "Step", false, _stepSounds);		

			if(_FPC && _FPC.GetComponent<Rigidbody>().velocity.y > 0)
				ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, "Jump", false, _jumpSounds);		
			
			// Copying health to a float makes the fill a fraction, so 50 HP gives 0.5 instead of
			// the 0 that integer division would give.
			_currHP = _hp;
			_hpText.text = "HP: " + _hp + "/100";
			_hpBar.fillAmount = _currHP / 100;

			if(_hp <= 0)
			{
				_dead.Dead = true;
			}
		}

		public int HP
		{
			get
			{
				return _hp;
			}
			set
			{
				_hp = value;
			}
		}

		
	}
