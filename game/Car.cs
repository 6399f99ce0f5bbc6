using UnityEngine;

/// <summary>
/// The shooting race's player car, the object named "Car". Its run totals are static so that the
/// HUD, the projectiles and the game-over summary read and add to them.
/// </summary>
public class Car : MonoBehaviour
{
	public static int Score_Count;
	public static int Health_Count;
	public static int Bullets;
	public static float Km_Count;
	public static float GameTopSpeed;
}
