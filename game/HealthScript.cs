/*
 * Draws health and bullet bars whose fill comes from Car's static counters. Update turns those
 * counters into 0–1 ratios each frame, and OnGUI draws the bars from them. Once health falls below
 * 10%, a camera fade to black starts.
 */
using UnityEngine;
using System.Collections;

public class HealthScript : MonoBehaviour
{
	/// <summary>
	/// Denominators for the ratios; for example, 25 bullets / 50 gives 0.5, a half-filled bar.
	/// </summary>
	public static float TBullets = 50;
	public static float THealth = 100;
    public float barDisplay;
    public float Health;
    public float Bullets;
    public Vector2 pos = new Vector2(20,40);
    public Vector2 size = new Vector2(60,10);
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;
    public Texture2D progressBarFullFuel;
    public Texture2D blackScreen;

    void  OnGUI (){
        try {
            GUI.color = new Color(1f,1f,1f,0.8f);
            
            Vector2 pivot = new Vector2(Screen.width * 0.96f, 80);
            
            // A 180° rotation maps y to 160 − y. A bar of height h drawn at y = 0 therefore covers
            // 160 − h to 160, so it fills upward from a fixed bottom.
            GUIUtility.RotateAroundPivot(180,pivot);
            GUI.DrawTexture(new Rect(Screen.width * 0.98f, 0, size.x, size.y), progressBarEmpty);
            // Clamp01 keeps the fill between empty and full, even when health is negative or above
            // the total.
            GUI.DrawTexture(new Rect(Screen.width * 0.98f, 0, size.x, size.y * Mathf.Clamp01(Health)), progressBarFull, ScaleMode.StretchToFill, true);
            GUI.DrawTexture(new Rect(Screen.width * 0.94f, 0, size.x, size.y), progressBarEmpty);
            GUI.DrawTexture(new Rect(Screen.width * 0.94f, 0, size.x, size.y * Mathf.Clamp01(Bullets)), progressBarFullFuel, ScaleMode.StretchToFill, true);
        } catch (System.Exception exception) {}
    }
    
    
    void  Start (){
    }
    
    void  Update (){
    try {
        Health = Car.Health_Count / THealth;
        Bullets = Car.Bullets / TBullets;
          
          	// Stays true on every later frame, so a new fade coroutine starts on each frame while
          	// health is low.
          	if(Health < 0.1f){
          	
          	StartCoroutine(FadeOut());
          	}
      } catch (System.Exception exception) {}
    }
    
    public IEnumerator  FadeOut (){
		
        	iTween.CameraFadeAdd(blackScreen);
        	iTween.CameraFadeTo(1, 3);
        	yield return new WaitForSeconds(3);
        	iTween.CameraFadeDestroy();
        	
	}
}
