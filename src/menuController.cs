/*
 * Switches among the vehicle, upgrade and level screens and starts the game scenes. Awake loads
 * settings and hides all three screens. It then opens the upgrade screen when
 * PlayerPrefsManager.fromGameScreen is 1, or the vehicle screen otherwise. OpenScreen hides them
 * all, runs the target's Init before activating it, and resyncs the sound button. The class also
 * owns the 0/1 sound flag that SoundMenuManager checks before playing anything.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour {

	int coins;
	int sound;
	int levelsQty;

	public GameObject panelTop;
	public GameObject vehicleScreen;
	public GameObject levelScreen;
	public GameObject upgradeScreen;
	public GameObject gameLoadScreen;

	public GameObject soundOff;



	void Awake () {
		LoadSettings ();
		ScreensSetActive (false);

		if (PlayerPrefsManager.instance.fromGameScreen == 1) {
			upgradeScreen.SetActive (true);
		} else {
			vehicleScreen.SetActive (true);
		}
	}

	// Use this for initialization
	void Start () {
		SetSoundButtons();
		SoundMenuManager.instance.StartMusic ();
	}

	void SetSoundButtons(){
		// A value of 1 means sound on, so the "off" overlay is hidden.
		if (sound == 1) {
			soundOff.SetActive (false);
		} else {
			soundOff.SetActive (true);
		}
	}

	public void ToggleSound(){
		if(sound == 0){
			// SaveSettings stores the new flag in PlayerPrefsManager before StartMusic, which
			// reads it from there.
			sound = 1;
			soundOff.SetActive (false);
			SaveSettings ();
			SoundMenuManager.instance.StartMusic ();
		}
		else{
			sound = 0;
			soundOff.SetActive (true);
			SaveSettings ();
			SoundMenuManager.instance.StopMusic ();
		}
	}


	public void OpenScreen(string screen){
		ScreensSetActive (false);

		if(screen.Equals("vehicleScreen")){
			// Init runs before activation. On a screen's first activation its Start then calls
			// Init again.
			vehicleScreen.GetComponent<VehicleScreen> ().Init ();
			vehicleScreen.SetActive(true);
		}
		if(screen.Equals("upgradeScreen")){
			upgradeScreen.GetComponent<UpgradeScreen> ().Init ();
			upgradeScreen.SetActive(true);
		}
		if(screen.Equals("levelScreen")){
			levelScreen.GetComponent<LevelScreen> ().Init ();
			levelScreen.SetActive(true);
		}


		// Resyncs the sound button with the current flag each time a screen is opened.
		SetSoundButtons ();
	}

	void ScreensSetActive(bool active){
		vehicleScreen.SetActive (active);
		upgradeScreen.SetActive (active);	
		levelScreen.SetActive (active);
	}



	public void LoadMultiplayer(){
		ScreensSetActive (false);
		// Hides the menu and shows the loading panel before the scene load begins.
		panelTop.SetActive (false);
		gameLoadScreen.SetActive (true);
		SceneManager.LoadScene("Multiplayer");
	}

	public void LoadGameRunning(){		
		ScreensSetActive (false);
		panelTop.SetActive (false);
		gameLoadScreen.SetActive (true);
		SceneManager.LoadScene("GameRunning");
	}

	void LoadSettings(){
		PlayerPrefsManager.instance.Load();
		coins = PlayerPrefsManager.instance.coins;
		sound = PlayerPrefsManager.instance.sound;
		levelsQty = PlayerPrefsManager.instance.levelsQty;
	}

	void SaveSettings(){
		PlayerPrefsManager.instance.coins = coins;
		PlayerPrefsManager.instance.sound = sound;
		PlayerPrefsManager.instance.Save();
	}

}
