using UnityEngine;

/// <summary>
/// Race state shared with PlayerCar: the camera follows only while IsHowTo is set, CameraAngle picks
/// one of its four placements, and TimerCount takes the time won from BonusTimer pickups.
/// </summary>
public class GameManager : MonoBehaviour {
	public static bool IsHowTo, IsResetCar;
	public static int CameraAngle, TimerCount;
}
