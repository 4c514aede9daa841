/*
 * Waits the number of seconds set in the Inspector after Start, then loads the scene at build
 * index 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
	{
		[SerializeField]
		float _time;
		void Start()
		{
			StartCoroutine(StartLoading());
		}
		IEnumerator StartLoading()
		{
			yield return new WaitForSeconds(_time);
			SceneManager.LoadScene(3);
		}
		

	}
