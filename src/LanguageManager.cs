/*
 * Fills the menu and in-game UI Text fields with strings looked up by key in a LanguageSystem on
 * the same object. Start fills the level texts in any scene but 0. In scene 0 the menu texts
 * change only when ChangeTexts is called. ChangeTexts picks the menu or level group by scene index
 * and writes one key into every element of each array.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {
	
	// Writers

	[System.Serializable]
		public class MainMenu
		{
			public Text MissionsCompletedT;

			public Text GarageT;

			public Text ShareFacebookT;

			public Text WatchVideoT;

			public Text LanguageT;

			public Text PriceT;

			public Text LoadingT;

			/// <summary>
			/// Arrays let a single key fill several Text elements at once.
			/// </summary>
			public Text [] Back;

			public Text [] FreeMoneyT;

		public Text [] MoneyT;

			public Text [] MissionsT;

			public Text [] SettingsT;
		}

	/// <summary>
	/// Like MainMenu, Level is serializable so its Text fields can be assigned in the inspector.
	/// </summary>
	[System.Serializable]
	public class  Level
	{
		public Text PausedT;
		public Text RestartT;
		public Text ResumeT;
		public Text MissionCompletedT;
		public Text TimeT;
		public Text EarningsT;
		public Text NextT;
		public Text LoadingT;
		public Text [] MainMenuT;
	}

	/// <summary>
	/// Awake sets this before Start runs, so the first ChangeTexts from Start already has it.
	/// </summary>
	private LanguageSystem languageSystem;
	public MainMenu mainMenu;
	public Level level;


	void Awake()
	{
		languageSystem = gameObject.GetComponent<LanguageSystem> ();
	}

	void Start()
	{
		if (Application.loadedLevel != 0)
        {
			ChangeTexts ();
		}

	}
	
	public void ChangeTexts(){

		// Every scene index other than 0 counts as a level, so the level fields must be assigned
		// in each of those scenes.
		if (Application.loadedLevel == 0) {
				
			// MainMenu
				
			mainMenu.MissionsCompletedT.text = languageSystem.takeData ("MISSIONS_COMPLETED")+" :";
			mainMenu.GarageT.text = languageSystem.takeData ("GARAGE");
			mainMenu.ShareFacebookT.text = languageSystem.takeData ("SHARE_ON_FACEBOOK");
			mainMenu.WatchVideoT.text = languageSystem.takeData ("WATCH_VIDEO");
			mainMenu.LanguageT.text = languageSystem.takeData ("LANGUAGE");
			mainMenu.PriceT.text = languageSystem.takeData ("PRICE");
			mainMenu.LoadingT.text = languageSystem.takeData ("LOADING");
				
			foreach (Text Back in mainMenu.Back) {
				Back.text = languageSystem.takeData ("BACK");
			}
				
			foreach (Text FreeMoney in mainMenu.FreeMoneyT) {
				FreeMoney.text = languageSystem.takeData ("FREE_MONEY");
			}

		foreach (Text Money in mainMenu.MoneyT) {
			Money.text = languageSystem.takeData ("MONEY");
		}
				
			foreach (Text Missions in mainMenu.MissionsT) {
				Missions.text = languageSystem.takeData ("MISSIONS");
			}
				
			foreach (Text Settings in mainMenu.SettingsT) {
				Settings.text = languageSystem.takeData ("SETTINGS");
			}
				
				
		} else {
				

			// InGame

			level.PausedT.text = languageSystem.takeData ("PAUSED");
			level.RestartT.text = languageSystem.takeData ("RESTART");
			level.ResumeT.text = languageSystem.takeData ("RESUME");
			level.MissionCompletedT.text = languageSystem.takeData ("MISSION_COMPLETED");
			level.TimeT.text = languageSystem.takeData ("TIME");
			level.EarningsT.text = languageSystem.takeData ("EARNINGS");
			level.NextT.text = languageSystem.takeData ("NEXT");
			level.LoadingT.text = languageSystem.takeData ("LOADING");
				
			foreach(Text MainMenu in level.MainMenuT) {				
				MainMenu.text = languageSystem.takeData ("MAIN_MENU");
			}
				
		}
			
	}
		
	
}
