/*
 * Loads an ad at start; releasing Escape quits unless the ad wrapper reports it handled the back
 * press.
 */
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {
    public static bool NextPage = false;

    void Start () {
    StartApp.StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update () {
			if(Input.GetKeyUp(KeyCode.Escape)){
			if(!StartApp.StartAppWrapper.onBackPressed(this.gameObject.name))
	        	exit();
			}
    }

    void exit(){
    Application.Quit();
    }
}
