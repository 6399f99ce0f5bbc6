/*
 * Shows a daily login bonus panel with four button slots and credits the reward the player picks.
 * Start works out how many days have passed since the first run, stored in PlayerPrefs as a
 * day-of-year. It enables only the slot for that day, and only if that day's Day_N flag is still
 * zero. The slots show days 1–4 for offsets 0–3 and days 5–8 for offsets 4–7. Each click handler
 * reads its slot's title text to choose the reward, adds it to the saved UserMoney, marks that
 * day's flag and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBonus : MonoBehaviour {
	/// <summary>
	/// The four slots serve both halves of the schedule: slot N stands for day N or day N+4,
	/// depending on the title text that Start writes.
	/// </summary>
	public Button btn_Day_1;
	public Text Text_Day_1_Title;
	public Text Text_Day_1_Money;
	public Button btn_Day_2;
	public Text Text_Day_2_Title;
	public Text Text_Day_2_Money;
	public Button btn_Day_3;
	public Text Text_Day_3_Title;
	public Text Text_Day_3_Money;
	public Button btn_Day_4;
	public Text Text_Day_4_Title;
	public Text Text_Day_4_Money;
	public Text Text_User_Money;
	/// <summary>
	/// Taken from the main camera in Start; the click handlers play the bonus sound through it, so
	/// they rely on Start having run.
	/// </summary>
	AudioSource AudioCamera;
	/// <summary>
	/// Root of the bonus panel; Start deactivates it when nothing can be claimed, and each click
	/// destroys it.
	/// </summary>
	public  GameObject DailyBonusObject;
	// Use this for initialization
	void Start () {
	// Asks components on the main camera's object to refresh their money display before the panel
	// sets itself up.
	Camera.main.gameObject.SendMessage("UpdateUserMoney");
	AudioCamera = Camera.main.audio;
	// PlayerPrefs.GetInt returns 0 for a missing key, and DayOfYear is never below 1, so a value
	// under 1 means this is the first run.
	int Installed_Day = PlayerPrefs.GetInt("Installed_Day");
	if (Installed_Day < 1) {
			
			// Records the first-run day; day 1 is offered at once without checking the Day_1 flag.
			PlayerPrefs.SetInt("Installed_Day" , System.DateTime.Now.DayOfYear);
			btn_Day_1.interactable = true;
			btn_Day_2.interactable = false;
			btn_Day_3.interactable = false;
			btn_Day_4.interactable = false;
			Text_Day_1_Title.text = "Day 1";
			Text_Day_2_Title.text = "Day 2";
			Text_Day_3_Title.text = "Day 3";
			Text_Day_4_Title.text = "Day 4";
			Text_Day_1_Money.text = "$1000";
			Text_Day_2_Money.text = "$2000";
			Text_Day_3_Money.text = "$3000";
			Text_Day_4_Money.text = "$4000";
		} else {
			// Days since install, from day-of-year only. Across a year change the difference is
			// negative, so the days of the year before are added.
			int DifDate = System.DateTime.Now.DayOfYear - Installed_Day;
			// Example: installed on day 364 of a 365-day year and opened on day 2, the difference
			// is 2 − 364 = −362; adding 365 gives 3, which offers the Day 4 slot.
			if (DifDate < 0)
				DifDate += new System.DateTime(System.DateTime.Now.Year - 1, 12, 31).DayOfYear;
			// Claim flags: 0 means not claimed; the click handlers write 5, and only the zero test
			// matters here.
			int Day_1 = PlayerPrefs.GetInt("Day_1");
			int Day_2 = PlayerPrefs.GetInt("Day_2");
			int Day_3 = PlayerPrefs.GetInt("Day_3");
			int Day_4 = PlayerPrefs.GetInt("Day_4");
			int Day_5 = PlayerPrefs.GetInt("Day_5");
			int Day_6 = PlayerPrefs.GetInt("Day_6");
			int Day_7 = PlayerPrefs.GetInt("Day_7");
			int Day_8 = PlayerPrefs.GetInt("Day_8");


			// At most one branch matches, picked by the day offset; a claimed day, or an offset of
			// 8 or more, falls through to hiding the panel.
			if(DifDate == 0 && Day_1 == 0) {
				btn_Day_1.interactable = true;
				btn_Day_2.interactable = false;
				btn_Day_3.interactable = false;
				btn_Day_4.interactable = false;
				
				Text_Day_1_Title.text = "Day 1";
				Text_Day_2_Title.text = "Day 2";
				Text_Day_3_Title.text = "Day 3";
				Text_Day_4_Title.text = "Day 4";
				Text_Day_1_Money.text = "$1000";
				Text_Day_2_Money.text = "$2000";
				Text_Day_3_Money.text = "$3000";
				Text_Day_4_Money.text = "$4000";
			}

			else if(DifDate == 1 && Day_2 == 0) {
				btn_Day_1.interactable = false;
				btn_Day_2.interactable = true;
				btn_Day_3.interactable = false;
				btn_Day_4.interactable = false;

				Text_Day_1_Title.text = "Day 1";
				Text_Day_2_Title.text = "Day 2";
				Text_Day_3_Title.text = "Day 3";
				Text_Day_4_Title.text = "Day 4";
				Text_Day_1_Money.text = "$1000";
				Text_Day_2_Money.text = "$2000";
				Text_Day_3_Money.text = "$3000";
				Text_Day_4_Money.text = "$4000";
			}
			else if(DifDate == 2 && Day_3 == 0) {
				btn_Day_1.interactable = false;
				btn_Day_2.interactable = false;
				btn_Day_3.interactable = true;
				btn_Day_4.interactable = false;
				
				Text_Day_1_Title.text = "Day 1";
				Text_Day_2_Title.text = "Day 2";
				Text_Day_3_Title.text = "Day 3";
				Text_Day_4_Title.text = "Day 4";
				Text_Day_1_Money.text = "$1000";
				Text_Day_2_Money.text = "$2000";
				Text_Day_3_Money.text = "$3000";
				Text_Day_4_Money.text = "$4000";
			}
			else if(DifDate == 3 && Day_4 == 0) {
				btn_Day_1.interactable = false;
				btn_Day_2.interactable = false;
				btn_Day_3.interactable = false;
				btn_Day_4.interactable = true;
				Text_Day_1_Title.text = "Day 1";
				Text_Day_2_Title.text = "Day 2";
				Text_Day_3_Title.text = "Day 3";
				Text_Day_4_Title.text = "Day 4";
				Text_Day_1_Money.text = "$1000";
				Text_Day_2_Money.text = "$2000";
				Text_Day_3_Money.text = "$3000";
				Text_Day_4_Money.text = "$4000";
			}

			else if(DifDate == 4 && Day_5 == 0) {
				// From the fifth day the same four slots are relabelled as days 5–8 with the
				// higher amounts; the click handlers depend on these exact title strings.
				btn_Day_1.interactable = true;
				btn_Day_2.interactable = false;
				btn_Day_3.interactable = false;
				btn_Day_4.interactable = false;

				Text_Day_1_Title.text = "Day 5";
				Text_Day_2_Title.text = "Day 6";
				Text_Day_3_Title.text = "Day 7";
				Text_Day_4_Title.text = "Day 8";
				Text_Day_1_Money.text = "$5000";
				Text_Day_2_Money.text = "$6000";
				Text_Day_3_Money.text = "$7000";
				Text_Day_4_Money.text = "$8000";
			}

			else if(DifDate == 5 && Day_6 == 0) {
				btn_Day_1.interactable = false;
				btn_Day_2.interactable = true;
				btn_Day_3.interactable = false;
				btn_Day_4.interactable = false;

				Text_Day_1_Title.text = "Day 5";
				Text_Day_2_Title.text = "Day 6";
				Text_Day_3_Title.text = "Day 7";
				Text_Day_4_Title.text = "Day 8";
				Text_Day_1_Money.text = "$5000";
				Text_Day_2_Money.text = "$6000";
				Text_Day_3_Money.text = "$7000";
				Text_Day_4_Money.text = "$8000";
			}

			else if(DifDate == 6 && Day_7 == 0) {
				btn_Day_1.interactable = false;
				btn_Day_2.interactable = false;
				btn_Day_3.interactable = true;
				btn_Day_4.interactable = false;

				Text_Day_1_Title.text = "Day 5";
				Text_Day_2_Title.text = "Day 6";
				Text_Day_3_Title.text = "Day 7";
				Text_Day_4_Title.text = "Day 8";
				Text_Day_1_Money.text = "$5000";
				Text_Day_2_Money.text = "$6000";
				Text_Day_3_Money.text = "$7000";
				Text_Day_4_Money.text = "$8000";
			}

			else if(DifDate == 7 && Day_8 == 0) {
				btn_Day_1.interactable = false;
				btn_Day_2.interactable = false;
				btn_Day_3.interactable = false;
				btn_Day_4.interactable = true;

				Text_Day_1_Title.text = "Day 5";
				Text_Day_2_Title.text = "Day 6";
				Text_Day_3_Title.text = "Day 7";
				Text_Day_4_Title.text = "Day 8";
				Text_Day_1_Money.text = "$5000";
				Text_Day_2_Money.text = "$6000";
				Text_Day_3_Money.text = "$7000";
				Text_Day_4_Money.text = "$8000";
			}

			else {
				// Nothing to claim today: the day is already claimed, or the eighth day has
				// passed.
				DailyBonusObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Wired to the first slot; the title text decides whether it pays the day 1 or the day 5
	/// reward.
	/// </summary>
	public void Btn_1_Click() {
		int UserMoney = PlayerPrefs.GetInt("UserMoney"); 
		// If the title matches neither string, no money or flag is written, but the label, sound
		// and panel removal below still run.
		if (Text_Day_1_Title.text == "Day 1") {
			// A nonzero flag keeps Start from offering this day again when the panel reappears on
			// the same day.
			PlayerPrefs.SetInt("Day_1" , 5);
			UserMoney = UserMoney + 1000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$1000 Day-1 Bonus Money Recived.", 5);
		}
		else if (Text_Day_1_Title.text == "Day 5") {

			PlayerPrefs.SetInt("Day_5" , 5);
			UserMoney = UserMoney + 5000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$5000 Day-5 Bonus Money Recived.", 5);
		}
	// C0 formats the amount as currency with no decimals, using the current culture's symbol.
	Text_User_Money.text = UserMoney.ToString("C0");
	Camera.main.gameObject.SendMessage("UpdateUserMoney");
	// Resources.Load finds the clip by its path under a Resources folder.
	AudioCamera.PlayOneShot(Resources.Load("Sounds/Bonus", typeof(AudioClip)) as AudioClip);
	// Removes the panel, so only one reward can be claimed per showing.
	Destroy(DailyBonusObject);
	}

	/// <summary>
	/// Same flow as the first slot, for day 2 or day 6.
	/// </summary>
	public void Btn_2_Click() {
		int UserMoney = PlayerPrefs.GetInt("UserMoney"); 
		if (Text_Day_2_Title.text == "Day 2") {
			PlayerPrefs.SetInt("Day_2" , 5);
			UserMoney = UserMoney + 2000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$2000 Day-2 Bonus Money Recived.", 5);
		}
		else if (Text_Day_2_Title.text == "Day 6") {
			PlayerPrefs.SetInt("Day_6" , 5);
			UserMoney = UserMoney + 6000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$6000 Day-6 Bonus Money Recived.", 5);
		}
		Text_User_Money.text = UserMoney.ToString("C0");
		Camera.main.gameObject.SendMessage("UpdateUserMoney");
		AudioCamera.PlayOneShot(Resources.Load("Sounds/Bonus", typeof(AudioClip)) as AudioClip);
		Destroy(DailyBonusObject);
	}

	/// <summary>
	/// Same flow for day 3 or day 7; here the camera is messaged before the label is set.
	/// </summary>
	public void Btn_3_Click() {
		int UserMoney = PlayerPrefs.GetInt("UserMoney"); 
		if (Text_Day_3_Title.text == "Day 3") {
			PlayerPrefs.SetInt("Day_3" , 5);
			UserMoney = UserMoney + 3000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$3000 Day-3 Bonus Money Recived.", 5);
		}
		else if (Text_Day_3_Title.text == "Day 7") {
			PlayerPrefs.SetInt("Day_7" , 5);
			UserMoney = UserMoney + 7000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$7000 Day-7 Bonus Money Recived.", 5);
		}
		Camera.main.gameObject.SendMessage("UpdateUserMoney");
		Text_User_Money.text = UserMoney.ToString("C0");
		AudioCamera.PlayOneShot(Resources.Load("Sounds/Bonus", typeof(AudioClip)) as AudioClip);
		Destroy(DailyBonusObject);
	}

	/// <summary>
	/// Same flow for day 4 or day 8.
	/// </summary>
	public void Btn_4_Click() {
		int UserMoney = PlayerPrefs.GetInt("UserMoney"); 
		if (Text_Day_4_Title.text == "Day 4") {
			PlayerPrefs.SetInt("Day_4" , 5);
			UserMoney = UserMoney + 4000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$4000 Day-4 Bonus Money Recived.", 5);
		}
		else if (Text_Day_4_Title.text == "Day 8") {
			PlayerPrefs.SetInt("Day_8" , 5);
			UserMoney = UserMoney + 8000;
			PlayerPrefs.SetInt("UserMoney" , UserMoney);
			AndroidNotificationManager.Instance.ShowToastNotification ("$8000 Day-8 Bonus Money Recived.", 5);
		}
		Camera.main.gameObject.SendMessage("UpdateUserMoney");
		Text_User_Money.text = UserMoney.ToString("C0");
		AudioCamera.PlayOneShot(Resources.Load("Sounds/Bonus", typeof(AudioClip)) as AudioClip);
		Destroy(DailyBonusObject);
	}
}
