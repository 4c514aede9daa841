/*
 * Spins this object about its z axis at one full turn per second.
 */
using UnityEngine;

public class ImageLoadRotator : MonoBehaviour
	{
		GameObject img;
		void Start()
		{
			img = this.gameObject;			
		}
		void Update()
		{
			img.transform.Rotate(new Vector3(0f, 0f, 360f * Time.deltaTime));
		}
	}
