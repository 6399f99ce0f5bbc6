/*
 * Plays a tutorial scene. Start finds the hint objects by name and tweens them into place, waits 5
 * seconds, then shows the left and right hints and moves the toast away. After 3 more seconds it
 * resets health and loads level 3.
 */
using UnityEngine;
using System.Collections;

public class HowTo : MonoBehaviour
{
		public GUITexture Gui_TapBrake; 
		public GUITexture Gui_TapFire;
		public GUITexture Gui_TapCar;
		public GUITexture Gui_Left;
		public GUITexture Gui_Right;
		public GUIText txt_TapBrake;
		public GUIText txt_TapFire;
		public GUIText txt_TapCar;
		public GUITexture Toast;
		
	public IEnumerator  Start (){	
        // These lookups overwrite any inspector assignments, so each named object must exist or
        // Start throws here.
        Gui_TapBrake = GameObject.Find("Gui_TapBrake").guiTexture;
       	Gui_TapFire = GameObject.Find("Gui_TapFire").guiTexture;       
        Gui_TapCar = GameObject.Find("Gui_TapCar").guiTexture;      
        Gui_Left = GameObject.Find("Gui_Left").guiTexture;    
        Gui_Right = GameObject.Find("Gui_Right").guiTexture;    
        txt_TapBrake = GameObject.Find("txt_TapBrake").guiText; 
        txt_TapFire = GameObject.Find("txt_TapFire").guiText;
        txt_TapCar = GameObject.Find("txt_TapCar").guiText;   
        Toast = GameObject.Find("Gui_Toast").guiTexture;   
		
		// GUITexture and GUIText positions are in viewport units, with 0–1 across the screen; z
		// orders the layers.
		iTween.MoveTo(Gui_TapBrake.gameObject, new Vector3 (0.21f,0.05f,1), 1.5f);  
		iTween.MoveTo(Gui_TapFire.gameObject, new Vector3 (0.81f,0.05f,1), 1.5f);  
		iTween.MoveTo(Gui_TapCar.gameObject, new Vector3 (0.5f,0.45f,1), 3f);  
		iTween.MoveTo(txt_TapBrake.gameObject, new Vector3 (0.2f,0.22f,1), 2.5f);  
		iTween.MoveTo(txt_TapFire.gameObject, new Vector3 (0.8f,0.22f,1), 2.5f);  
		iTween.MoveTo(txt_TapCar.gameObject, new Vector3 (0.5f,0.6f,1), 3.5f);  
		iTween.MoveTo(Toast.gameObject, new Vector3 (0.5f,1f,3), 5f);  
		
		// The longest tween above (the toast, 5 s) finishes before the next step begins.
		yield return new WaitForSeconds(5);
		
		iTween.MoveTo(Gui_Left.gameObject, new Vector3 (0.35f,0.8f,1), 1f);  
		iTween.MoveTo(Gui_Right.gameObject, new Vector3 (0.65f,0.8f,1), 1f);
		// Moving the toast to y = 1.2 takes it past the top edge of the screen.
		iTween.MoveTo(Toast.gameObject, new Vector3 (0.5f,1.2f,3), 3f);  
		
		yield return new WaitForSeconds(3);
	
	// Health is reset before entering the race level, so it does not start below the fade
	// threshold.
	Car.Health_Count = 100;
	Resources.UnloadUnusedAssets();
	Application.LoadLevel(3);
	}

}
