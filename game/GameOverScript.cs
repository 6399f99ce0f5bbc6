/*
 * Runs the race HUD, the pause-and-resume countdown and the game-over buttons. Start shows the
 * race HUD in level 3 or the game-over texts in level 4. OnMouseDown branches on the clicked
 * object's own name, so one script placed on several buttons handles play again, home, pause and
 * resume. Pausing dims the tagged light, slides the pause panel in, hides the HUD and then freezes
 * time and audio. Resuming sets IsTimer, and Update then counts Timer down once per frame and
 * restores everything when it ends.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

public class GameOverScript : MonoBehaviour
{
	public GameObject Panal_Pause;
	public GUITexture PlayPause;
	/// <summary>
	/// Static, so every instance shares it; it is set on pause and cleared when the countdown ends.
	/// </summary>
	public static bool IsPause;
	/// <summary>
	/// Counts frames, not seconds, which is why it keeps ticking in Update while Time.timeScale is
	/// 0.
	/// </summary>
	public int Timer = 120;  
	public bool IsTimer;
	/// <summary>
	/// Assigned only when Start runs in level 3, which is where Update's countdown writes to it.
	/// </summary>
	public GUIText txt_count;
	public object light;
	public Texture2D blackScreen;
	
	/// <summary>
	/// Any exception here is swallowed, so a scene missing these objects just starts without the
	/// toggles.
	/// </summary>
	void  Start (){
    	  try {
            if (Application.loadedLevel == 3) {
                Gui_Scene(true);
                txt_count = GameObject.Find("Text_Count").guiText;
          	}
          
          if(Application.loadedLevel == 4)
          	Gui_GameOver(true);
      } catch (System.Exception exception) {}
	}
	
	/// <summary>
	/// Unity runs OnMouseDown as a coroutine here, which allows the waits inside the branches.
	/// </summary>
	IEnumerator  OnMouseDown (){
		
	  if (gameObject.name == "btn_Play") {
      	Gui_GameOver(false);
		Resources.UnloadUnusedAssets();
		StartCoroutine(FadeOut());
        yield return new WaitForSeconds(1);
        		// Level 5 is loaded additively, on top of the current scene, one second after the
        		// two-second fade starts; health is then reset to 100.
        		Application.LoadLevelAdditive(5);
		Car.Health_Count = 100;
      }
	  if (gameObject.name == "btn_Home") {
      	Gui_GameOver(false);
		StartCoroutine(FadeOut());
		// The load is not delayed, so the fade started above may not be seen.
		Application.LoadLevel(1);
     
      }
      if (gameObject.name == "btn_Puase") {
      	
      	Light pauseLight = GameObject.FindGameObjectWithTag("Light").light;
		pauseLight.intensity = 0.05f;
		IsPause = true;
	  	iTween.MoveTo(Panal_Pause, new Hashtable{{"x",0.6f},{"time",0.4f},{"delay",0}});
      Gui_Scene(false);
        // The wait must come before timeScale is zeroed, because WaitForSeconds uses scaled time
        // and would never finish afterwards.
        yield return new WaitForSeconds(0.3f);
      			Time.timeScale = 0;
				AudioListener.pause =true;
      }
      if (gameObject.name == "btn_PlayPause") {
		// Alpha 0 hides the resume button during the countdown; Update sets it back to 1.
		Color playPauseColor = PlayPause.guiTexture.color;
		playPauseColor.a = 0;
		PlayPause.guiTexture.color = playPauseColor;
		IsTimer = true;
		// Example: from 100, Update shows "3" at 90, "2" at 50 and "1" at 10, then resumes when
		// Timer reaches 0.
		Timer = 100;
      }
	}
	
    /// <summary>
    /// Looks up every HUD element by name and enables or disables it, including the HealthScript
    /// and CreatePrefeb components on the Traffic object. If any lookup returns null, the resulting
    /// exception reloads level 3.
    /// </summary>
    public  void  Gui_Scene ( bool  Status  ){

      try {
            GUITexture Gui_Fire = GameObject.Find("btn_Fire").guiTexture;
            GUITexture Gui_Brake = GameObject.Find("btn_Brake").guiTexture;
            GUITexture Gui_Score = GameObject.Find("Gui_Score").guiTexture;
            GUITexture Gui_Km = GameObject.Find("Gui_Km").guiTexture;
            GUITexture Gui_Speed = GameObject.Find("Gui_Speed").guiTexture;
            GUITexture Btn_Puase = GameObject.Find("btn_Puase").guiTexture;
         	GUITexture Gui_Bullets = GameObject.Find("Gui_Bullets").guiTexture;
            GUITexture Gui_Health = GameObject.Find("Gui_Health").guiTexture;
            
            GUIText Text_Score = GameObject.Find("Text_Score").guiText;
            GUIText Text_Km = GameObject.Find("Text_Km").guiText;
            GUIText Text_Speed = GameObject.Find("Text_Speed").guiText;
            GUIText Text_Bullets = GameObject.Find("Text_Bullets").guiText;
            GUIText Text_Health = GameObject.Find("Text_Health").guiText;
            
            GameObject Gui_Traffic = GameObject.Find("Traffic");
            
       
            Gui_Fire.enabled = Status;
            Gui_Brake.enabled = Status;
            Gui_Score.enabled = Status;
            Gui_Km.enabled = Status;
            Gui_Speed.enabled = Status;
            Btn_Puase.enabled = Status;

       		Gui_Traffic.GetComponent<HealthScript>().enabled = Status;
            Gui_Traffic.GetComponent<CreatePrefeb>().enabled = Status;
            Gui_Bullets.enabled = Status;
          	Gui_Health.enabled = Status;
          	
          	Text_Score.enabled = Status;
          	Text_Km.enabled = Status;
          	Text_Speed.enabled = Status;
          	Text_Health.enabled = Status;
          	Text_Bullets.enabled = Status;
            
            
      } catch (System.Exception exception) {
      
      Application.LoadLevel(3);
      }



	}
	
	/// <summary>
	/// Same pattern for the game-over texts and the Play and Home buttons; a missing object also
	/// reloads level 3.
	/// </summary>
	public  void  Gui_GameOver ( bool  Status  ){

      try {
            GUIText txt_Score = GameObject.Find("txt_Score").guiText;
            GUIText txt_Km = GameObject.Find("txt_km").guiText;
            GUIText txt_TopSpeed = GameObject.Find("txt_TopSpeed").guiText;
            GUIText txt_Bulets = GameObject.Find("txt_Bulets").guiText;
            GUIText txt_Hit = GameObject.Find("txt_Hit").guiText;
            GUIText txt_TotalScore = GameObject.Find("txt_TotalScore").guiText;
            GUITexture Btn_Play = GameObject.Find("btn_Play").guiTexture;
            GUITexture Btn_Home = GameObject.Find("btn_Home").guiTexture;
            
       
            txt_Score.enabled = Status;
           	Btn_Play.enabled = Status;
           	Btn_Home.enabled = Status;
           	 txt_Km.enabled = Status;
          	txt_TopSpeed.enabled = Status;
         	txt_Bulets.enabled = Status;
        	txt_Hit.enabled = Status;
            txt_TotalScore.enabled = Status;

      } catch (System.Exception exception) {
      
      Application.LoadLevel(3);
      }



	}
	
	/// <summary>
	/// Adds a full-screen camera fade using blackScreen, fades it to opaque over 2 seconds, then
	/// removes it.
	/// </summary>
	public IEnumerator  FadeOut (){
	    iTween.CameraFadeAdd(blackScreen);
        iTween.CameraFadeTo(1, 2);	
    	yield return new WaitForSeconds(2);
       iTween.CameraFadeDestroy();
	}
	
	void  Update (){
		
		try {
		
	
		// Escape returns to level 1 from any state, even while paused.
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(1);
			
		if(IsTimer == true)
		{
		Timer--;
			if (Timer >= 1){
				
				if(Timer==90){
					txt_count.text = "3";
					GameObject.FindGameObjectWithTag("Light").light.intensity = 0.1f;
				}
				if(Timer==50){
					txt_count.text = "2";
					GameObject.FindGameObjectWithTag("Light").light.intensity = 0.2f;
				}
				if(Timer==10){
					txt_count.text = "1";
					GameObject.FindGameObjectWithTag("Light").light.intensity = 0.3f;
				}
				// The button reappears on the frame before the resume branch runs.
				if(Timer==1)
				{
							Color playPauseColor = PlayPause.guiTexture.color;
							playPauseColor.a = 1;
							PlayPause.guiTexture.color = playPauseColor;
				}
			}
			else{
				
			// Undoes each pause step: clears the count text, restores timeScale, slides the panel
			// out, re-enables the HUD and raises the light to 0.4.
			Light pauseLight = GameObject.FindGameObjectWithTag("Light").light;
			txt_count.text ="";
		     Time.timeScale=1;
		   	IsPause = false;
		    iTween.MoveTo(Panal_Pause, new Hashtable{{"x",-0.1f},{"time",0.4f},{"delay",0}});
		    Gui_Scene(true);
		    pauseLight.intensity = 0.4f;
		  	// Audio is unpaused only if PuaseScript.SoundPause is false; the next line has no
		  	// braces, so IsTimer is cleared either way.
		  	if(!PuaseScript.SoundPause)
		   		AudioListener.pause = false;
		    	IsTimer = false;
				
			Color playPauseColor = PlayPause.guiTexture.color;
			playPauseColor.a = 1;
			PlayPause.guiTexture.color = playPauseColor;
			}
		}

		
		} catch (System.Exception exception) {
      
      Application.LoadLevel(3);
      }
	}
}
