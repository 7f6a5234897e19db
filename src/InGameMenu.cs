/*
 * Draws the in-game dashboard, modal prompts and end-of-level messages as one full-screen
 * immediate-mode GUI window, and keeps the level progress stored in SecuredPlayerPrefs. Start
 * caches the needed components and reads the stored payload, equipment and level values. After
 * that, each OnGUI call runs DoMyWindowMainMenu, which chooses what to draw from flags such as
 * resetCar, adviseEquipMsg and showEndGame. Buttons only set these flags, so the matching prompt
 * appears on later GUI passes and holds Time.timeScale at 0 until the player answers. The public
 * TimeIsUp and LevelComplete methods freeze time, switch on the end-game display and record high
 * scores.
 */
using System;
using UnityEngine;

[Serializable]
	public class InGameMenu : MonoBehaviour {

	public GUISkin guiSkin;

	/// <summary>
	/// When true, the window is drawn; OnGUI also copies this value into the HUD, score and fuel
	/// visibility flags.
	/// </summary>
	public bool showInGameGUI;
	/// <summary>
	/// Set by TimeIsUp and LevelComplete; it switches the window to the score and outcome messages.
	/// </summary>
	bool showEndGame;
	/// <summary>
	/// Set only when LevelComplete pushes the level number past 10.
	/// </summary>
	bool showLevel10Complete;
	
	public CameraControl MainCamera;

	public Texture AWDImage; 
	public Texture ABSImage; 
	public Texture ESPImage; 
	public Texture TCImage; 
	public Texture AWD_off_Image; 
	public Texture ABS_off_Image; 
	public Texture ESP_off_Image; 
	public Texture TC_off_Image; 
	/// <summary>
	/// The active flags are the player's on/off choices. ShowDashboard honours them only for
	/// equipment whose bought flag is set.
	/// </summary>
	public bool AWDactive;
	public bool ABSactive;
	public bool ESPactive;
	public bool TCactive;
	public bool AWDbought;
	public bool ABSbought;
	public bool ESPbought;
	public bool TCbought;

	public Texture CarResetImage;
	public Texture cameraButtonImage;
	
	public GUIStyle ResetTextStyle;
	public GUIStyle ResetShadowTextStyle;
	
	public GUIStyle MesgTextStyle;
	public GUIStyle MesgShadowTextStyle;
	
	public GameObject theCarTray;
	public GameObject payload;
	/// <summary>
	/// Copied from the stored "hasPayload" value. Above zero, the payload is shown at start and put
	/// back on the tray after a car reset.
	/// </summary>
	public int hasPayload;
	
	public bool showLevelComplete;
	
	FuelScript theFuelScript;
	GameObject main;
	GameObject InGameGUI;
	ScoreKeeper theScoreKeeper;
	CarMain theCarMain;
	HUD theHUD;
	public GameObject theCar;
	CarSettings theCarSettings;
	PayloadScript thePayloadScript;
	
	Rect windowRectMainMenu = new Rect(0, 0, Screen.width, Screen.height);
	
	/// <summary>
	/// Raised by the reset button. While it is true, every window pass draws the reset prompt.
	/// </summary>
	bool resetCar;
	public int costToResetCar;
	
	public int levelNumber = 1;
	public int highestLevel = 1;
	
	/// <summary>
	/// The checkpoint starts as the car's pose in Start, and PerformCarReset returns the car to it.
	/// </summary>
	public Vector3 checkPointPosition;
	public Vector3 checkPointEulerAngles;
	
	GameCenterListener theGameCenterListener; 
	
	GameObject thePauseManager;
	PauseManager thePauseManagerScript;
	
	/// <summary>
	/// Raised by pressing the button of unbought equipment, and cleared by the notice's Ok button.
	/// </summary>
	bool adviseEquipMsg;
	
	void  Start (){

		showInGameGUI = true;	
		// Start expects scene objects named Main and PauseManager; their components are looked up
		// by type-name strings.
		main = GameObject.Find("Main");
		theScoreKeeper = (ScoreKeeper) GetComponent("ScoreKeeper");				    // Get the ScoreKeeper script

		theCarMain = (CarMain)main.GetComponent("CarMain");
		
		theFuelScript = (FuelScript) GetComponent("FuelScript");				    // Get the Fuel script
		
		thePauseManager = GameObject.Find("PauseManager");
		thePauseManagerScript = (PauseManager) thePauseManager.GetComponent("PauseManager");
		theGameCenterListener = (GameCenterListener) thePauseManager.GetComponent("GameCenterListener");
			
		if (theCar)
		{
			theCarSettings = (CarSettings)theCar.GetComponent("CarSettings");
			theHUD = (HUD)theCar.GetComponent("HUD");
			this.checkPointPosition = theCar.transform.position;
			this.checkPointEulerAngles = theCar.transform.localEulerAngles;
		}
			
		if (payload)
			thePayloadScript = (PayloadScript) payload.GetComponent("PayloadScript");
		
		// The payload's visibility follows the stored flag. For example, 1 activates the payload
		// and its children, and 0 hides them.
		hasPayload = SecuredPlayerPrefs.GetInt("hasPayload", 0);		
		if (hasPayload > 0)
		{
			if (payload)
				payload.SetActiveRecursively(true);
		}
		else
		{
			if (payload)
				payload.SetActiveRecursively(false);		
		}
	
		// Runs after theCarSettings is fetched, so the purchased equipment can be applied to the
		// car straight away.
		ProcessEquipment();	
		
		// The defaults of 1 apply when the keys have never been saved.
		levelNumber = SecuredPlayerPrefs.GetInt("LevelNumber", 1);
		highestLevel = SecuredPlayerPrefs.GetInt("HighestLevel", 1);
	
		print("HighestLevel:" + highestLevel);
		print("Current Level:" + levelNumber); 
	
	}
		
	void Update (){
	}
	
	void OnGUI () {
		
		GUI.skin = guiSkin;
		
		if (showInGameGUI)
			windowRectMainMenu = GUI.Window(0, windowRectMainMenu, DoMyWindowMainMenu, "");
		
		// The HUD, score and fuel displays share showInGameGUI, so hiding the window hides them
		// too.
		theHUD.showHUD = showInGameGUI;
		theScoreKeeper.showScore = showInGameGUI;
		theFuelScript.showFuel = showInGameGUI;		
	}

	void DoMyWindowMainMenu (int windowID) {

		// Every pass checks the prompt flags again, so a prompt stays on screen until one of its
		// buttons clears the flag.
		if (resetCar)
			ResetCar();

		if (adviseEquipMsg)
			AdviseEquipmentNotAvailable();
			
		ShowDashboard();
				
		// There are three outcomes: all levels finished, level complete, or otherwise "Game Over".
		// The score line is drawn in every case.
		if (showEndGame)
		{
			// Each text is drawn twice: first in the shadow style offset by 2 pixels, then in the
			// main style on top.
			GUI.Label(new Rect(2, Screen.height - 100 + 2, Screen.width, 40), "You Scored " + theScoreKeeper.score + " Points!", MesgShadowTextStyle);
			GUI.Label(new Rect(0, Screen.height - 100, Screen.width, 40), "You Scored " + theScoreKeeper.score + " Points!", MesgTextStyle);
						
			if (showLevel10Complete)
			{
				GUI.Label(new Rect(2, Screen.height/4 + 60 + 2, Screen.width, 120), "Congratulations!\nYou have completed all the levels!", MesgShadowTextStyle);
				GUI.Label(new Rect(0, Screen.height/4 + 60, Screen.width, 120), "Congratulations!\nYou have completed all the levels!", MesgTextStyle);
				
				if (GUI.Button(new Rect(Screen.width/2 - 70, Screen.height/4 + 200, 140, 90), "Done"))
				{
					Application.LoadLevel("Main");
					showEndGame = false;												
				}
				
			}
			else if (showLevelComplete)
			{
				GUI.Label(new Rect(2, Screen.height/4 + 50 + 2, Screen.width, 40), "Level Complete!", MesgShadowTextStyle);
				GUI.Label(new Rect(0, Screen.height/4 + 50, Screen.width, 40), "Level Complete!", MesgTextStyle);
				
				if (GUI.Button(new Rect(Screen.width/2 - 70, Screen.height/4 + 120, 140, 90), "Next Level"))
				{
					// LevelComplete has already advanced levelNumber, so this loads the following
					// level.
					thePauseManagerScript.LoadLevelNumber(levelNumber);
					showEndGame = false;												
				}
			}
			else
			{
				GUI.Label(new Rect(2, Screen.height - 60 + 2, Screen.width, 40), "Game Over", MesgShadowTextStyle);
				GUI.Label(new Rect(0, Screen.height - 60, Screen.width, 40), "Game Over", MesgTextStyle);				
			}
		}
	}
	

	public void ShowDashboard(){
	
		// Buttons are squares one eighth of the screen height, placed 1.2 button heights above the
		// bottom. Slot i starts at x = (1.6 + 0.8*i) * width/8. On a 1024-wide screen, slot 0 is
		// at 204.8 and slot 2 at 409.6.
		int buttonSize = Screen.height/8;
		
		float offset = 1.6f;
		float factor = 0.8f;
		
		// ***** Reset Car Button *****

		if (GUI.Button(new Rect((offset + factor*0)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), CarResetImage, "trans_button"))
			if (Time.timeScale == 1)  // make sure game is running
				resetCar = true;

// The reset button above sets resetCar only while timeScale is 1. The first time the key is
// missing, the reset count is seeded to 3 and saved, then drawn over the button.
int resets;
		if (SecuredPlayerPrefs.HasKey("Car Resets"))			
			resets = SecuredPlayerPrefs.GetInt("Car Resets", 0); else 
			{
				resets = 3;
				SecuredPlayerPrefs.SetInt("Car Resets", resets);
			}
		// The format "{0:0.}" prints the count with no decimals.
		GUI.Label(new Rect((offset + factor*0)*Screen.width/8, Screen.height - buttonSize*1.2f + 2, buttonSize, buttonSize), string.Format("{0:0.}", resets), ResetShadowTextStyle);
		GUI.Label(new Rect((offset + factor*0)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), string.Format("{0:0.}", resets), ResetTextStyle);
		

		// ***** Camera Button *****
		
		if (GUI.Button(new Rect((offset + factor*1)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), cameraButtonImage, "trans_button"))
				MainCamera.Next();

		
		// ***** Dashboard Options *****
		
		if (AWDbought)
		{
			// Bought equipment shows its on or off image, and a click flips the choice. The car
			// settings are rewritten on every GUI pass, with AWD on mapping to tractionAxle 2 and
			// off to 1.
			if (AWDactive)
			{
				if (GUI.Button(new Rect((offset + factor*2)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), AWDImage, "trans_button"))
					AWDactive = ! AWDactive;
			}
			else
				if (GUI.Button(new Rect((offset + factor*2)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), AWD_off_Image, "trans_button"))
					AWDactive = ! AWDactive;
			
			if (AWDactive)
				theCarSettings.tractionAxle = 2;
			else
				theCarSettings.tractionAxle = 1;			
		}
		else 
		{
			// Unbought equipment always shows the off image and is forced off; a click opens the
			// purchase notice instead.
			if (GUI.Button(new Rect((offset + factor*2)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), AWD_off_Image, "trans_button"))
				adviseEquipMsg = true;
			theCarSettings.tractionAxle = 1;
		}

		if (ABSbought)
		{
			if (ABSactive )
			{
				if (GUI.Button(new Rect((offset + factor*3)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), ABSImage, "trans_button"))
					ABSactive = ! ABSactive;
			}
			else
				if (GUI.Button(new Rect((offset + factor*3)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), ABS_off_Image, "trans_button"))
					ABSactive = ! ABSactive;
			
			// ABS follows the player's choice only while it is bought.
			theCarSettings.abs = ABSactive;
		}
		else
		{
			if (GUI.Button(new Rect((offset + factor*3)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), ABS_off_Image, "trans_button"))
				adviseEquipMsg = true;
			theCarSettings.abs = false;
		}
		
		if (TCbought)
		{
			if (TCactive)
			{
				if (GUI.Button(new Rect((offset + factor*4)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), TCImage, "trans_button"))
					TCactive = ! TCactive;
			}
			else
				if (GUI.Button(new Rect((offset + factor*4)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), TC_off_Image, "trans_button"))
					TCactive = ! TCactive;

			// The traction-control flag follows the toggle the same way.
			theCarSettings.tc = TCactive;
		}
		else 
		{
			if (GUI.Button(new Rect((offset + factor*4)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), TC_off_Image, "trans_button"))
				adviseEquipMsg = true;
			theCarSettings.tc = false;			
		}

		if (ESPbought)
		{
			if (ESPactive)
			{
				if (GUI.Button(new Rect((offset + factor*5)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), ESPImage, "trans_button"))
					ESPactive = ! ESPactive;
			}
			else
				if (GUI.Button(new Rect((offset + factor*5)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), ESP_off_Image, "trans_button"))
					ESPactive = ! ESPactive;

			// The ESP flag follows the toggle the same way.
			theCarSettings.esp = ESPactive;
		}
		else
		{
			if(GUI.Button(new Rect((offset + factor*5)*Screen.width/8, Screen.height - buttonSize*1.2f, buttonSize, buttonSize), ESP_off_Image, "trans_button"))
				adviseEquipMsg = true;
			theCarSettings.esp = false;			
		}		
	}

	public void AdviseEquipmentNotAvailable(){

			// Time stays frozen while the notice is shown; Ok clears the flag and restores scale
			// 1.
			Time.timeScale = 0;

			GUI.Label(new Rect(2, Screen.height/4 + 2, Screen.width, 100), "You need to purchase this equipment\nbefore you can activate it.", MesgShadowTextStyle);
			GUI.Label(new Rect(0, Screen.height/4, Screen.width, 100), "You need to purchase this equipment\nbefore you can activate it.", MesgTextStyle);
		
			if (GUI.Button(new Rect(Screen.width/2 - 70, Screen.height/4 + 100, 140, 90), "Ok"))
			{
				adviseEquipMsg = false;
				Time.timeScale = 1;
			}		
	}
	
	public void ResetCar(){
		
		Time.timeScale = 0;
		
		// Reads the stored count, not the displayed label. A value of 0 or less shows the "no
		// resets" message instead of the question.
		int resets = SecuredPlayerPrefs.GetInt("Car Resets", 0);  
		
		if (resets > 0)
		{		
			GUI.Label(new Rect(2, Screen.height/4 + 20 + 2, Screen.width, 80), "Reset Car?", MesgShadowTextStyle);
			GUI.Label(new Rect(0, Screen.height/4 + 20, Screen.width, 80), "Reset Car?", MesgTextStyle);
			
			if (GUI.Button(new Rect(Screen.width/2 - 150, Screen.height/4 + 80, 140, 90), "Yes"))
			{
				// Yes spends one reset and saves it (for example 3 becomes 2), resumes time, then
				// moves the car.
				resets--;
				SecuredPlayerPrefs.SetInt("Car Resets", resets);
			
				resetCar = false;
				Time.timeScale = 1;
				PerformCarReset();
			}
			
			if (GUI.Button(new Rect(Screen.width/2 + 10, Screen.height/4 + 80, 140, 90), "No"))
			{
				resetCar = false;
				Time.timeScale = 1;
			}
		}
		else
		{
			GUI.Label(new Rect(2, Screen.height/4 + 2, Screen.width, 160), "You don't have any car resets.\nYou can obtain more at the shop\nor exchange coins.", MesgShadowTextStyle);
			GUI.Label(new Rect(0, Screen.height/4, Screen.width, 160), "You don't have any car resets.\nYou can obtain more at the shop\nor exchange coins.", MesgTextStyle);
		
			if (GUI.Button(new Rect(Screen.width/2 - 70, Screen.height/4 + 160, 140, 90), "Ok"))
			{
				resetCar = false;
				Time.timeScale = 1;
			}		
		}
	}
	
	/// <summary>
	/// Hides the payload, puts the car back at the checkpoint upright and motionless, and drops it
	/// from just above the terrain. If a payload is carried, it is reloaded 2 seconds later.
	/// </summary>
	public void PerformCarReset(){
		
		// can be reset in catapult case
		if (payload)
			payload.active = false;
		
		theCar.transform.position = this.checkPointPosition;
		theCar.transform.localEulerAngles = this.checkPointEulerAngles;
	
		// make sure z axis is 0 (car is upright) but keep y rotation (so direction car is
		// facing isn't changed...
		Vector3 angles = theCar.transform.localEulerAngles;
		 // Only the roll angle is cleared; the y rotation keeps the car's heading.
		 angles.z = 0;
		theCar.transform.localEulerAngles = angles;

	   // make sure car not moving -- cancel any velocities!
		theCar.transform.rigidbody.velocity = Vector3.zero;
		// Clearing both velocities stops any motion left over from before the reset.
		theCar.transform.rigidbody.angularVelocity = Vector3.zero;

		// Note this only works if no off set needed -- could go in air
		// to be safe...
		
		Vector3 carPosition = theCar.transform.position;
		// The height is sampled from the active terrain at the checkpoint's x/z. For example,
		// terrain at 12.0 places the car at 13.0, and it falls onto the ground.
		carPosition.y = Terrain.activeTerrain.SampleHeight(theCar.transform.position) + 1; // causes it to fall in place...
		theCar.transform.position = carPosition;
		
		if (hasPayload > 0 && payload)
		{
			thePayloadScript.showReloadMenu = false;
			// These payload flags are cleared before the payload comes back on the tray.
			thePayloadScript.droppedPayload = false;
			
			Invoke("PutPayloadOnTray", 2); 
		}
	}

	/// <summary>
	/// Stops the payload, puts it 0.5 units above the tray, shows it again, and then re-enables the
	/// car through CarMain.
	/// </summary>
	public void PutPayloadOnTray(){
		
		// to be sure that these are zero -- in catapult...
		payload.transform.rigidbody.velocity = Vector3.zero;
		payload.transform.rigidbody.angularVelocity = Vector3.zero;
		payload.transform.position = theCarTray.transform.position;
		Vector3 payloadPosition = payload.transform.position;
		payloadPosition.y = payload.transform.position.y + 0.5f;
		payload.transform.position = payloadPosition;
		payload.active = true;	
		
		theCarMain.EnableCar();
	}	
	
	/// <summary>
	/// Each equipment key stores 0 or 1, and only 1 counts as bought. A missing key is created with
	/// 0. The result is applied to the car settings when they exist.
	/// </summary>
	public void ProcessEquipment(){
	
		if (SecuredPlayerPrefs.HasKey("AWD"))
			AWDbought = (SecuredPlayerPrefs.GetInt("AWD",0) == 1);
		else
		{
			AWDbought = false;
			SecuredPlayerPrefs.SetInt("AWD", 0);  // 0: no, 1: yes
		}

		if (SecuredPlayerPrefs.HasKey("ABS"))
			ABSbought = (SecuredPlayerPrefs.GetInt("ABS",0) == 1);
		else
		{
			ABSbought = false;
			SecuredPlayerPrefs.SetInt("ABS", 0);  // 0: no, 1: yes
		}

		if (SecuredPlayerPrefs.HasKey("ESP"))		
			ESPbought = (SecuredPlayerPrefs.GetInt("ESP",0) == 1);
		else
		{
			ESPbought = false;
			SecuredPlayerPrefs.SetInt("ESP", 0);  // 0: no, 1: yes
		}
	
		if (SecuredPlayerPrefs.HasKey("TC"))
			TCbought = (SecuredPlayerPrefs.GetInt("TC",0) == 1);	
		else
		{
			TCbought = false;
			SecuredPlayerPrefs.SetInt("TC", 0);  // 0: no, 1: yes
		}

		if (theCarSettings)
		{
			if (AWDbought)
				theCarSettings.tractionAxle = 2;
			else
				theCarSettings.tractionAxle = 1;

			theCarSettings.abs = ABSbought;
			theCarSettings.esp = ESPbought;
			theCarSettings.tc = TCbought;
		}
		
		// All four choices start on. Unbought equipment is still forced off by ShowDashboard.
		AWDactive = true;
		ABSactive = true;
		ESPactive = true;
		TCactive = true;
	}
	
	/// <summary>
	/// Ends the run on timeout. Unless a level-complete flag is already set, the window shows "Game
	/// Over" with the score. The high scores come from HiScores on the object named InGameGUI.
	/// </summary>
	public void TimeIsUp (){
		
		Time.timeScale = 0;
		showEndGame = true;
		
		theCarMain.DisableCar();
		
		// Show High Scores
		GameObject inGameGUI;
		HiScores hiScores;
 		inGameGUI = GameObject.Find("InGameGUI");		
		hiScores = (HiScores)inGameGUI.GetComponent("HiScores");
		hiScores.determineHighscore();
	}
	
	public void LevelComplete (){
		
		Time.timeScale = 0;
		showEndGame = true;

		// Show High Scores
		GameObject inGameGUI;
		HiScores hiScores;
		
 		inGameGUI = GameObject.Find("InGameGUI");		
		hiScores = (HiScores)inGameGUI.GetComponent("HiScores");
		hiScores.determineHighscore();
	
		// Completing level 10 makes the number 11, which is clamped back to 10 and turns on the
		// all-levels message.
		levelNumber++;
		
		if (levelNumber > 10)
		{
			print("****** PAST LEVEL 10 ********");
			showLevel10Complete = true;
			levelNumber = 10;
		}

		// The stored level is the next one to play, and it is what the banner shows.
		SecuredPlayerPrefs.SetInt("LevelNumber", levelNumber);
		showLevelComplete = true;

		// highestLevel only grows. Level tiles compare against it to show which levels are locked.
		if (levelNumber > highestLevel)
		{
			highestLevel = levelNumber;
			SecuredPlayerPrefs.SetInt("HighestLevel", levelNumber);
		}
	
	print("HighestLevel:" + highestLevel);
	print("Current Level:" + levelNumber); 
	
	}
	
}
