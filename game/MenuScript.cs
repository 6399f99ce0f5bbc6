/*
 * Runs the main menu's intro animation and its buttons. The click handlers branch on the name of
 * the object the script is attached to, so one script can serve several buttons. Start fills its
 * fields by name lookup, plays an explosion with a sound, fades in the logo and background, and
 * slides a toast in and back out. OnMouseDown dims the pressed button and then loads a scene or
 * quits, and OnMouseUp restores the button's alpha. The social buttons open a page and grant a
 * one-time score bonus kept in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MenuScript : MonoBehaviour
{
	public SoundSystem Soundsystem;

	public GUITexture btn_playTexture;

	public GUITexture btn_ShopTexture;

	public GUITexture btn_ExitTexture;

	public GUITexture Main_Bg;

	public GUITexture Toast;

	public GUITexture Toast_L;

	public GUITexture logo;

	public GameObject DestroyPartical;

	public Texture2D blackScreen;

	public virtual IEnumerator Start()
	{
		// Only scene index 1 fills the fields by lookup. In other scenes the fields keep whatever
		// the inspector set, and the mouse handlers use those values.
		if (Application.loadedLevel == 1)
		{
			btn_playTexture = GameObject.Find("btn_Play").guiTexture;
			btn_ShopTexture = GameObject.Find("btn_Shop").guiTexture;
			btn_ExitTexture = GameObject.Find("btn_Exit").guiTexture;
			Toast = GameObject.Find("Gui_Toast").guiTexture;
			Toast_L = GameObject.Find("Gui_Toast_L").guiTexture;
			Main_Bg = GameObject.Find("Main_bg").guiTexture;
			logo = GameObject.Find("logo").guiTexture;
			// The sound component is taken from the logo object, so the logo must carry a
			// SoundSystem or the call below fails.
			Soundsystem = (SoundSystem)logo.GetComponent(typeof(SoundSystem));
			yield return new WaitForSeconds(0.5f);
			DestroyPartical = (GameObject)Resources.Load("Particals/Destruction01", typeof(GameObject));
			GameObject explosion = (GameObject)Instantiate(DestroyPartical, new Vector3(-7f, 6.5f, 1f), Quaternion.identity);
			Soundsystem.CarPlayerDestroySound(0.2f);
			Destroy(explosion, 2f);
			iTween.FadeTo(logo.gameObject, 0.6f, 1f);
			iTween.FadeTo(Main_Bg.gameObject, 0.75f, 3f);
			iTween.MoveTo(Toast.gameObject, new Vector3(0.5f, 0.05f, 3f), 7f);
			// The return slide below the screen starts 5 seconds after the slide-in began.
			yield return new WaitForSeconds(5f);
			iTween.MoveTo(Toast.gameObject, new Vector3(0.5f, -0.1f, 3f), 3f);
		}
	}

	public virtual IEnumerator OnMouseDown()
	{
		// Both values are read before the name checks. GetInt returns 0 for a missing key, so a
		// fresh install counts as not yet rewarded.
		int TotalScore = PlayerPrefs.GetInt("TotalScore");
		int SNetwork = PlayerPrefs.GetInt("SNetwork");
		if (gameObject.name == "btn_Play")
		{
			// An alpha of 0.2 dims the pressed button; OnMouseUp sets it back to 1.
			Color playColor = btn_playTexture.color;
			playColor.a = 0.2f;
			btn_playTexture.color = playColor;
			// The top toast drops into view, and one second later it slides back up just before
			// the scene loads. The scene change therefore comes about one second after the press.
			iTween.MoveTo(Toast_L.gameObject, new Vector3(0.5f, 0.96f, 3f), 1f);
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(Toast_L.gameObject, new Vector3(0.5f, 1.1f, 3f), 0.5f);
			Application.LoadLevel(2);
		}
		if (gameObject.name == "btn_Shop")
		{
			Color shopColor = btn_ShopTexture.color;
			shopColor.a = 0.2f;
			btn_ShopTexture.color = shopColor;
			iTween.MoveTo(Toast_L.gameObject, new Vector3(0.5f, 0.96f, 3f), 1f);
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(Toast_L.gameObject, new Vector3(0.5f, 1.1f, 3f), 0.5f);
			Application.LoadLevel(6);
		}
		if (gameObject.name == "btn_Exit")
		{
			Color exitColor = btn_ExitTexture.color;
			exitColor.a = 0.2f;
			btn_ExitTexture.color = exitColor;
			// The fade runs as its own coroutine, so this one can go on and quit after half a
			// second.
			StartCoroutine_Auto(FadeOut());
			yield return new WaitForSeconds(0.5f);
			Application.Quit();
		}
		if (gameObject.name == "btn_facebook")
		{
			Application.OpenURL("https://www.facebook.com/pages/Example-Studio/1000000000000000");
			// The bonus is granted once. With TotalScore 500 and SNetwork 0, a click stores 1500
			// and sets SNetwork to 1, so later clicks on any of the three social buttons add
			// nothing.
			if (SNetwork <= 0)
			{
				PlayerPrefs.SetInt("TotalScore", TotalScore + 1000);
				PlayerPrefs.SetInt("SNetwork", 1);
				PlayerPrefs.Save();
			}
		}
		if (gameObject.name == "btn_twitter")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			if (SNetwork <= 0)
			{
				PlayerPrefs.SetInt("TotalScore", TotalScore + 1000);
				PlayerPrefs.SetInt("SNetwork", 1);
				PlayerPrefs.Save();
			}
		}
		if (gameObject.name == "btn_google")
		{
			Application.OpenURL("market://details?id=com.examplestudio.DeadlyRacer");
			if (SNetwork <= 0)
			{
				PlayerPrefs.SetInt("TotalScore", TotalScore + 1000);
				PlayerPrefs.SetInt("SNetwork", 1);
				PlayerPrefs.Save();
			}
		}
	}

	public virtual IEnumerator FadeOut()
	{
		// Adds a fade overlay using the blackScreen texture, fades it in over 2 seconds, then
		// removes it.
		iTween.CameraFadeAdd(blackScreen);
		iTween.CameraFadeTo(1, 2);
		yield return new WaitForSeconds(2f);
		iTween.CameraFadeDestroy();
	}

	public virtual void OnMouseUp()
	{
		if (gameObject.name == "btn_Play")
		{
			Color playColor = btn_playTexture.color;
			playColor.a = 1f;
			btn_playTexture.color = playColor;
		}
		if (gameObject.name == "btn_Shop")
		{
			Color shopColor = btn_ShopTexture.color;
			shopColor.a = 1f;
			btn_ShopTexture.color = shopColor;
		}
		if (gameObject.name == "btn_Exit")
		{
			Application.LoadLevel(8);
		}
	}

	public virtual void Update()
	{
		// Escape loads scene 8 from any scene where this component is active.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(8);
		}
	}

	public virtual void Main()
	{
	}
}
