/*
 * Trigger zone that starts SoundController.ControlSound as a coroutine, with true on entry and
 * false on exit, each time passing fadeTime.
 */
using UnityEngine;

[System.Serializable]
public class SoundToggler : MonoBehaviour{

    SoundController soundScript;
    public float fadeTime = 1.0f;

	// Use this for initialization
	public virtual void Start () {
        // The trigger handlers use this reference, so it must be found before any trigger fires.
        soundScript = (SoundController)FindObjectOfType(typeof(SoundController));
	}

	public virtual void OnTriggerEnter(){
		StartCoroutine(soundScript.ControlSound(true, fadeTime));
	}

	public virtual void OnTriggerExit(){
		StartCoroutine(soundScript.ControlSound(false, fadeTime));
	}
}
