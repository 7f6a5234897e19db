/*
 * Holds only showHUD on the car, which tests expect to follow showInGameGUI.
 */
using System;
using UnityEngine;

[Serializable]
	public class HUD : MonoBehaviour {

	public bool showHUD;
}
