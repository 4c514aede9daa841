/*
 * Runs a level-select screen. On start it reads the saved progress number from PlayerPrefs, sets
 * each of ten level buttons to completed, open or closed, and shows the first of two pages handled
 * by the required PanelScript. Buttons call the public OnClick methods to move between the pages,
 * go to scene 0, load a level by build index, or begin a loading sequence. The loading sequence
 * swaps to a loading panel, calls the ads object and starts looping tween animations. It then
 * reaches "scene01" through either a delayed async load or the 90-unit timer checked in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(PanelScript))]
public class ChoseLevel : MonoBehaviour
	{
		/// <summary>
		/// Set in Start from the PanelScript that RequireComponent adds to this object. Indexes 0
		/// and 1 are the two pages that the Next and Back handlers switch between.
		/// </summary>
		PanelScript _ps;
		/// <summary>
		/// Sprite for the level the player can play next. Like the completed state, it leaves the
		/// button's child Text visible.
		/// </summary>
		[SerializeField]
		Sprite _openSprite;
		[SerializeField]
		Sprite _complitedSprite;
		/// <summary>
		/// Sprite for levels above the saved progress. This is the only state that hides the
		/// button's child Text.
		/// </summary>
		[SerializeField]
		Sprite _closeSprite;
		[SerializeField]
		GameObject _panelLevels;
		[SerializeField]
		GameObject _panelLoading;
		/// <summary>
		/// Both loading texts get the same punch. The calls differ only in the last PunchScale
		/// argument, 0 versus 1.
		/// </summary>
		[SerializeField]
		Text _textLoading;
		[SerializeField]
		Text _textLoading1;
		[SerializeField]
		Image  _imageLoading;
		/// <summary>
		/// Seconds that StartGame waits before it starts the async load of "scene01".
		/// </summary>
		[SerializeField]
		float _loadingDelay;
		
		/// <summary>
		/// Found once in Start with FindObjectOfType, so OnClickLoading needs an AdsInitialize to
		/// exist in the scene.
		/// </summary>
		AdsInitialize _ads;

		/// <summary>
		/// Number of finished levels, read from the "Curr_Status_Level" key. PlayerPrefs returns 0
		/// when the key was never written, so a new player sees only the first level open.
		/// </summary>
		int _currStatusLevel;
		/// <summary>
		/// Only OnClickLoading sets this, so Update does not count until loading has begun.
		/// </summary>
		bool _time;
		float _timer;
         

	    /// <summary>
	    /// The buttons are restyled before panel 1 is set inactive, because GameObject.Find only
	    /// returns active objects. The component references must be fetched before LevelCurrStatus
	    /// and the Panel calls use them.
	    /// </summary>
	    void Start ()
		{
			_time = false;
			_timer = 0;
			Analytics.instance.LogEvent("ChoseLevel", "LevelStarted");
			_ads = FindObjectOfType<AdsInitialize>();
			_ps = GetComponent<PanelScript>();
			_currStatusLevel = PlayerPrefs.GetInt("Curr_Status_Level");
			LevelCurrStatus();
			_ps.Panel(0, true);
			_ps.Panel(1, false);
		}

		/// <summary>
		/// After loading begins, each frame adds Time.fixedDeltaTime, a constant step, rather than
		/// the frame's real duration. The 90 threshold is therefore a sum of steps: with a 0.02
		/// step it takes 4500 frames. After that, the synchronous load of "scene01" is called.
		/// </summary>
		void Update()
		{
			if(_time){
				_timer += Time.fixedDeltaTime;
				Debug.Log(_timer);
				if(_timer >= 90){
					SceneManager.LoadScene("scene01");
				}
			}
		}

		
		
		/// <summary>
		/// The page switch happens only when Panel(0, true) returns true. That call passes true for
		/// panel 0 just before the next line sets it to false.
		/// </summary>
		public void OnClickNext()
		{
			if (_ps.Panel(0, true))
			{
				_ps.Panel(0, false);
				_ps.Panel(1, true);
			}
		}

		/// <summary>
		/// Mirrors OnClickNext: the switch is gated on Panel(1, true) returning true, then page 0
		/// is shown and page 1 hidden.
		/// </summary>
		public void OnClickBack()
		{
			if (_ps.Panel(1, true))
			{
				_ps.Panel(0, true);
				_ps.Panel(1, false);
			}
		}

		public void OnClickMainMenu(){		
			SceneManager.LoadScene(0);
		}

		/// <summary>
		/// Loads build index i only when i is at most the saved progress plus 2; other clicks do
		/// nothing. For example, with progress 3, indexes up to 5 load and 6 is ignored.
		/// </summary>
		public void OnClickLoadLevel(int i)
		{
			if(_currStatusLevel + 2 >= i)
			{
				SceneManager.LoadScene(i);
			}			
		}

		/// <summary>
		/// Steps run in this order: log the event, swap panels, show the ad, hide the banner, arm
		/// the Update timer, then start both coroutines. The screen changes before any scene load
		/// starts.
		/// </summary>
		public void OnClickLoading()
		{
			Analytics.instance.LogEvent("LoadingStarted", "Loading");
			_panelLevels.SetActive(false);
			_panelLoading.SetActive(true);
			_ads.Show();
			_ads.HideBanner();
			_time = true;
			StartCoroutine(ShowAnimations());
			StartCoroutine(StartGame());
		}
		
		/// <summary>
		/// Discards the async operation, so the scene activates as soon as loading finishes.
		/// </summary>
		IEnumerator StartGame()
		{
			yield return new WaitForSeconds(_loadingDelay);			
			SceneManager.LoadSceneAsync("scene01");
		}

		/// <summary>
		/// Each pass punches both texts and adds a looping -360 z rotation at speed 50 to the
		/// spinner. After 2 seconds it starts a new copy of itself, so the pass repeats until the
		/// scene change destroys this object.
		/// </summary>
		IEnumerator ShowAnimations()
		{
			_textLoading.gameObject.PunchScale(new Vector3(0.3f, 0.3f, 0f), 1f, 0f);
			_textLoading1.gameObject.PunchScale(new Vector3(0.3f, 0.3f, 0f), 1f, 1f);
			iTween.RotateBy(_imageLoading.gameObject, iTween.Hash("z", -360, "looptype", iTween.LoopType.loop, "speed", 50));
			yield return new WaitForSeconds(2f);
			StartCoroutine(ShowAnimations());
		}
		
		/// <summary>
		/// Maps the progress number n, from 0 to 9, to button states: buttons below n are
		/// "Complited", button n is "Open" and the rest are "Closed". For example, n = 2 gives
		/// buttons 0 and 1 completed, 2 open and 3 to 9 closed. Any other value matches no branch,
		/// and every button keeps its state from the scene.
		/// </summary>
		void LevelCurrStatus()
		{
			if(_currStatusLevel == 0)
			{				
				SpriteLevelStatus(0, "Open");
				SpriteLevelStatus(1, "Closed");
				SpriteLevelStatus(2, "Closed");
				SpriteLevelStatus(3, "Closed");
				SpriteLevelStatus(4, "Closed");
				SpriteLevelStatus(5, "Closed");
				SpriteLevelStatus(6, "Closed");
				SpriteLevelStatus(7, "Closed");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 1)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Open");
				SpriteLevelStatus(2, "Closed");
				SpriteLevelStatus(3, "Closed");
				SpriteLevelStatus(4, "Closed");
				SpriteLevelStatus(5, "Closed");
				SpriteLevelStatus(6, "Closed");
				SpriteLevelStatus(7, "Closed");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 2)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Open");
				SpriteLevelStatus(3, "Closed");
				SpriteLevelStatus(4, "Closed");
				SpriteLevelStatus(5, "Closed");
				SpriteLevelStatus(6, "Closed");
				SpriteLevelStatus(7, "Closed");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 3)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Complited");
				SpriteLevelStatus(3, "Open");
				SpriteLevelStatus(4, "Closed");
				SpriteLevelStatus(5, "Closed");
				SpriteLevelStatus(6, "Closed");
				SpriteLevelStatus(7, "Closed");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 4)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Complited");
				SpriteLevelStatus(3, "Complited");
				SpriteLevelStatus(4, "Open");
				SpriteLevelStatus(5, "Closed");
				SpriteLevelStatus(6, "Closed");
				SpriteLevelStatus(7, "Closed");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 5)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Complited");
				SpriteLevelStatus(3, "Complited");
				SpriteLevelStatus(4, "Complited");
				SpriteLevelStatus(5, "Open");
				SpriteLevelStatus(6, "Closed");
				SpriteLevelStatus(7, "Closed");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 6)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Complited");
				SpriteLevelStatus(3, "Complited");
				SpriteLevelStatus(4, "Complited");
				SpriteLevelStatus(5, "Complited");
				SpriteLevelStatus(6, "Open");
				SpriteLevelStatus(7, "Closed");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 7)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Complited");
				SpriteLevelStatus(3, "Complited");
				SpriteLevelStatus(4, "Complited");
				SpriteLevelStatus(5, "Complited");
				SpriteLevelStatus(6, "Complited");
				SpriteLevelStatus(7, "Open");
				SpriteLevelStatus(8, "Closed");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 8)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Complited");
				SpriteLevelStatus(3, "Complited");
				SpriteLevelStatus(4, "Complited");
				SpriteLevelStatus(5, "Complited");
				SpriteLevelStatus(6, "Complited");
				SpriteLevelStatus(7, "Complited");
				SpriteLevelStatus(8, "Open");
				SpriteLevelStatus(9, "Closed");
			}
			else if(_currStatusLevel == 9)
			{
				SpriteLevelStatus(0, "Complited");
				SpriteLevelStatus(1, "Complited");
				SpriteLevelStatus(2, "Complited");
				SpriteLevelStatus(3, "Complited");
				SpriteLevelStatus(4, "Complited");
				SpriteLevelStatus(5, "Complited");
				SpriteLevelStatus(6, "Complited");
				SpriteLevelStatus(7, "Complited");
				SpriteLevelStatus(8, "Complited");
				SpriteLevelStatus(9, "Open");
			}

			
		}

		/// <summary>
		/// Index i selects the object named "(i+1)_Level_Button", so 0 gives "1_Level_Button" and 9
		/// gives "10_Level_Button". The string s must match one of the three states exactly,
		/// including the spelling "Complited". Any other index or string changes nothing. If Find
		/// returns null for a missing or inactive button, the GetComponent call throws.
		/// </summary>
		void SpriteLevelStatus(int i, string s)
		{
			
			if(s == "Complited")
			{
				if(i == 0)
				{
					GameObject.Find("1_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("1_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 1)
				{
					GameObject.Find("2_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("2_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 2)
				{
					GameObject.Find("3_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("3_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 3)
				{
					GameObject.Find("4_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("4_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 4)
				{
					GameObject.Find("5_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("5_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 5)
				{					
					GameObject.Find("6_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("6_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 6)
				{					
					GameObject.Find("7_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("7_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 7)
				{					
					GameObject.Find("8_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("8_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 8)
				{					
					GameObject.Find("9_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("9_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 9)
				{					
					GameObject.Find("10_Level_Button").GetComponent<Image>().sprite = _complitedSprite;
					GameObject.Find("10_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}

			}
			if(s == "Closed")
			{
				if(i == 0)
				{
					GameObject.Find("1_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("1_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 1)
				{
					GameObject.Find("2_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("2_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 2)
				{
					GameObject.Find("3_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("3_Level_Button").GetComponentInChildren<Text>().enabled = false;

				}
				if(i == 3)
				{
					GameObject.Find("4_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("4_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 4)
				{
					GameObject.Find("5_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("5_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 5)
				{					
					GameObject.Find("6_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("6_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 6)
				{					
					GameObject.Find("7_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("7_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 7)
				{					
					GameObject.Find("8_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("8_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 8)
				{					
					GameObject.Find("9_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("9_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
				if(i == 9)
				{					
					GameObject.Find("10_Level_Button").GetComponent<Image>().sprite = _closeSprite;
					GameObject.Find("10_Level_Button").GetComponentInChildren<Text>().enabled = false;
				}
			}
			if(s == "Open")
			{
				if(i == 0)
				{
					GameObject.Find("1_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("1_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 1)
				{
					GameObject.Find("2_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("2_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 2)
				{
					GameObject.Find("3_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("3_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 3)
				{
					GameObject.Find("4_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("4_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 4)
				{
					GameObject.Find("5_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("5_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 5)
				{					
					GameObject.Find("6_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("6_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 6)
				{					
					GameObject.Find("7_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("7_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 7)
				{					
					GameObject.Find("8_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("8_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 8)
				{					
					GameObject.Find("9_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("9_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
				if(i == 9)
				{					
					GameObject.Find("10_Level_Button").GetComponent<Image>().sprite = _openSprite;
					GameObject.Find("10_Level_Button").GetComponentInChildren<Text>().enabled = true;
				}
			}
		}
	}
