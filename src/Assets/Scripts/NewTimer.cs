/*
 * Counts down from targetTime and shows whole seconds left. At zero it marks the WLSystem as dead,
 * hides the timer and shows the loss text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewTimer : MonoBehaviour {

	public Text _timer;
	public float targetTime = 180.0f;
	public Text _loseText;
	WLSystem _WLSystem;
	// Use this for initialization
	void Start () {
		_WLSystem = FindObjectOfType<WLSystem>();
		_loseText.text = string.Empty;
	}
	
	void FixedUpdate () {
		targetTime -= Time.deltaTime;
		// The cast truncates, so 2.7 seconds shows as 2.
		_timer.text = "Time left: " + (int)targetTime;
		// This stays true on every later step, so these lines keep running after time runs out.
		if (targetTime <= 0.0f){
			_WLSystem.Dead = true;
			_timer.gameObject.SetActive(false);
			_loseText.text = "You lose";
		}
	}
}
