using System;
using UnityEngine;

[Serializable]
	public class HiScores : MonoBehaviour {

	bool showHighScore;
	int highScore;

	/// <summary>
	/// Stores the ScoreKeeper's score under "HighScore" when it beats the stored one, and shows the
	/// high score from then on.
	/// </summary>
	public void determineHighscore (){
		ScoreKeeper theScoreKeeper = (ScoreKeeper) GetComponent("ScoreKeeper");

		highScore = SecuredPlayerPrefs.GetInt("HighScore", 0);
		if (theScoreKeeper.score > highScore)
		{
			highScore = theScoreKeeper.score;
			SecuredPlayerPrefs.SetInt("HighScore", highScore);
		}
		showHighScore = true;
	}

	void OnGUI () {
		if (showHighScore)
			GUI.Label(new Rect(0, Screen.height - 140, Screen.width, 40), "High Score: " + highScore);
	}
}
