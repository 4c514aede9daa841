/*
 * Ends a round by showing the win or lose panel and stopping time with timeScale 0, which Start
 * sets back to 1; a win also raises the saved Curr_Status_Level to the level's number.
 */
using UnityEngine;

public class WLSystem : MonoBehaviour {
	[SerializeField] GameObject _winPanel;
	[SerializeField] GameObject _losePanel;
	bool _win;
	bool _dead;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
	}

	public bool Win{
		get{
			return _win;
		}
		set{
			_win = value;
			if(_win == true){
				_winPanel.SetActive(true);
				Time.timeScale = 0;
				EventSystem level = GetComponent<EventSystem>();
				if(level && level.CurrLevel > PlayerPrefs.GetInt("Curr_Status_Level")){
					PlayerPrefs.SetInt("Curr_Status_Level", level.CurrLevel);
				}
			}
		}
	}

	public bool Dead{
		get{
			return _dead;
		}
		set{
			_dead = value;
			if(_dead == true){
				_losePanel.SetActive(true);
				Time.timeScale = 0;
			}
		}
	}
}
