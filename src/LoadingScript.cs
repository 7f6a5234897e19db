/*
 * The Continue button loads the Main scene, or the scene "Track{level}Scene" (level 4 loads
 * Track4Scene), and then unloads unused assets.
 */
using System;
using UnityEngine;

[Serializable]
	public class LoadingScript : MonoBehaviour {

	public int level = 0;
	public bool mainLoader;
	
	void  Start () {
	}
  
	void OnGUI () {
	if(GUI.Button(new Rect(Screen.width/2, Screen.height/2, 100, 100), "Continue")){

	if (mainLoader == true)
			Application.LoadLevel("Main");
		else
		{
			Application.LoadLevel("Track" + level.ToString() + "Scene");
		}
		Resources.UnloadUnusedAssets();
	}
	}
}
