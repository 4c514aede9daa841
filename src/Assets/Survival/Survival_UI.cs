/*
 * Runs the survival in-game UI through the panels on the same object: HUD (0), pause (1) and
 * settings (2). Start shows the HUD, resets the time scale, sets the sliders from
 * ConfigurationService and starts soundtrack 0. Pausing sets timeScale to 0, and continue or back
 * to menu set it to 1. While settings is open, Update copies the sliders into ConfigurationService
 * each frame but does not write PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using calvolor.services;

[RequireComponent (typeof(PanelScript))]
public class Survival_UI : MonoBehaviour {
	[SerializeField] Slider _musicSlider;
	[SerializeField] Slider _soundSlider;
	GameObject _soundOnImage;
	GameObject _musicOnImage;
	GameObject _soundOffImage;
	GameObject _musicOffImage;

	PanelScript _ps;
	/// <summary>
	/// The mute stores start at 0, so an unmute before any mute leaves the slider at 0.
	/// </summary>
	float _tempMusic;
	float _tempSound;
	bool _settings;
	// Use this for initialization
	void Start () {
		_ps = GetComponent<PanelScript> ();
		_ps.Panel (0, true);
		_ps.Panel (1, false);
		_ps.Panel (2, false);
		// Restart reloads this scene from the pause panel without touching the time scale, so it
		// is reset here.
		Time.timeScale = 1;
		_musicSlider.value = ServiceManager.GetInstance().GetService<ConfigurationService>().MusicVolume;
		_soundSlider.value = ServiceManager.GetInstance().GetService<ConfigurationService>().SoundsVolume;
		ServiceManager.GetInstance().GetService<AudioService> ().PlaySoundtrack (0);
	}
	// Update is called once per frame
	void Update () {
		if (_settings == true) {
			ServiceManager.GetInstance().GetService<ConfigurationService>().MusicVolume = _musicSlider.value;
			ServiceManager.GetInstance().GetService<ConfigurationService>().SoundsVolume = _soundSlider.value;
		}
	}
	public void OnButtonPause(){
		_ps.Panel (0, false);
		_ps.Panel (1, true);
		_ps.Panel (2, false);
		// A time scale of 0 stops Time.deltaTime-driven countdowns and FixedUpdate while paused.
		Time.timeScale = 0;
	}
	public void OnButtonContinue(){
		_ps.Panel(0, true);
		_ps.Panel (1, false);
		_ps.Panel (2, false);
		Time.timeScale = 1;
	}
	public void OnButtonSettings(){
		_ps.Panel(0, false);
		_ps.Panel (1, false);
		_ps.Panel (2, true);
		_settings = true;
	}
	/// <summary>
	/// Back returns to the pause panel, so the game stays paused.
	/// </summary>
	public void OnButtonBack(){
		_ps.Panel (0, false);
		_ps.Panel (1, true);
		_ps.Panel (2, false);
		_settings = false;
	}
	public void OnButtonBackToMenu(){
		// Time.timeScale carries over between scenes, so it must be restored before the menu
		// loads.
		Time.timeScale = 1;
		SceneManager.LoadScene (0);
	}
	public void OnButtonQuit(){
		Application.Quit ();
	}
	public void OnButtonRestart(){
		SceneManager.LoadScene ("Survival");
	}
	public void OnButtonMusic(){
		// Same mute toggle as the menu: a level of 0.01 or above is stored and zeroed, and
		// anything lower is restored.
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
