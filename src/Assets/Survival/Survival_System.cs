/*
 * Counts survival time and kills on the HUD. When End is set, it freezes time and shows panel 0
 * with the final figures. It saves them as the record only if both meet the stored values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(PanelScript))]
public class Survival_System : MonoBehaviour {
	PanelScript _ps;
	[SerializeField] Text _timeText;
	[SerializeField] Text _endTimeText;
	[SerializeField] Text _killsText;
	[SerializeField] Text _endKillsText;
	float _timer;
	bool _end;
	int _kills;
	int _survivalKills;
	int _survivalTime;
	// Use this for initialization
	void Start () {
		_ps = GetComponent<PanelScript> ();
		_ps.Panel (0, false);
		_timeText.text = "Life Time : " + Convert.ToInt64 (_timer);
		_killsText.text = "Kills : " + _kills;
		_kills = 0;
		// PlayerPrefs returns 0 for a missing key, so the first finished game always sets the
		// record.
		_survivalKills = PlayerPrefs.GetInt ("Survival_Kills_Value");
		_survivalTime = PlayerPrefs.GetInt ("Survival_Time_Value");
	}
	
	// Update is called once per frame
	void Update () {
		_timer += Time.deltaTime;
		_timeText.text = "Life Time : " + Convert.ToInt64 (_timer);
		_killsText.text = "Kills : " + _kills;
		if (_end == true) {
			// With timeScale at 0, deltaTime is 0, so _timer stops growing after this.
			Time.timeScale = 0;
			_ps.Panel(0, true);
			_endTimeText.text = "Life Time : " + Convert.ToInt64 (_timer);
			_endKillsText.text = "Kills : " + _kills;
			// Both values must be met. Stored 5 kills and 60 s against a new 7 kills and 50 s
			// saves nothing.
			if(_survivalKills <= _kills && _survivalTime <= Convert.ToInt32(_timer)){
				PlayerPrefs.SetInt("Survival_Kills_Value", _kills);
				PlayerPrefs.SetInt("Survival_Time_Value", Convert.ToInt32(_timer));
			}
			// Cleared so the end screen and save run once each time End is set.
			_end = false;
		}
	}

	public bool End{
		get{
			return _end;
		}
		set{
			_end = value;
		}
	}

	public int Kill{
		get{
			return _kills;
		}
		set{
			_kills = value;
		}
	}
}
