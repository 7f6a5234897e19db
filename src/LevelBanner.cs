/*
 * Slides a "LEVEL n" banner in from the right edge by 20 pixels per GUI call, holds it, then
 * slides it back out after HideShowBanner runs 3 seconds later. The number shown is the stored
 * LevelNumber.
 */
using System;
using UnityEngine;

[Serializable]
	public class LevelBanner : MonoBehaviour {
	
	public GUISkin guiskin;
	
	public GUIStyle MesgTextStyle;
	public GUIStyle MesgShadowTextStyle;
	
	bool showBanner;
	float bannerLeft;
	
	void  Start () {
		// The key is set here, before the SecuredPlayerPrefs reads in OnGUI.
		SecuredPlayerPrefs.SetSecretKey("SECURED_PREFS_SECRET_KEY");
		
		 bannerLeft = Screen.width;
		 showBanner = true;	
	}
	
	void OnGUI () {

		GUI.skin = guiskin;

		if (showBanner)
			if (bannerLeft > 0)
				bannerLeft= bannerLeft - 20;
			else
				// delay
				Invoke("HideShowBanner", 3.0f); 
		else
			if (bannerLeft < Screen.width)
				bannerLeft= bannerLeft + 20;

		GUI.Label(new Rect(bannerLeft + 2, Screen.height/3 + 2, Screen.width, 70), "LEVEL " + SecuredPlayerPrefs.GetInt("LevelNumber", 1), MesgShadowTextStyle);
		GUI.Label(new Rect(bannerLeft, Screen.height/3, Screen.width, 70), "LEVEL " + SecuredPlayerPrefs.GetInt("LevelNumber", 1), MesgTextStyle);
	}
	
	public void HideShowBanner(){
		showBanner = false;
	}

}
