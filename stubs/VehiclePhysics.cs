// A plain stand-in for Edy's Vehicles, the vehicle physics package that the info page credits:
// only the members that the scripts call. It drives nothing.
using UnityEngine;

public class CarMain : MonoBehaviour {
	// Whether the car takes the player's controls.
	public bool carEnabled = true;
	public void EnableCar () { carEnabled = true; }
	public void DisableCar () { carEnabled = false; }
}

public class CarSettings : MonoBehaviour {
	public int tractionAxle = 1;
	public bool abs, tc, esp;
}

public class CameraControl : MonoBehaviour {
	// The camera view in use.
	public int view;
	public void Next () { view++; }
}
