using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public List<GameObject> Trucks = new List<GameObject>();
	public AudioSource HornAudioSorce;
	public RCCUIController HornButton;
	public RCCCarCamera Camera;
	public GameObject Loading;
	public GameObject Pause;
	public GameObject PlayerUI;
	private bool fadeLocked=true;

	void Start () {

		// Key index i maps to list slot i-1, so a value of 1 for "Truck3isSelected" activates
		// Trucks[2] and makes the camera follow it.
		for (int i=0; i<6; i++) {

			if (PlayerPrefs.GetInt ("Truck" + i + "isSelected") == 1) {

				Trucks [i-1].SetActive (true);
				Camera.playerCar = Trucks [i-1].transform;
				ChangeVehicle ();

			}

		}

	}

	/// <summary>
	/// Picks up the horn source from the child named "HornAudio" on the followed car; if no child
	/// has that name, the previous source stays.
	/// </summary>
	public void ChangeVehicle()
	{
		foreach (Transform child in Camera.playerCar)
		{
			if(child.name=="HornAudio")
			{
				HornAudioSorce = child.GetComponent<AudioSource> ();
			}
		}

	}

	public void PauseB(string type)
	{

		if (type == "open") {

			PlayerUI.SetActive (false);
			Pause.SetActive (true);
			// A timeScale of 0 freezes physics and scaled time while the pause panel is open.
			Time.timeScale = 0;

		} else if (type == "resume") {

			PlayerUI.SetActive (true);
			Pause.SetActive (false);
			Time.timeScale = 1;

		} else if (type == "restart") {

			// Every path that loads a scene restores timeScale to 1 first, so the next scene does
			// not start frozen.
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);

		} else {

			Time.timeScale = 1;
			Application.LoadLevel(0);
		}


	}

	void Update () {

		// If player presses to the Horn Button, start Horn Sound properties, if not begin to mute Horn Sound function

		if (HornButton) {

			if (HornButton.pressing) {

				HornAudioSorce.volume=1f;

				if (HornAudioSorce.isPlaying==false) {

					HornAudioSorce.loop = true;
					HornAudioSorce.Play ();
					// fadeLocked false marks the horn as sounding, so releasing the button starts
					// the fade-out.
					fadeLocked = false;

				}

			} else {

				if (fadeLocked==false) {

					StartCoroutine(muteHornAudio());

				}

			}

		}

	}

	public void MainMenuButton()
	{
		Loading.SetActive (true);
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	public void NextButton()
	{
		Loading.SetActive (true);
		Time.timeScale = 1;

		// Scenes 6, 12, 18 and 24 end a tier. Play continues only if a higher truck is selected,
		// otherwise it returns to the menu. For example, after scene 12 it needs Truck3, Truck4 or
		// Truck5. Scene 30 is the last.
		if (Application.loadedLevel == 6) {

			if (PlayerPrefs.GetInt ("Truck" + 2 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}

		}else if (Application.loadedLevel == 12) {

			if (PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}

		}else if (Application.loadedLevel == 18) {

			if (PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}

		}else if (Application.loadedLevel == 24) {

			if (PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}

		}else if (Application.loadedLevel == 30) {
			Application.LoadLevel (0);

		} else {
			Application.LoadLevel (Application.loadedLevel + 1);
		}

		
	}

	/// <summary>
	/// Fades the horn in ten steps of 0.1, about 0.0089 s apart, then stops it and resets the
	/// volume to 1 for the next press.
	/// </summary>
	IEnumerator muteHornAudio()
	{
		for (int i=0; i<10; i=i+1) {

			// Setting fadeLocked back to true before the first wait stops Update from starting
			// further fades while this one runs.
			fadeLocked=true;
			yield return new WaitForSeconds (0.0089f);
			HornAudioSorce.volume -=0.1f;

			if (i == 9) {
				HornAudioSorce.loop = false;
				HornAudioSorce.Stop ();
				HornAudioSorce.volume=1f;

			}

		}

	}

}
