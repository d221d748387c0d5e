/*
 * Runs the level-select menu. It loads the selected level, coins, lock flags and star counts from
 * PlayerPrefsManager. It shows the chosen level's record or unlock price and its stars, and either
 * sells an unlock or starts the game. Init has to run before any click handler because it
 * allocates the arrays and loads state; Start calls it, and MenuController.OpenScreen calls it
 * again. SetLevelInfo is the central refresh: it highlights the selection, fixes price and scroll
 * position, redraws the locks, points the Google leaderboard at the level and saves. Only the lock
 * just past the count of unlocked levels can be bought; the others are greyed out and ignored by
 * ClickNext.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class LevelScreen : MonoBehaviour {

	GameObject menuController;

	string levelselection;
	string vehicleselection;
	int coins;
	int levelsQty;
	public string[] levelNames;

	public GameObject unlockWindow;
	public GameObject unlockButton;
	public GameObject needMoneyText;

	public Text coinsText;
	public Text levelNameText;
	public Text bestRecordText;
	public Text priceUnlockText;

	float bestRecord;
	int scrollPrevLevelNumber = 99;

	float[] record;
	string[] recordString;
	int[] levelLocked;
	int[] locksDisabled;
	int[] levelStars;

	public GameObject[] lockImages;
	public GameObject[] borderImages;
	public GameObject[] selectionImages;

	int lockedTemp;
	int levelPrice;
	int levelStarsTemp;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject star4;
	public GameObject star5;

	public GameObject[] levelImages;

	int levelNumber;

	public ScrollRect scrollRect;
	public GameObject scrollContent;
	int scrollLevelNumber;

	bool needCannon;

	float initScrollPos;

	bool escapeDown;



	void Awake () {
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () {
		Init ();
	}

	public void Init(){
		menuController = GameObject.Find("MenuController");

		levelsQty = PlayerPrefsManager.instance.levelsQty;
		// LoadSettings next replaces levelLocked and levelStars with the arrays from
		// PlayerPrefsManager. record, recordString and locksDisabled keep these sizes.
		record = new float[levelsQty];
		recordString = new string[levelsQty];
		levelLocked = new int[levelsQty];
		locksDisabled = new int[levelsQty];
		levelStars = new int[levelsQty];
		LoadSettings();

		SetScrollContentSize ();

		SoundMenuManager.instance.StartMusic();

		unlockWindow.SetActive (false);

		SetLevelInfo();
		// Must follow SetLevelInfo, which sets initScrollPos for the loaded selection.
		SetScrollPos ();


		// A zero amount plays no cash sound; it only refreshes the coin label and saves.
		AddCoins(0);

		// Restores normal time speed for the menu.
		Time.timeScale = 1f;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("escape")) {
			escapeDown = true;
		}
		// Acts on release, and only after a press was seen, so each press triggers ClickBack once.
		if (Input.GetKeyUp ("escape") && escapeDown) {
			escapeDown = false;
			ClickBack ();
		}

	}

	public void ClickLevel(string levelName){
		// Clicking the level that is already selected acts as Next.
		if (!levelName.Equals (levelselection)) {
			SoundMenuManager.instance.PlayClick();
			levelselection = levelName;
			SetLevelInfo ();
		} else {
			ClickNext ();
		}
	}

	void SetScrollContentSize(){
		int childQty = 0;
		for(int i = 0; i < scrollContent.GetComponent<Transform>().childCount; i++){
			if(scrollContent.GetComponent<Transform>().GetChild(i).gameObject.activeSelf){
				childQty++;
			}
		}
		// Levels sit in two rows, so the column count is childQty/2 rounded up. For example, 7
		// active children give 3+1=4 columns; 12 give 6 columns and a width of 6*200+40+6*30=1420.
		int columns = childQty / 2 + childQty % 2;
		scrollContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (columns * 200 + 40 + columns * 30, 370);
	}

	void SetScrollPos(){
		scrollRect.horizontalNormalizedPosition = initScrollPos;
	}

	void SetLevelInfo(){

		SetSelectionImages ();

		// levelIndex indexes levelLocked and levelStars, so this order must match levelNames.
		// An unknown name uses index 0 but keeps the previous price, cannon flag and scroll
		// position.
		int levelIndex = 0;
		if (levelselection.Equals ("Mountain1")) {
			levelIndex = 0;
			levelPrice = 0;
			needCannon = false;
			initScrollPos = 0f;
		} else if (levelselection.Equals ("Mountain2")) {
			levelIndex = 1;
			levelPrice = 2000;
			needCannon = false;
			initScrollPos = 0.2f;
		} else if (levelselection.Equals ("Mountain3")) {
			levelIndex = 2;
			levelPrice = 5000;
			needCannon = false;
			initScrollPos = 0.5f;
		} else if (levelselection.Equals ("Desert1")) {
			levelIndex = 3;
			levelPrice = 10000;
			needCannon = false;
			initScrollPos = 0.8f;
		} else if (levelselection.Equals ("Desert2")) {
			levelIndex = 4;
			levelPrice = 16000;
			needCannon = false;
			initScrollPos = 1f;
		} else if (levelselection.Equals ("Desert3")) {
			levelIndex = 5;
			levelPrice = 35000;
			needCannon = false;
			initScrollPos = 1f;
		} else if (levelselection.Equals ("Snow1")) {
			levelIndex = 6;
			levelPrice = 70000;
			needCannon = false;
			initScrollPos = 0f;
		} else if (levelselection.Equals ("Snow2")) {
			levelIndex = 7;
			levelPrice = 120000;
			needCannon = false;
			initScrollPos = 0.2f;
		} else if (levelselection.Equals ("Snow3")) {
			levelIndex = 8;
			levelPrice = 180000;
			needCannon = false;
			initScrollPos = 0.5f;
		} else if (levelselection.Equals ("Grand Canyon1")) {
			levelIndex = 9;
			levelPrice = 260000;
			needCannon = true;
			initScrollPos = 0.8f;
		} else if (levelselection.Equals ("Grand Canyon2")) {
			levelIndex = 10;
			levelPrice = 320000;
			needCannon = true;
			initScrollPos = 1f;
		} else if (levelselection.Equals ("Grand Canyon3")) {
			levelIndex = 11;
			levelPrice = 450000;
			needCannon = true;
			initScrollPos = 1f;
		}

		// Reads the values for the chosen level: locked flag 1 means locked, and the star count is
		// expected in 0-5.
		lockedTemp = levelLocked [levelIndex];
		levelStarsTemp = levelStars [levelIndex];

		// An unlocked level shows its best distance; a locked one shows its price.
		if (lockedTemp == 0) {
			SetRecordText ();
		} else {
			bestRecordText.text = "Unlock price: " + levelPrice;
		}
		levelNameText.text = levelselection;
		levelNumber = PlayerPrefsManager.instance.GetLevelNumber (levelselection);

		SetLockImages ();
		SetDisabledLocks ();


		// All five stars are hidden first and then the first N are shown. Any count outside 1-5
		// leaves all of them hidden.
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		star4.SetActive(false);
		star5.SetActive(false);
		if (levelStarsTemp == 1) {
			star1.SetActive(true);
		} else if(levelStarsTemp == 2)
		{
			star1.SetActive(true);
			star2.SetActive(true);
		}else if(levelStarsTemp == 3)
		{
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
		}else if(levelStarsTemp == 4)
		{
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			star4.SetActive(true);
		}else if(levelStarsTemp == 5)
		{
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			star4.SetActive(true);
			star5.SetActive(true);
		}

		// Keeps the Google leaderboard in step with the selection. This needs a GooglePGames
		// instance to exist in the scene.
		GooglePGames.Instance ().SetLeaderboardId (levelselection);

		SaveSettings ();
	}

	void SetSelectionImages(){
		for (int i = 0; i < levelsQty; i++) {
			// selectionImages, lockImages and levelNames are indexed in the same order, up to
			// levelsQty.
			if (levelselection == levelNames [i]) {
				selectionImages [i].SetActive (true);
			} else {
				selectionImages [i].SetActive (false);
			}
		}
	}

	void SetLockImages(){
		for(int i = 0; i < levelsQty; i++){
			if(levelLocked[i] == 1){
				lockImages[i].SetActive(true);
			}
			else{
				lockImages[i].SetActive(false);
			}
		}
	}

	void SetDisabledLocks(){
		int count = 0;
		// The first lock's current colour is taken as the normal colour before the loop repaints
		// any images.
		Color lockColor = lockImages [0].GetComponent<Image> ().color;
		for(int i = 0; i < levelsQty; i++){
			if(levelLocked[i] == 0){
				count++;
			}
		}

		for (int i = 0; i < levelsQty; i++) {
			// This uses count, not positions. For example, with 12 levels and indices 0-2
			// unlocked, count is 3, so locks 0-3 stay normal and buyable, while 4-11 are greyed
			// out with locksDisabled set to 1.
			if (i <= count) {
				lockImages [i].GetComponent<Image> ().color = lockColor;
				locksDisabled [i] = 0;
			} else {
				lockImages [i].GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1f);
				locksDisabled [i] = 1;
			}
		}
	}

	void SendAnalyticsUnlock(){
		// The event name is "Unlock" followed by the level name, for example UnlockDesert1.
		string unlockLevelName = "Unlock" + levelselection;
		var eventData = new Dictionary<string,object> { { "countStart", PlayerPrefsManager.instance.countStart } };
		Analytics.CustomEvent(unlockLevelName, eventData);
	}

	public void DevBuyCoins(){
		AddCoins (1000);
	}

	/// <summary>
	/// A negative amount spends coins, as UnlockYes does.
	/// </summary>
	void AddCoins(int amount){
		if (amount != 0) {
			SoundMenuManager.instance.PlayCash ();
		}
		coins += amount;
		coinsText.text = coins + string.Empty;

		SaveSettings ();
	}

	void SetRecordText(){
		// Read straight from PlayerPrefs under "bestRecord" plus the level name; if that key is
		// missing, GetFloat gives 0. A stored 123.46 is shown as "123.5m".
		float record = PlayerPrefs.GetFloat ("bestRecord" + levelselection);
		bestRecordText.text = "My record: " + Math.Round (record, 1) +"m/" + PlayerPrefsManager.instance.GetLevelMeters(levelselection) + "m";
	}

	public void LoginDev(){
		GooglePGames.Instance ().LogIn();
	}

	public void ClickLeaderboard(){
		LoadSettings ();
		// Reloads settings first so a login saved by GooglePGames.LogIn is seen.
		if(PlayerPrefsManager.instance.loggedIn){
			GooglePGames.Instance ().OnShowLeaderBoard();
		}
	}

	public void UnlockYes(){
		SoundMenuManager.instance.PlayClick ();

		// With too few coins nothing is bought and the window just closes; ClickNext already hides
		// the buy button in that case.
		if (coins >= levelPrice) {
			for (int i = 0; i < levelsQty; i++) {
				if (levelselection.Equals (levelNames [i])) {
					levelLocked [i] = 0;
				}
			}

			// AddCoins saves, then SetLevelInfo redraws the unlocked state and saves again.
			AddCoins (-levelPrice);
			SetLevelInfo ();
		}
		unlockWindow.SetActive (false);
	}

	public void UnlockCancel(){
		SoundMenuManager.instance.PlayClick ();
		unlockWindow.SetActive (false);
	}

	public void ClickBack(){
		SoundMenuManager.instance.PlayClick ();
		SaveSettings ();
		menuController.GetComponent<MenuController>().OpenScreen("upgradeScreen");
	}

	public void ClickNext(){
		SoundMenuManager.instance.PlayClick ();

		// Greyed-out locks ignore the click entirely. The index comes from PlayerPrefsManager
		// rather than from levelIndex.
		if (locksDisabled [PlayerPrefsManager.instance.GetLevelNumber (levelselection)] == 0) {
			// lockedTemp holds the value from the last SetLevelInfo call.
			if (lockedTemp == 1) {
				unlockWindow.SetActive (true);
				// Shows the need-money message in place of the price and buy button.
				if (coins < levelPrice) {
					priceUnlockText.text = string.Empty;
					unlockButton.SetActive (false);
					needMoneyText.SetActive (true);
				} else {
					priceUnlockText.text = "Price: " + levelPrice;
					unlockButton.SetActive (true);
					needMoneyText.SetActive (false);
				}
			} else {
				// Saves before the scene load so the game scene reads the current selection and
				// coins.
				SaveSettings ();	
				SoundMenuManager.instance.StopMusic ();	
				SetGearMaterial ();
				menuController.GetComponent<MenuController>().LoadGameRunning();
			}
		}
	}

	void SetGearMaterial(){
	}

	void LoadSettings(){
		PlayerPrefsManager.instance.Load();
		levelselection = PlayerPrefsManager.instance.levelselection;
		vehicleselection = PlayerPrefsManager.instance.vehicleselection;
		levelNames = PlayerPrefsManager.instance.levelNames;
		coins = PlayerPrefsManager.instance.coins;
		bestRecord = PlayerPrefsManager.instance.bestRecord;
		levelLocked = PlayerPrefsManager.instance.levelLocked;
		levelStars = PlayerPrefsManager.instance.GetLevelStars ();
	}

	void SaveSettings(){
		PlayerPrefsManager.instance.levelselection = levelselection;
		// Zero makes MenuController.Awake open the vehicle screen on the next menu load instead of
		// the upgrade screen.
		PlayerPrefsManager.instance.fromGameScreen = 0;
		PlayerPrefsManager.instance.coins = coins;
		PlayerPrefsManager.instance.levelLocked = levelLocked;
		PlayerPrefsManager.instance.Save();
	}

}
