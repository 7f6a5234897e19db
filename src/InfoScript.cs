/*
 * Shows a scrollable information screen whose Ok button sets MainScript's showWindowMainMenu and
 * turns this script off again. Update adds touch dragging: one finger moves the view, and after
 * release the scroll glides with a speed that falls linearly to zero over inertiaDuration seconds.
 */
using System;
using UnityEngine;

[Serializable]
	public class InfoScript : MonoBehaviour {

	Vector2 scrollPosition = Vector2.zero;
	float scrollVelocity;
	float timeTouchPhaseEnded;
	float previousDelta;
	float inertiaDuration = 0.5f;
	
	public GUISkin guiskin;
	
	GameObject theMain;
	MainScript theMainScript;

	void Start () {
			
		// ***** This script's already enable at start -- disable!! ******
		this.enabled = false;
		
		theMain = GameObject.Find("/Main");
		theMainScript = (MainScript) theMain.GetComponent("MainScript");
	}
 
 	void OnGUI () {

		GUI.skin = guiskin;
		// The scroll content is 900 pixels tall and 20 pixels narrower than the screen.
		scrollPosition = GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), scrollPosition, new Rect(0, 0, Screen.width - 20, 900)); 
	
		GUI.Label(new Rect(20,0,Screen.width -40, 900), "Copyright Example Studio 2013\nPowered by Edy's Vehicles");

		int szx;
		int szy;
		szx = Screen.width/5;
		szy = Screen.height/10;
		
		if(GUI.Button(new Rect(Screen.width/2 - szx/2, Screen.height - Screen.height/8, szx, szy) , "Ok"))
		{
			theMainScript.showWindowMainMenu = true;
			this.enabled = false;
		}
		
		GUI.EndScrollView();
	}
	
	void Update () {
		
		if (Input.touchCount == 1) {
 
			var phase = Input.touches[0].phase;
 
			if (phase == TouchPhase.Began) {
				previousDelta = 0;
				scrollVelocity = 0;
			}
 
			else if (phase == TouchPhase.Canceled)
				previousDelta = 0;
 
			else if (phase == TouchPhase.Ended) {
				// The last frame's movement, as a speed per second, starts the glide.
				timeTouchPhaseEnded = Time.time;
				// For example, a last move of 12 pixels in a 0.02 s frame gives a glide of 600
				// pixels per second.
				scrollVelocity = previousDelta / Time.deltaTime;
			}
 
			else if (phase == TouchPhase.Moved) {
				previousDelta = Input.touches[0].deltaPosition.y;
				scrollPosition.y += Input.touches[0].deltaPosition.y;
			}
		}
 
 
		else if (scrollVelocity != 0) 
		{
 			// slow to stop
			float t;
			// t runs from 0 to 1 over 0.5 s. With a start of 600, the speed at t = 0.5 is 300, and
			// the glide stops once t reaches 1.
			t =  Time.time - timeTouchPhaseEnded;
			t = t / inertiaDuration;
			var frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);	
			
			scrollPosition.y += frameVelocity * Time.deltaTime;	
						
			if (t >= 1)
				scrollVelocity = 0;
		}
	}
}
