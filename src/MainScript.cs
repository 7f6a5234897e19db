using System;
using UnityEngine;

[Serializable]
	public class MainScript : MonoBehaviour {

	public bool showWindowMainMenu;

	InfoScript theInfoScript;

	void Start () {
		showWindowMainMenu = true;
		theInfoScript = (InfoScript) GetComponent("InfoScript");
	}

	void OnGUI () {

		// The Info button hides the menu and shows the info page, whose Ok button brings the
		// menu back.
		if (showWindowMainMenu)
			if (GUI.Button(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2, Screen.width/5, Screen.height/10), "Info"))
			{
				showWindowMainMenu = false;
				theInfoScript.enabled = true;
			}
	}
}
