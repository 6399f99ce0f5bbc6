/*
 * Shows the end-of-run results screen. OnEnable slides and fades the panel, pillar, stat rows and
 * buttons in on a timed stagger, with each row starting about 0.1 s after the one before it. Start
 * reads the run's figures from static fields on Car, fills the text labels and adds this run's
 * score to a running total kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Presentation : MonoBehaviour
{

	public GameObject Gui_Hit;
	public GameObject Gui_Km;
	public GameObject Gui_TopSpeed;
	public GameObject Gui_Bullets;
	public GameObject Gui_Score;
	public GameObject Gui_TotalScore;
	public GameObject Gui_Pilar;
	public GameObject Gui_Panal;
	public GameObject btn_Play;
	public GameObject btn_Home;
	public GUIText Text_Hit;
	public GUIText Text_TopSpeed;
	public GUIText Text_Km;
	public GUIText Text_Score;
	public GUIText Text_Bullets;
	public GUIText Text_TotalScore;

	public virtual void OnEnable(){
		iTween.MoveTo (Gui_Panal, new Hashtable {{"y",0.5f},{"time",0.1f},{"delay",0.1f}});
		iTween.FadeFrom (Gui_Pilar, new Hashtable {{"alpha",0},{"time",0.15f},{"delay",0.3f}});
		iTween.MoveFrom (Gui_Pilar, new Hashtable {{"y",-0.55f},{"time",0.2f},{"delay",0.5f}});
		iTween.MoveFrom (Gui_Hit, new Hashtable {{"x",-0.4f},{"time",0.5f},{"delay",1}});
		iTween.MoveTo (Gui_Km, new Hashtable {{"x",0.6f},{"time",0.5f},{"delay",1.1f}});
		iTween.MoveFrom (Gui_TopSpeed, new Hashtable {{"x",-0.4f},{"time",0.5f},{"delay",1.2f}});
		iTween.MoveTo (Gui_Bullets, new Hashtable {{"x",0.6f},{"time",0.5f},{"delay",1.3f}});
		iTween.MoveFrom (Gui_Score, new Hashtable {{"x",-0.4f},{"time",0.5f},{"delay",1.4f}});
		iTween.MoveFrom (Gui_TotalScore, new Hashtable {{"y",-0.15f},{"time",0.5f},{"delay",1.5f}});
		iTween.MoveTo (btn_Play, new Hashtable {{"x",0.75f},{"time",0.5f},{"delay",2}});
		iTween.MoveTo (btn_Home, new Hashtable {{"x",0.25f},{"time",0.5f},{"delay",2}});
	}
	// Use this for initialization
	public virtual void Start ()
	{
		try{
		// Km_Count goes through its string form so it can be used as a float whatever its declared
		// type. The distance shown and scored is four times this value.
		float Km = float.Parse(Car.Km_Count.ToString());
		Text_Hit.text = Car.Score_Count.ToString();
		Text_Km.text = (Km*4).ToString("F0");
		Text_Bullets.text =  Car.Bullets.ToString();
		Text_TopSpeed.text = Car.GameTopSpeed.ToString("F0");
		// Run score is hits + Km*4 + bullets + top speed. For example, 5 hits, Km 10, 3 bullets
		// and top speed 80 give 5 + 40 + 3 + 80 = 128.
		Text_Score.text = (Car.Score_Count+(Km*4)+(Car.Bullets)+(Car.GameTopSpeed)).ToString("F0");
		// GetInt returns 0 when no total has been saved yet, so the first run's total equals its
		// own score.
		int PreTotalScore = PlayerPrefs.GetInt("TotalScore");
		float TotalScore =  PreTotalScore+(Car.Score_Count+(Km*4)+(Car.Bullets)+(Car.GameTopSpeed));
		Text_TotalScore.text = TotalScore.ToString("F0") +" $";

		// The cast drops any fraction of the float total before it is stored.
		PlayerPrefs.SetInt ("TotalScore", (int)TotalScore);
		PlayerPrefs.Save ();
		}
		catch(System.Exception){

		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
	}
}
