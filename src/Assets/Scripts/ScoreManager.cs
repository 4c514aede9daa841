/*
 * Adds counts to a running score shown as "Score: N" and sets WLSystem's Win once it reaches 9.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	[SerializeField] Text _scoreText;
	int _totalScore;

	public void SetCountText(int count){
		_totalScore += count;
		_scoreText.text = "Score: " + _totalScore;
		if(_totalScore >= 9){
			FindObjectOfType<WLSystem>().Win = true;
		}
	}

	public int TotalScore{
		get{
			return _totalScore;
		}
	}
}
