/*
 * Labels a level tile "LOCKED" when its number is above the stored HighestLevel, and leaves it
 * blank otherwise.
 */
using System;
using UnityEngine;

[Serializable]
	public class LevelTileScript : MonoBehaviour {

	int highestLevel;
	
	void Start (){
		SecuredPlayerPrefs.SetSecretKey("SECURED_PREFS_SECRET_KEY");
highestLevel = SecuredPlayerPrefs.GetInt("HighestLevel", 1);	
	} 
	
	void Update (){
		
		// The parent object's name must be a plain integer such as "3", or the parse fails.
		var myLevel = int.Parse(transform.parent.name);
		
		if (myLevel > highestLevel)
			((TextMesh)GetComponent(typeof(TextMesh))).text = "LOCKED";
		else
			((TextMesh)GetComponent(typeof(TextMesh))).text = "";	
	}
}
