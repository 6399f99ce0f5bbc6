/*
 * Turns this object on start to a random Y angle, 50 to 79, over 0.6 seconds.
 */
using UnityEngine;

public class DestroyCar : MonoBehaviour {
	// Use this for initialization
	void Start () {
		iTween.RotateTo (gameObject, iTween.Hash ("y" ,Random.Range (50, 80), "time", 0.6f, "easeType", "linear", "loop", "none", "delay", 0.1f));
	}
}
