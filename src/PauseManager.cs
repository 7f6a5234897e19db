using System;
using UnityEngine;

[Serializable]
	public class PauseManager : MonoBehaviour {

	/// <summary>
	/// Time runs again in the new scene. The name is built as LoadingScript builds it, so level 3
	/// loads "Track3Scene".
	/// </summary>
	public void LoadLevelNumber (int n){
		Time.timeScale = 1;
		Application.LoadLevel("Track" + n.ToString() + "Scene");
	}
}
