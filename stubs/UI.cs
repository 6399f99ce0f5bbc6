// Stand-in for the engine's UI package (not the package itself): the two controls that DailyBonus
// and MainMenu2 use, keeping their values.
namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
