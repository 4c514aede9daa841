/*
 * Gives an object 100 hit points. Once they reach zero, Update turns off its animator, AI and
 * navigation and destroys it, counting a win in the parent EventSystem only for enemies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class HPEnemy : MonoBehaviour
	{
		int _hp;
		[SerializeField]
		bool _enemy;
		[SerializeField]
		GameObject _enemySphere;
		float _currHP;
		EventSystem _countWin;
		Animator _animator;
		AI _ai;
		NavMeshAgent _nav;
		void Start()
		{
			_animator = GetComponentInChildren<Animator>();
			_nav = GetComponent<NavMeshAgent>();
			_ai = GetComponent<AI>();
			_countWin = GetComponentInParent<EventSystem>();
			_hp = 100;
			_nav.enabled = true;
			_ai.enabled = true;
			_animator.enabled = true;
			if(!_enemy){
				_enemySphere.SetActive(false);
			}
		}

		

		void Update()
		{
			
			if(_hp <= 0)
			{
				Debug.Log("Enemy Dead");
				if(_enemy){
					_countWin.CurrCountWin ++;
				}
				
				// Resetting to 100 stops this block from running, and counting the kill, again
				// during the 0.98 seconds before Destroy happens.
				_hp = 100;
				_animator.enabled = false;
				_ai.enabled = false;
				_nav.enabled = false;
				_ai.DamageIMG.enabled = false;
				Destroy(this.gameObject, 0.98f);
						
				
				
				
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
