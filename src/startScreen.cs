/*
 * Title screen that shows the coin count, opens the single-player menu or the multiplayer scene,
 * and confirms before quitting. Init loads coins and displays them. Releasing escape or calling
 * ClickBack opens the exit window. Exit then quits or hides it.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {

	GameObject menuController;
	int coins;

	public GameObject exitWindow;

	public UnityEngine.UI.Text coinsText;
	bool escapeDown;

	void Start () {
		Init ();
	}

	public void Init(){
		menuController = GameObject.Find("MenuController");
		exitWindow.SetActive (false);
		LoadSettings ();

		// A zero amount only refreshes the coin label, with no sound.
		AddCoins (0);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("escape")) {
			escapeDown = true;
		}
		// escapeDown stays true after the first press, since nothing here clears it.
		if (Input.GetKeyUp ("escape") && escapeDown) {
			AreYouSureExit ();
		}
	}

	void AddCoins(int amount){
		if (amount != 0) {
			SoundMenuManager.instance.PlayCash ();
		}
		coins += amount;
		coinsText.text = coins + string.Empty;
	}

	public void ClickSingle(){
		SoundMenuManager.instance.PlayClick ();
		menuController.GetComponent<MenuController>().OpenScreen("vehicleScreen");
	}

	public void ClickMulti(){
		SoundMenuManager.instance.PlayClick ();
		menuController.GetComponent<MenuController>().LoadMultiplayer();
	}

	public void ClickBack(){		
		AreYouSureExit ();
	}

	public void AreYouSureExit(){
		SoundMenuManager.instance.PlayClick ();
		exitWindow.SetActive (true);
	}

	public void Exit(bool yes){
		if (yes) {
			// Stores the music position before quitting.
			SoundMenuManager.instance.StopMusic ();
			Application.Quit ();
		}else
		{
			exitWindow.SetActive(false);
		}
	}


	void LoadSettings(){
		PlayerPrefsManager.instance.Load();
		coins = PlayerPrefsManager.instance.coins;
	}
}
