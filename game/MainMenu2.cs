using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race's menu script on the main camera. It keeps the player's stage, mode and car choices
/// for the race scripts, and shows the saved money whenever DailyBonus sends UpdateUserMoney.
/// </summary>
public class MainMenu2 : MonoBehaviour {
	public static string SelectedStage, SelectedMode, SelectedCar;
	public Text Text_User_Money;

	void UpdateUserMoney () {
		Text_User_Money.text = PlayerPrefs.GetInt("UserMoney").ToString("C0");
	}
}
