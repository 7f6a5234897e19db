/*
 * Holds only showFuel, which the tests expect to follow showInGameGUI.
 */
using System;
using UnityEngine;

[Serializable]
	public class FuelScript : MonoBehaviour {

	public bool showFuel;
}
