using UnityEngine;

/// <summary>
/// Set while the player drives a car won from a CarBonus pickup.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public static bool IsBonusCar;
}
