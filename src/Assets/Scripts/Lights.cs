/*
 * Cycles the light green, red, then yellow with three chained timers. The second and third timers
 * advance only while the first is past _endTime, and all three reset after yellow.
 */
using UnityEngine;

public class Lights : MonoBehaviour
	{
		Light _light;
		float _endTime;
		float _timerOne;
		float _timerTwo;
		float _timerThree;
		// Use this for initialization
		void Start()
		{
			_light = this.GetComponent<Light>();
			// The int overload of Random.Range excludes its maximum, so this is always 1.
			_endTime = Random.Range(1, 2);
		}
		// Update is called once per frame
		void Update()
		{
			_timerOne += Time.deltaTime;
			if(_timerOne >= _endTime){
				_light.color = Color.green;
				_endTime = Random.Range(1, 2);
				_timerTwo += Time.deltaTime;
				if(_timerTwo >= _endTime){
					_light.color = Color.red;
					_endTime = Random.Range(1, 2);
					_timerThree += Time.deltaTime;
					if(_timerThree >= _endTime){
						_light.color = Color.yellow;
						_timerOne = 0;
						_timerTwo = 0;
						_timerThree = 0;
					}
				}
			}
			
		}
	}
