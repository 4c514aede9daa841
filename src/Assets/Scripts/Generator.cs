/*
 * Start hides every food object and then activates one, chosen at random, at a random spawn point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Generator : MonoBehaviour
    {
		[SerializeField]
		GameObject[] _objects;
		[SerializeField]
		GameObject[] _spawnPoints;
		void Start()
		{
			DeactivateFood();
			ActivateFood();
		}
		
		public void DeactivateFood()
		{
			for(int i = 0; i < _objects.Length; i++){
				
				_objects[i].SetActive(false);
			}
		}

		public void ActivateFood()
		{
			// Integer Random.Range excludes its maximum, so both indexes stay inside the arrays.
			int random = Random.Range(0, _objects.Length);
			_objects[random].transform.position = _spawnPoints[Random.Range(0, _spawnPoints.Length)].transform.position;
			_objects[random].SetActive(true);
		}

	}
