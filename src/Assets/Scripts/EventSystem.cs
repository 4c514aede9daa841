/*
 * Counts kills for a level and sets the WLSystem's Win flag on any frame where the count exactly
 * equals the target _countWin. HPEnemy increments the count.
 */
using UnityEngine;

public class EventSystem : MonoBehaviour
	{
		[SerializeField]
		int _currLevel;
		[SerializeField]
		int _countWin;
		int _currCountWin;
		WLSystem _win;
		
		void Start()
		{
			_win = GetComponent<WLSystem>();
			   _currCountWin = 0;
		}

		void Update()
		{
			if(_currCountWin == _countWin)
			{
				_win.Win = true;
			}
		}

		public int CountWin
		{
			get
			{
				return _countWin;
			}
			set
			{
				_countWin = value;
			}
		}

		public int CurrCountWin
		{
			get
			{
				return _currCountWin;
			}
			set
			{
				_currCountWin = value;
			}
		}
		public int CurrLevel
		{
			get
			{
				return _currLevel;
			}
			set
			{

			}
		}
	}
