/*
 * Runs the main menu scene. It fades panels in and out, shows which levels are unlocked, runs the
 * truck garage, the language buttons and the free-money screens, and starts level scenes.
 * Progress, money, truck ownership and selection, language and sharing state are all kept in
 * PlayerPrefs under string keys such as "Truck{n}Purc" and "Level{n}". Start unlocks level 1,
 * draws the level grid and then sets up language state; on the first launch it also grants truck
 * 1. In the garage, Update glides the camera between fixed stops, and the prevention flag makes
 * the arrow buttons ignore presses until each glide ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class MainMenuManager: MonoBehaviour {
	public GameObject Missions;
	public GameObject Settings;

	/// <summary>
	/// Level buttons in order: element i-1 stands for the key "Level{i}", and each button needs a
	/// direct child named "Text".
	/// </summary>
	public GameObject [] Levels;

	public Sprite lockSprite;
	public Sprite unlockSprite;
	public Color LevelTextColor1;
	public Color LevelTextColor2;

	public Text MissionsStatus;

	public GameObject Loading;
	public GameObject EngButton;
	public GameObject TrButton;
	public GameObject FrButton;
	public GameObject RusButton;
	public Color SelectedLangColor;
	public Color UnSelectedLangColor;

	public Text CompletedMissionsT;

	/// <summary>
	/// Number of unlocked levels, summed by LevelControl at start. It is never reset, so it is only
	/// correct while LevelControl runs once.
	/// </summary>
	private int completedMissions;

	public GameObject earnMoneyMenu;

	public int FaceMoneyAmount;
	public int VideoMoneyAmount;

	public Image FacebookButton1;
	public Image FacebookButton2;
	public Image FacebookButtonI;
	public Image WatchVideoButton;
	public Image WatchVideoButtonI;

	public Color NotPressFace;
	public Color PressFace;
	public Color NotPressWatchVideo;
	public Color PressWatchVideo;
	public Color PressI;
	public Color NotPressI;


	/// <summary>
	/// Static, so the count survives scene loads within one run, but it is not saved and starts at
	/// 0 on each launch.
	/// </summary>
	public static int CountOfWatchVideo;

	//Garage
	public Transform Camera;
	public GameObject Menu;
	public GameObject Garage;
	/// <summary>
	/// Set by RefreshGarageButtons from the isSelected flags; when several are set, the
	/// highest-numbered one wins.
	/// </summary>
	private int selectedTruckCode;

	/// <summary>
	/// Units per second passed to Vector3.MoveTowards; at 0 the camera never arrives, prevention
	/// stays true and the arrows stay locked.
	/// </summary>
	public float CameraMoveSpeed;
	/// <summary>
	/// One camera stop per truck: index n-1 is the stop for truck n.
	/// </summary>
	public Transform[] CameraPositions;

	public Color BuyedColor;
	public Color BuyColor;
	public Color SelectedColor;

	/// <summary>
	/// Price of truck n at index n-1, so truck 3 costs TrucksPrice[2].
	/// </summary>
	public int[] TrucksPrice;
	/// <summary>
	/// Each flag means a glide toward CameraPositions[n-1] is running; Update clears it on arrival.
	/// </summary>
	private bool CamPos1;
	private bool CamPos2;
	private bool CamPos3;
	private bool CamPos4;
	private bool CamPos5;

	/// <summary>
	/// The direction switch and the camera flags only handle trucks 1 to 5, so with a larger count
	/// TruckOrder can reach values that move no camera.
	/// </summary>
	public int TruckCount = 5;
	public Text GarageStatus;
	/// <summary>
	/// 1-based number of the truck on show; it is 0 before the garage first opens and between
	/// GarageButton's reset and its first Right step.
	/// </summary>
	private int TruckOrder;

	/// <summary>
	/// True while a glide runs; DirectionButtons ignores presses while it is set.
	/// </summary>
	private bool prevention;
	public Image BuyButton;
	public Text BuyButtonText;
	public Text PriceT;



	public GameObject GarageFreeMoneyMenu;


	//Garage


	private LanguageSystem languageSystem;

	/// <summary>
	/// Fetched in Awake so it is ready before Start, whose call chain already asks it for localized
	/// texts through RefreshGarageButtons.
	/// </summary>
	private void Awake(){
		this.languageSystem = base.gameObject.GetComponent<LanguageSystem> ();

	}
	private void Start () {

		// Level 1 is always unlocked, and this runs before LevelControl so that level is counted
		// and drawn as open.
		PlayerPrefs.SetInt("Level1",1);
		LevelControl();
		LanguageControl();


	}


	/// <summary>
	/// Each set flag moves the camera one step of Time.deltaTime * CameraMoveSpeed toward its stop;
	/// at speed 10 and 0.02 s per frame that is 0.2 units per frame. MoveTowards lands exactly on
	/// the target once it is within one step, so the equality check ends the glide and releases
	/// prevention.
	/// </summary>
	private void Update(){

		if (CamPos1) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [0].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions[0].position) {
				CamPos1 = false;
				prevention = false;
			}

		}
		if (CamPos2) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [1].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions[1].position) {
				CamPos2 = false;
				prevention = false;
			}

		}
		if (CamPos3) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [2].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions[2].position) {
				CamPos3 = false;
				prevention = false;
			}

		}

		if (CamPos4) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [3].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions[3].position) {
				CamPos4 = false;
				prevention = false;
			}

		}

		if (CamPos5) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [4].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions[4].position) {
				CamPos5 = false;
				prevention = false;
			}

		}

	}

	public void MoreGamesButton(){

		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Cyratra");

	}

	public void MissionsButton () {

		StartCoroutine(FadeWindow("Open",Missions.GetComponent<CanvasGroup>()));
	}

	public void MissionsBackButton () {

		StartCoroutine(FadeWindow("Close",Missions.GetComponent<CanvasGroup>()));
	}

	public void SettingsButton(){
		StartCoroutine(FadeWindow("Open",Settings.GetComponent<CanvasGroup>()));
	}
	public void SettingsBackButton(){
		StartCoroutine(FadeWindow("Close",Settings.GetComponent<CanvasGroup>()));
	}


	/* Garaj */
	public void GarageButton(){
		// The menu fade-out and the garage fade-in run at the same time as two coroutines.
		StartCoroutine(FadeWindow("Close",Menu.GetComponent<CanvasGroup>()));
		StartCoroutine(FadeWindow("Open",Garage.GetComponent<CanvasGroup>()));
		// A glide left unfinished when the garage was closed is dropped, so the "Right" step below
		// is not blocked and only truck 1's target is left.
		CamPos2 = CamPos3 = CamPos4 = CamPos5 = prevention = false;
		// Set to 0 so the Right step below moves to truck 1 and runs its refresh and glide.
		TruckOrder = 0;
		DirectionButtons("Right");
		RefreshGarageButtons();
		CamPos1 = true;
	} 
		

	/// <summary>
	/// Acts on the truck on show. An owned truck becomes the only selected one; an unowned truck is
	/// bought if MainMoney covers its price. With $500 and TrucksPrice[1] = 400, truck 2 is bought
	/// and $100 is left, and it is only selected on a later press.
	/// </summary>
	public void BuySelectedButton(){
		if (PlayerPrefs.GetInt ("Truck" + TruckOrder + "Purc") == 1) {
			// All isSelected flags from 1 to TruckCount are cleared first, so exactly one truck
			// stays selected.
			for (int i = 1; i <= TruckCount; i++) {

				PlayerPrefs.SetInt ("Truck" + i + "isSelected", 0);
			}
			PlayerPrefs.SetInt ("Truck" + TruckOrder + "isSelected", 1);
			RefreshGarageButtons ();

		} else {
			// The check reads the static MainMoney, while MoneyAddRemove rereads the saved total
			// before it subtracts.
			if (MoneySystem.MainMoney >= TrucksPrice [TruckOrder - 1]) {
				PlayerPrefs.SetInt ("Truck" + TruckOrder + "Purc", 1);
				GarageStatus.text = languageSystem.takeData ("PURCHASED");
				MoneySystem.MoneyAddRemove (-TrucksPrice [TruckOrder - 1]);
				// CleanStatus clears the message 3.6 s later.
				StartCoroutine (CleanStatus ());
				RefreshGarageButtons ();

			} else {
				GarageStatus.text = languageSystem.takeData ("NOT_ENOUGH_MONEY");
				StartCoroutine (CleanStatus ());
			}
		}


	}

	public void FreeMoneyButton(){
		StartCoroutine(FadeWindow("Open",earnMoneyMenu.GetComponent<CanvasGroup>()));
	}

	public void FreeMoneyBackButton(){
		StartCoroutine(FadeWindow("Close",earnMoneyMenu.GetComponent<CanvasGroup>()));
	}

	/// <summary>
	/// Only the first share pays: once SharedFace is 1, the button does nothing.
	/// </summary>
	public void ShareFacebookButton(){
		if(PlayerPrefs.GetInt("SharedFace") != 1){
			Application.OpenURL("https://www.facebook.com/dialog/share?app_id=YOUR_FACEBOOK_APP_ID&display=popup&href=www.lorlato.example/&redirect_uri=https://www.lorlato.example");
			// LoadFacebookMoney pays the reward and records SharedFace about 0.01 s after the page
			// opens; nothing here waits for the share result.
			StartCoroutine(LoadFacebookMoney());

		}


	}
	public void watchVideoButton(){

		// From 0, six presses raise the count to 6; the seventh and later presses only recolour
		// the buttons through EarnMoneyControl. Money for videos is paid separately through
		// AddVideoEarnings.
		if( CountOfWatchVideo <= 5 ){
			CountOfWatchVideo++;
		}else{
			EarnMoneyControl ();	
		}	

	}

	/// <summary>
	/// Sets the buy button label, its colour and the price text for the truck on show, and records
	/// the selected truck. A missing PlayerPrefs key reads as 0, so a truck with no saved flag
	/// counts as not purchased.
	/// </summary>
	private void RefreshGarageButtons(){

		for (int i = 1; i <= TruckCount; i++) {
			if (PlayerPrefs.GetInt ("Truck" + i + "isSelected") == 1) {
				selectedTruckCode = i;
			}

		}
		if (PlayerPrefs.GetInt ("Truck" + TruckOrder + "Purc") == 1) {
			BuyButtonText.text = languageSystem.takeData ("SELECT");
			BuyButton.color = BuyedColor;
			PriceT.text = languageSystem.takeData ("PURCHASED");

			// An owned truck that is also selected replaces the SELECT label and colour set just
			// above.
			if (PlayerPrefs.GetInt ("Truck" + TruckOrder + "isSelected") == 1) {
				selectedTruckCode = TruckOrder;
				BuyButtonText.text = languageSystem.takeData ("SELECTED");
				BuyButton.color = SelectedColor;

			}

		}
		else{
			BuyButtonText.text = languageSystem.takeData ("BUY");
			BuyButton.color = BuyColor;
			// When TruckOrder is 0 the price text is skipped, so TrucksPrice is never read at
			// index -1.
			if (TruckOrder != 0) {
				PriceT.text = "$" + TrucksPrice [TruckOrder -1].ToString ();

			}
		}
	}

	public void GarageFreeMoneyButton(){
		StartCoroutine(FadeWindow("Open",GarageFreeMoneyMenu.GetComponent<CanvasGroup>()));
	}

	public void GarageFreeMoneyBackButton(){
		StartCoroutine(FadeWindow("Close",GarageFreeMoneyMenu.GetComponent<CanvasGroup>()));
	}

	public void GarageBackButton(){
		StartCoroutine(FadeWindow("Open",Menu.GetComponent<CanvasGroup>()));
		StartCoroutine(FadeWindow("Close",Garage.GetComponent<CanvasGroup>()));
	}	


	/// <summary>
	/// Moves TruckOrder one step and starts the matching glide, unless prevention is set. Past
	/// either end the number is clamped and nothing is refreshed: on truck 5 with TruckCount 5,
	/// Right gives 6, which is clamped back to 5, and the camera and buttons stay as they were.
	/// </summary>
	public void DirectionButtons(string type){
		if (type == "Right") {
			if (!prevention) {
				TruckOrder++;
				if (TruckOrder > TruckCount) {
					TruckOrder = TruckCount;
				} else {
					RefreshGarageButtons ();
					switch (TruckOrder) {
					case 1:
						CamPos1 = true;
						break;
					case 2:
						CamPos2 = true;
						break;
					case 3:
						CamPos3 = true;
						break;
					case 4:
						CamPos4 = true;
						break;
					case 5:
						CamPos5 = true;
						break;

					}
				}
			}
		}else{
			if (!prevention) {
				TruckOrder--;
				// Left from truck 1 gives 0, which is set back to 1 with no refresh or glide.
				if (TruckOrder <= 0) {
					TruckOrder = 1;
				} else {
					RefreshGarageButtons ();
					switch (TruckOrder) {
					case 1:
						CamPos1 = true;
						break;
					case 2:
						CamPos2 = true;
						break;
					case 3:
						CamPos3 = true;
						break;
					case 4:
						CamPos4 = true;
						break;
					case 5:
						CamPos5 = true;
						break;

					}
				}
			}
		}
	}




	//Garaj Tam




	public void ClickLevel(int Level){

		// Opens a level only if its Level{n} flag is 1 and a suitable truck is both owned and
		// selected. Levels come in tiers of six: 1–6 accept any truck, 7–12 trucks 2–5, 13–18
		// trucks 3–5, 19–24 trucks 4–5 and 25–30 only truck 5. For example, level 14 with truck 4
		// owned but truck 1 selected fails the selection test and shows YOU_MUST_PİCK3.
		if (PlayerPrefs.GetInt("Level" + Level) == 1) {
			// When this first tier fails its test it shows no message, unlike the later tiers.
			// Levels above 30 match no tier and do nothing.
			if (Level <= 6) {
				if (PlayerPrefs.GetInt ("Truck" + 1 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 2 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 3 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "Purc") == 1) {
					if (PlayerPrefs.GetInt ("Truck" + 1 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 2 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
						OpenScene (Level);
					}
				}
			}

			if (Level > 6 && Level <= 12) {
				// Ownership is tested before selection, so a player who owns no truck of this tier
				// gets the buy message whatever is selected.
				if (PlayerPrefs.GetInt ("Truck" + 2 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 3 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "Purc") == 1) {
					if (PlayerPrefs.GetInt ("Truck" + 2 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
						OpenScene (Level);
					} else {
						MissionsStatus.text = languageSystem.takeData ("YOU_MUST_PİCK2");
						StartCoroutine (CleanStatus ());

					}
				} else {
					MissionsStatus.text = languageSystem.takeData ("YOU_MUST_BUY2");
					StartCoroutine (CleanStatus ());
				}
			}
				
			if (Level > 12 && Level <= 18) {
				if (PlayerPrefs.GetInt ("Truck" + 3 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "Purc") == 1) {
					if (PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
						OpenScene (Level);
					} else {

						MissionsStatus.text = languageSystem.takeData ("YOU_MUST_PİCK3");
						StartCoroutine (CleanStatus ());
					}

				} else {
					MissionsStatus.text = languageSystem.takeData ("YOU_MUST_BUY3");
					StartCoroutine (CleanStatus ());
				}

			}

			if (Level > 18 && Level <= 24) {
				if (PlayerPrefs.GetInt ("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "Purc") == 1) {
					if (PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
						OpenScene (Level);
					} else {

						MissionsStatus.text = languageSystem.takeData ("YOU_MUST_PİCK4");
						StartCoroutine (CleanStatus ());
					}

				} else {
					MissionsStatus.text = languageSystem.takeData ("YOU_MUST_BUY4");
					StartCoroutine (CleanStatus ());
				}

			}
		
			if (Level > 24 && Level <= 30) {
				if (PlayerPrefs.GetInt ("Truck" + 5 + "Purc") == 1) {
					if (PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
						OpenScene (Level);
					} else {
						
						MissionsStatus.text = languageSystem.takeData ("YOU_MUST_PİCK5");
						StartCoroutine (CleanStatus ());

					}

				} else {
					MissionsStatus.text = languageSystem.takeData ("YOU_MUST_BUY5");
					StartCoroutine (CleanStatus ());
				}
			}
		



		}else{
			// A locked level only writes a log entry.
			Debug.Log ("Kapalı");
		}
	}


	public void OpenScene(int level){
		Loading.SetActive (true);
		// Application.LoadLevel takes a build index, so level n opens the scene at build index n,
		// after the loading panel has been shown.
		Application.LoadLevel (level);

	}

	public void ClickLanguage(string LangCode){
		// The saved code is read back by prepareLang, which recolours the buttons and refreshes
		// the texts.
		PlayerPrefs.SetString ("selectedLang",LangCode);

		prepareLang ();

	}

	/// <summary>
	/// Pays VideoMoneyAmount on every call; nothing here limits how often it is called.
	/// </summary>
	public void AddVideoEarnings(){
		MoneySystem.MoneyAddRemove (VideoMoneyAmount);
	}

	private void EarnMoneyControl(){

		// Share buttons follow SharedFace. The video buttons are only recoloured once
		// CountOfWatchVideo reaches 6; below that they keep whatever colour they have.
		if (PlayerPrefs.GetInt ("SharedFace") != 1) {
			FacebookButton1.color = NotPressFace;
			FacebookButton2.color = NotPressFace;
			FacebookButtonI.color = NotPressI;

		} else {
			FacebookButton1.color = PressFace;
			FacebookButton2.color = PressFace;
			FacebookButtonI.color = PressI;

		}
		if (CountOfWatchVideo >= 6) {
			WatchVideoButton.color = PressWatchVideo;
			WatchVideoButtonI.color = PressI;
			
		}

	}

	private void LanguageControl(){
		// FirstEnter tells the first launch apart from later ones. On the first launch truck 1 is
		// granted as owned and selected, and the language comes from the device language, with EN
		// for any other language.
		if (PlayerPrefs.GetInt ("FirstEnter") == 1) {
			prepareLang ();
			RefreshGarageButtons ();
			EarnMoneyControl();

			// Registration is retried on every start until the server call has succeeded once.
			if (PlayerPrefs.GetInt ("kullaniciKaydedildi") != 1) {
				StartCoroutine (KullaniciEkle ());
			}


		} else {
			PlayerPrefs.SetInt ("Truck" + 1 + "isSelected",1);
			PlayerPrefs.SetInt ("Truck" + 1 + "Purc",1);
			// TruckOrder is still 0 here, so the refresh records selectedTruckCode as 1 and sets
			// the BUY label but leaves the price text unchanged.
			RefreshGarageButtons ();



			switch (Application.systemLanguage.ToString ()) {
			case "English":
				PlayerPrefs.SetString ("selectedLang","EN");
				break;
			case "Turkish":
				PlayerPrefs.SetString ("selectedLang","TR");
				break;
			case "French":
				PlayerPrefs.SetString ("selectedLang","FR");
				break;
			case "Russian":
				PlayerPrefs.SetString ("selectedLang","RU");
				break;
			default:
				PlayerPrefs.SetString ("selectedLang","EN");
				break;



			}

			// FirstEnter is written only after the default truck and the language have been saved.
			PlayerPrefs.SetInt ("FirstEnter",1);
			prepareLang ();
			if (PlayerPrefs.GetInt ("kullaniciKaydedildi") != 1) {
				StartCoroutine (KullaniciEkle ());
			}

		}

	}

	private void prepareLang(){

		// Highlights the button for the saved code and dims the other three; any other code
		// highlights English. It ends with ChangeTexts so the labels match the choice.
		switch(PlayerPrefs.GetString("selectedLang")){
		case "EN":
			EngButton.GetComponent<Image>().color = SelectedLangColor;
			TrButton.GetComponent<Image>().color = UnSelectedLangColor;
			FrButton.GetComponent<Image>().color = UnSelectedLangColor;
			RusButton.GetComponent<Image>().color = UnSelectedLangColor;
			break;

		case "TR": 
			EngButton.GetComponent<Image>().color = UnSelectedLangColor;
			TrButton.GetComponent<Image>().color = SelectedLangColor;
			FrButton.GetComponent<Image>().color = UnSelectedLangColor;
			RusButton.GetComponent<Image>().color = UnSelectedLangColor;
			break;

		case "FR":
			EngButton.GetComponent<Image>().color = UnSelectedLangColor;
			TrButton.GetComponent<Image>().color = UnSelectedLangColor;
			FrButton.GetComponent<Image>().color = SelectedLangColor;
			RusButton.GetComponent<Image>().color = UnSelectedLangColor;
			break;

		case "RU":
			EngButton.GetComponent<Image>().color = UnSelectedLangColor;
			TrButton.GetComponent<Image>().color = UnSelectedLangColor;
			FrButton.GetComponent<Image>().color = UnSelectedLangColor;
			RusButton.GetComponent<Image>().color = SelectedLangColor;
			break;

		default:
			EngButton.GetComponent<Image>().color = SelectedLangColor;
			TrButton.GetComponent<Image>().color = UnSelectedLangColor;
			FrButton.GetComponent<Image>().color = UnSelectedLangColor;
			RusButton.GetComponent<Image>().color = UnSelectedLangColor;

			break;

		}
		ChangeTexts ();


	}

	private void LevelControl(){

		// Level keys are 1-based while the array is 0-based, hence the i - 1 index.
		for(var i = 1; i <= Levels.Length; i++){
			if (PlayerPrefs.GetInt ("Level" + i) == 1) {
				completedMissions++;
				Levels [i -1].GetComponent<Image> ().sprite = unlockSprite;
			
				Transform trans = Levels [i - 1].transform;
				// Only direct children are visited, so the label must be an immediate child named
				// Text.
				foreach (Transform tra in trans) {

					if (tra.name == "Text") {
						tra.GetComponent<Text> ().color = LevelTextColor1;

					}

				}
			} else {
				
				Levels [i -1].GetComponent<Image> ().sprite = lockSprite;
				Transform trans = Levels [i -1].transform;
				foreach (Transform tra in trans) {

					if (tra.name == "Text") {
						tra.GetComponent<Text> ().color = LevelTextColor2;

					}

				}
			}



		}
		CompletedMissionsT.text = completedMissions.ToString ();
		// The count is sent only after registration has stored an id.
		if (PlayerPrefs.GetInt ("kullaniciKaydedildi") == 1) {
			StartCoroutine (LevelGuncelle(completedMissions.ToString()));
		}


	}

	/// <summary>
	/// Each call clears both status labels, whichever of them set the message.
	/// </summary>
	IEnumerator CleanStatus(){
		yield return new WaitForSeconds (3.6f);
		MissionsStatus.text = GarageStatus.text = string.Empty;
	}

	IEnumerator LoadFacebookMoney(){
		yield return new WaitForSeconds(0.01f);
		MoneySystem.MoneyAddRemove(FaceMoneyAmount);
		// SharedFace is written before EarnMoneyControl runs, so the share buttons show as used
		// straight away.
		PlayerPrefs.SetInt("SharedFace",1);
		EarnMoneyControl();
		Debug.Log("Para Yüklendi");
	}

	/// <summary>
	/// Fades a panel in 20 steps of 0.05 alpha. Closing lowers alpha from its current value and
	/// deactivates the object once alpha reaches 0. Opening sets alpha to 0, activates the object
	/// and raises alpha to about 1. Each WaitForSeconds resumes no earlier than the next frame, so
	/// a fade lasts at least 20 frames.
	/// </summary>
	private IEnumerator FadeWindow(string type,CanvasGroup canvasGroup){
		if(type == "Close"){
			for(int i = 0;i < 20;i++){
				yield return new WaitForSeconds(0.005f);

				canvasGroup.alpha -= 0.05f;

				if(canvasGroup.alpha <= 0){
					canvasGroup.gameObject.SetActive(false);
				}		
			}
		}else{
			
			canvasGroup.alpha = 0;
			canvasGroup.gameObject.SetActive(true);
			for(int i = 0; i < 20 ;i++){

				yield return new WaitForSeconds(0.01f);

				canvasGroup.alpha += 0.05f;
			}
		}

	}
	private void ChangeTexts(){
		// Texts are refreshed through a LanguageManager on the same object, which must be present.
		gameObject.GetComponent<LanguageManager> ().ChangeTexts ();

	}

	/// <summary>
	/// Stores the text the server returns as the player's id and marks the player as registered;
	/// a failed request leaves both, so the next start tries again.
	/// </summary>
	private IEnumerator KullaniciEkle(){

		WWWForm form = new WWWForm(); //here you create a new form connection
		form.AddField( "action","Giris" );

		string url = "http://www.lorlato.example/sanalchat/Cylatia2.php";
		WWW w = new WWW(url,form); 
		yield return w;

		if (string.IsNullOrEmpty (w.error)) {
			PlayerPrefs.SetString ("id",w.text);
			PlayerPrefs.SetInt ("kullaniciKaydedildi",1);
		}


	}

	/// <summary>
	/// Sends the unlocked-level count together with the stored id; the reply is only logged.
	/// </summary>
	private IEnumerator LevelGuncelle(string LevelX){
		WWWForm form = new WWWForm(); //here you create a new form connection
		form.AddField( "action","LevelUpdate" );
		form.AddField("id",PlayerPrefs.GetString("id"));
		form.AddField("Level",LevelX);

		string url = "http://www.lorlato.example/sanalchat/Cylatia2.php";
		WWW w = new WWW(url,form); 
		yield return w;

		Debug.Log (w.text);


	}

}
