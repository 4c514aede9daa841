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
			iTween.RotateBy(img, new Vector3(0f, 0f, 20f), 0);
		}
	}
