/*
 * When the player enters its trigger, deactivates the food, adds 1 to the score, and activates
 * food again while the total is below 9.
 */
using UnityEngine;

public class PickableItem : MonoBehaviour {

	Generator _generator;
	PlayerControlTPS _relativeMovement;
	ScoreManager _scoreManager;
	// Use this for initialization
	void Start () {
		_scoreManager = FindObjectOfType<ScoreManager>();
		_generator = FindObjectOfType<Generator>();
		_relativeMovement = FindObjectOfType<PlayerControlTPS>();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			_generator.DeactivateFood();
			_scoreManager.SetCountText(1);

			// Checked after the point is added, so once TotalScore reads 9 or more no new food
			// appears.
			if(_scoreManager.TotalScore < 9){
				_generator.ActivateFood();
			}
		}
	}
}
