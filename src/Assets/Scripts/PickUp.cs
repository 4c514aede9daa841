using UnityEngine;

public class PickUp : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Pick Ups")) {
			other.gameObject.SetActive (false);
		}
	}
}
