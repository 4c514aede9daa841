/*
 * Holds an enemy's health, which other code lowers through HP; Update turns zero or below into a
 * kill on the World object's Survival_System and a respawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class AI_HP : MonoBehaviour
	{
		int _hp;
		Survival_AI _ai;
		NavMeshAgent _nav;
		Survival_System _kill;
		Vector3 _positionRespawn;
		void Start()
		{		
			_nav = GetComponent<NavMeshAgent>();
			_ai = GetComponent<Survival_AI>();
			_kill = GameObject.FindGameObjectWithTag("World").GetComponent<Survival_System>();
			_hp = 100;
			_nav.enabled = true;
			_ai.enabled = true;
			_positionRespawn = new Vector3(0f, 0f, 0f);
		}

		void Update()
		{
			if(_hp <= 0)
			{
				Debug.Log("Enemy Dead");
				// Refilling health before teleporting keeps the same death from counting again
				// next frame.
				_hp = 100;
				_kill.Kill ++;
				gameObject.transform.position = _positionRespawn;				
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
