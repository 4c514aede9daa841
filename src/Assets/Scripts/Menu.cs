/*
 * Runs the main menu. Start plays the menu theme, logs an analytics event, shows panel 0 and hides
 * panels 1 and 2, then loads the saved slider levels and survival records from PlayerPrefs. The
 * button handlers switch panels through the PanelScript on the same object, load scenes or quit.
 * While the settings panel is open, Update copies both sliders into ConfigurationService and
 * PlayerPrefs every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using calvolor.services;

[RequireComponent (typeof(PanelScript))]
public class Menu : MonoBehaviour {
	[SerializeField] Slider _musicSlider;
	[SerializeField] Slider _soundSlider;
	[SerializeField] Text _survivalTimeText;
	[SerializeField] Text _survivalKillsText;
	int _survivalTime;
	int _survivalKills;
	PanelScript _ps;
	bool _settings;
	bool _play;
	AdsInitialize _ads;
	/// <summary>
	/// Last non-muted slider level. The starting 0.1 is what the first unmute gives if nothing was
	/// muted before.
	/// </summary>
	float _tempMusic = 0.1f;
	float _tempSound = 0.1f;

	// Use this for initialization
	void Start () {
		Analytics.instance.LogEvent("Menu", "LevelStarted");
		_ads = FindObjectOfType<AdsInitialize>();
		ServiceManager.GetInstance().GetService<AudioService>().PlayMenuTheme();
		_ps = GetComponent<PanelScript> ();
		_ps.Panel (0, true);
		_ps.Panel (1, false);
		_ps.Panel (2, false);
		_play = false;
		_settings = false;
		// The slider's Inspector value is the fallback when no level has been saved yet.
		_musicSlider.value = PlayerPrefs.GetFloat ("Music_Value", _musicSlider.value);
		_soundSlider.value = PlayerPrefs.GetFloat ("Sound_Value", _soundSlider.value);
		// PlayerPrefs.GetInt returns 0 for a missing key, so the records read 0 until they are
		// saved.
		_survivalKills = PlayerPrefs.GetInt ("Survival_Kills_Value");
		_survivalTime = PlayerPrefs.GetInt ("Survival_Time_Value");
	}
	
	// Update is called once per frame
	void Update () {
		// Saves only while settings is open, but then writes every frame, so a slider change is
		// stored at once.
		if (_settings == true) {
			ServiceManager.GetInstance().GetService<ConfigurationService>().MusicVolume = _musicSlider.value;
			ServiceManager.GetInstance().GetService<ConfigurationService>().SoundsVolume = _soundSlider.value;
			PlayerPrefs.SetFloat("Music_Value", _musicSlider.value);
			PlayerPrefs.SetFloat("Sound_Value", _soundSlider.value);
		}
	}

	public void OnButtonPlay(){
		// A second press hides the panel again. The record texts are filled only when it opens,
		// from the values read once in Start.
		_play = !_play;
		_ps.Panel (2, _play);
		if (_play == true) {
			_survivalTimeText.text = "Max Life Time : " + _survivalTime;
			_survivalKillsText.text = "Max Kills : " + _survivalKills;
		}
	}
	public void OnButtonPlaySurvivalMode(){
		SceneManager.LoadScene ("Survival");
	}
	public void OnButtonPlayNormalMode(){
		// Normal mode is loaded by build index 1, while survival is loaded by scene name.
		SceneManager.LoadScene (1);
	}
	public void OnButtonSettings(){
		_ps.Panel(0, false);
		_ps.Panel(1, true);
		_ps.Panel (2, false);
		_settings = true;
	}
	public void OnButtonMain(){
		_ps.Panel(0, true);
		_ps.Panel(1, false);
		_ps.Panel (2, false);
		_settings = false;
	}
	public void OnButtonQuit(){
		Application.Quit ();
	}
	public void OnButtonMusic(){
		// Anything below 0.01 counts as muted. For example, 0.6 is stored and set to 0, and the
		// next press brings back 0.6.
		if (_musicSlider.value >= 0.01f) {
			_tempMusic = _musicSlider.value;
			_musicSlider.value = 0;
		} else {
			_musicSlider.value = _tempMusic;
		}
	}
	public void OnButtonSound(){
		if (_soundSlider.value >= 0.01f) {
			_tempSound = _soundSlider.value;
			_soundSlider.value = 0;
		} else {
			_soundSlider.value = _tempSound;
		}
	}
}
