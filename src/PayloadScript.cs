/*
 * Holds two flags on the Payload object, showReloadMenu and droppedPayload.
 */
using System;
using UnityEngine;

[Serializable]
	public class PayloadScript : MonoBehaviour {

	public bool showReloadMenu;
	public bool droppedPayload;
}
