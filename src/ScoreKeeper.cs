/*
 * Holds the score that HiScores compares with HighScore, plus a showScore flag.
 */
using System;
using UnityEngine;

[Serializable]
	public class ScoreKeeper : MonoBehaviour {

	public int score;
	public bool showScore;
}
