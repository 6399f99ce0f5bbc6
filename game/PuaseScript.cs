/*
 * One script serves several pause-menu buttons, and OnMouseDown picks its action from the clicked
 * object's name. Restart and home undo the pause the same way and then load another scene. The
 * sound and music buttons toggle audio and swap their own icons. The static SoundPause flag is
 * shared by every instance, so each button reads the same mute choice.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuaseScript : MonoBehaviour
{

	public Texture2D Sound_On;
	public Texture2D Sound_Of;
	public Texture2D Music_On;
	public Texture2D Music_Of;
	static public bool SoundPause;
	public GameObject PlayerCar;
	public GameObject Panal_Pause;
	
	public virtual void Awake(){
	}

	public virtual void OnMouseDown ()
	{	try{
			if (gameObject.name == "btn_RestartPause") {
				GameObject.FindGameObjectWithTag("Light").light.intensity = .4f;
				Time.timeScale = 1;
				GameOverScript.IsPause = false;
				iTween.MoveTo (Panal_Pause, new Hashtable {{"x",-0.1f},{"time",0.3f},{"delay",0}});
				// Global audio is resumed only if the player has not muted sound, which keeps the
				// mute choice in place after leaving the pause menu.
				if (SoundPause == false)
					AudioListener.pause = false;
				// The additive load adds scene 5 on top of the scenes already loaded instead of
				// replacing them.
				Application.LoadLevelAdditive (5);
			}
			if (gameObject.name == "btn_HomePause") {
				GameObject.FindGameObjectWithTag("Light").light.intensity = .4f;
				Time.timeScale = 1;
				GameOverScript.IsPause = false;
				iTween.MoveTo (Panal_Pause, new Hashtable {{"x",-0.1f},{"time",0.3f},{"delay",0}});
				if (SoundPause == false)
					AudioListener.pause = false;
				Application.LoadLevel (1);
			}
			if (gameObject.name == "btn_SoundPause") {
				if (AudioListener.pause == true) {
					gameObject.guiTexture.texture = Sound_On;
					AudioListener.pause = false;
					SoundPause = false;
				} else {
					gameObject.guiTexture.texture = Sound_Of;
					AudioListener.pause = true;
					SoundPause = true;
				}
			}

			if (gameObject.name == "btn_MusicPause") {
				// The music toggle pauses and plays the audio source on PlayerCar, and the icon
				// shows the state it has just switched to.
				if (PlayerCar.audio.isPlaying) {
					gameObject.guiTexture.texture = Music_Of;
					PlayerCar.audio.Pause ();
				} else {
					gameObject.guiTexture.texture = Music_On;
					PlayerCar.audio.Play ();
				}
			}


		}catch(System.Exception){
			// Any exception thrown while handling a click leads to loading scene 3.
			Application.LoadLevel(3);
		}

	}
}
