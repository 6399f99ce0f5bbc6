using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour
{
	/// <summary>
	/// Used as the Lerp factor per frame. At 60 fps each frame closes about 2.5% of the remaining
	/// gap.
	/// </summary>
	public float fadeSpeed = 1.5f;			// Speed that the screen fades to and from black.

	private bool sceneStarting = true;		// Whether or not the scene is still fading in.

    // Called whenever the level is run
    // Since every level should use the same texture
    // We can resize it to fit any resolution on level start

	public void Awake ()
	{
		// Set the texture so that it is the the size of the screen and covers it.
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
	}
	
	// Called whenever a new frame renders
	
	public void Update ()
	{
		// If the scene is starting...
		if(sceneStarting)
			// ... call the StartScene function.
			StartScene();
		else
			// ... once it has faded in, fade to black until the level reloads.
			EndScene();
	}

	
	/// <summary>
	/// Lerp toward clear approaches zero but never reaches it, which is why StartScene snaps alpha
	/// at 0.05.
	/// </summary>
	public void FadeToClear ()
	{
		// Lerp the colour of the texture between itself and transparent.
		guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
	}
	
	
	public void FadeToBlack ()
	{
		// Lerp the colour of the texture between itself and black.
			guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeSpeed * Time.deltaTime);
	}
	
	
	public void StartScene ()
	{
		// Make the black texture slowly transparent.
		FadeToClear();
		
		// If the texture is almost clear...
		if(guiTexture.color.a <= 0.05f)
		{
			// ... set the colour to clear and disable the GUITexture.
			guiTexture.color = Color.clear;
			// EndScene turns the texture back on from the next frame.
			guiTexture.enabled = false;
			
			// The scene is no longer starting.
			sceneStarting = false;
		}
	}
	 /// <summary>
	 /// Once alpha reaches 0.95 it loads scene 0, the first scene.
	 /// </summary>
	 public void EndScene ()
	{
		// Make sure the texture is enabled.
		guiTexture.enabled = true;
		
		// Start fading towards black.
		FadeToBlack();

		// If the screen is almost black...
		if(guiTexture.color.a >= 0.95f)
			// ... reload the level.
			Application.LoadLevel(0);
	}

	
}
