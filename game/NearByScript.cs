/*
 * On start, floats the object 200 units up in 0.6 s while fading it out in 0.65 s.
 */
using UnityEngine;

public class NearByScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("y", 200f, "time", 0.6f, "easeType", "linear", "loopType", "none", "delay", 0));
        iTween.FadeTo(this.gameObject, 0f,  0.65f);

	}
}
