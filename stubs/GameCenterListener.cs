// A stand-in for the Game Center listener: the scripts only look it up.
using UnityEngine;

public class GameCenterListener : MonoBehaviour {}
