/*
 * Runs the menu screen where the player spends coins on four upgrade tracks (speed, tires, weight
 * and power) for the selected vehicle, each capped at level 7. Init loads levels, coins and ad
 * state from PlayerPrefsManager. It then derives per-vehicle prices and level bars and decides
 * whether to offer the rewarded-video bonus. Opening an upgrade window stores upgradeType, and
 * PlusUpgrade, MinusUpgrade and SetAllUpgrades then act on that type. Every change is written back
 * through PlayerPrefsManager, and the tires level also sets the friction of the assigned physics
 * material.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class UpgradeScreen : MonoBehaviour 
{
	GameObject menuController;

	/// <summary>
	/// Loaded from PlayerPrefsManager. SetPrices and SetGearMaterial match it against seven vehicle
	/// names, and a name outside that set leaves prices and friction unchanged.
	/// </summary>
	string vehicleselection;
	/// <summary>
	/// Loaded counter that CheckBonusAvailable tests: the bonus is offered only when it is a
	/// multiple of 3.
	/// </summary>
	int countFinish;

	public Text coinsText;
	public Text headerText;

	int vehiclesQty;

	public int coins;

    /// <summary>
    /// Default reward, overwritten by CheckBonusAvailable only when the screen was reached from the
    /// game screen.
    /// </summary>
    int bonusCoins = 100;

	public GameObject upgradeWindow;

	public GameObject bonusWindow;
	public Text bonusCoinsText;

    public Text windowHeaderText;
    public Text windowDescriptionText;
	public Text windowPriceText;

	public GameObject upgradeButton;

	public PhysicsMaterial2D gearMaterial;

	int price_speed;
	int price_tires;
	int price_weight;
	int price_power;

	int speedLevel;
	int tiresLevel;
	int weightLevel;
	int powerLevel;

	public GameObject[] speedBars;
	public GameObject[] tiresBars;
	public GameObject[] weightBars;
	public GameObject[] powerBars;

	public Text price_speedText;
	public Text price_tiresText;
	public Text price_weightText;
	public Text price_powerText;

	/// <summary>
	/// Set by OpenUpgradeWindow to "speed", "tires", "weight" or "power". It is null until a window
	/// has been opened, so the Plus, Minus and SetAll methods need that call first.
	/// </summary>
	string upgradeType;
    int colorselection;

    bool escapeDown;

	string gameId = "YOUR_UNITY_ADS_GAME_ID";

	public  GameObject bonusButton;
	public  Text bonusButtonText;
	bool adAllowed;
	public  GameObject bonusGlow;

    void Start()
	{
		Init();
	}

	/// <summary>
	/// LoadSettings must run before SetPrices and SetBars, which read the loaded vehicle and
	/// levels. CheckBonusAvailable in turn needs the prices just computed.
	/// </summary>
	public void Init()
	{
		menuController = GameObject.Find("MenuController");

		LoadSettings();

		coinsText.text = "" + coins;
		headerText.text = "UPGRADE " + vehicleselection;

		upgradeWindow.SetActive (false);
		bonusWindow.SetActive (false);

		SetPrices ();
		SetBars ();

		gameId = "YOUR_UNITY_ADS_GAME_ID";
		Advertisement.Initialize(gameId, false);

		CheckBonusAvailable();

        SaveSettings();
	}

    /// <summary>
    /// Back fires on release of Escape, and only after the press was seen here, so a key still held
    /// from another screen does not trigger it.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown("escape"))
        {
            escapeDown = true;
        }
        if(Input.GetKeyUp("escape") && escapeDown == true)
        {
            escapeDown = false;
            ClickBack();
        }
    }

	void CheckBonusAvailable()
	{
		if (PlayerPrefsManager.instance.fromGameScreen == 1)
        {
            // The bonus is 1.2 times the integer average of the four prices. Example: 80 + 140 +
            // 80 + 135 = 435, 435 / 4 = 108, and 108 * 1.2 = 129.6, which is cast to 129.
            bonusCoins = (int)((price_weight + price_speed + price_tires + price_power) / 4 * 1.2f);
            bonusButtonText.text = "GET" + "\n" + bonusCoins + "\n" + "COINS";

            // Clearing adAllowed right away means the next SaveSettings stores it as false, so the
            // offer is not repeated on a later visit.
            if (countFinish % 3 == 0 && adAllowed == true)
            {
                bonusButton.GetComponent<Button>().interactable = true;
                bonusButtonText.color = new Color(bonusButtonText.color.r, bonusButtonText.color.g, bonusButtonText.color.b, 1);

                bonusGlow.SetActive(true);

                adAllowed = false;
            }
            else
            {
                bonusButton.GetComponent<Button>().interactable = false;
                bonusButtonText.color = new Color(bonusButtonText.color.r, bonusButtonText.color.g, bonusButtonText.color.b, 0.3f);

                bonusGlow.SetActive(false);
            }
        }
        else
        {
            bonusButton.GetComponent<Button>().interactable = false;
            bonusButtonText.color = new Color(bonusButtonText.color.r, bonusButtonText.color.g, bonusButtonText.color.b, 0.3f);

            bonusGlow.SetActive(false);
        }
	}

	/// <summary>
	/// Looks up the price and level for the given type, then shows one of three states: maxed,
	/// unaffordable, or buyable with price and description.
	/// </summary>
	public void OpenUpgradeWindow(string type)
	{
		
		SoundMenuManager.instance.PlayClick ();

		upgradeType = type;

		upgradeWindow.SetActive (true);
        windowHeaderText.text = "Upgrade " + upgradeType;

		int price = 0;
		int upgradeLevel = 0;

		if(upgradeType.Equals("speed"))
		{
			price = price_speed;
			upgradeLevel = speedLevel;
		}
		else if(upgradeType.Equals("tires"))
		{
			price = price_tires;
			upgradeLevel = tiresLevel;
		}
		else if(upgradeType.Equals("weight"))
		{
			price = price_weight;
			upgradeLevel = weightLevel;
		}
		else if(upgradeType.Equals("power"))
		{
			price = price_power;
			upgradeLevel = powerLevel;
		}

        // Level 7 matches the seven bars per track in SetBars. The cap is checked before
        // affordability, so a maxed track never shows a price.
        if (upgradeLevel >= 7)
        {
            upgradeButton.SetActive(false);
            windowPriceText.text = "";

            windowDescriptionText.text = "Upgrade is maximum";
        }
        else if(price > coins)
		{
			upgradeButton.SetActive(false);
			windowPriceText.text = "";

            windowDescriptionText.text = "You need more coins";
        }
		else
		{
			upgradeButton.SetActive(true);
			windowPriceText.text = "PRICE: " + price;

			if(upgradeType.Equals("speed"))
			{
                windowDescriptionText.text = "Faster bike!";
            }
			else if(upgradeType.Equals("tires"))
			{
                windowDescriptionText.text = "Better traction for tires!";
            }
			else if(upgradeType.Equals("weight"))
			{
                windowDescriptionText.text = "Lighter bike!";
            }
			else if(upgradeType.Equals("power"))
			{
                windowDescriptionText.text = "More torque for rear wheel!";
            }
		}
	}

	public void CloseUpgradeWindow()
	{
		upgradeWindow.SetActive (false);
	}

	/// <summary>
	/// Relies on OpenUpgradeWindow having hidden the button when the track is maxed or
	/// unaffordable. It charges the current price, saves, and recomputes prices so the next level
	/// costs more. Example: Jobo speed level 2 costs 80 + 2 * 60 = 200, and level 3 then costs 260.
	/// </summary>
	public void PlusUpgrade()
	{
		SoundMenuManager.instance.PlayClick ();

		if(upgradeType.Equals("speed"))
		{
			speedLevel++;
			coins -= price_speed;
		}
		else if(upgradeType.Equals("tires"))
		{
			tiresLevel++;
			coins -= price_tires;
		}
		else if(upgradeType.Equals("weight"))
		{
			weightLevel++;
			coins -= price_weight;
		}
		else if(upgradeType.Equals("power"))
		{
			powerLevel++;
			coins -= price_power;
		}

		coinsText.text = "" + coins;

		SaveUpgrades ();
		SaveSettings ();

		upgradeWindow.SetActive (false);

		SetPrices ();
		SetBars ();
		SendAnalyticsUpgrade ();
	}

	/// <summary>
	/// Lowers the current track by one, never below 0. Coins are not changed.
	/// </summary>
	public void MinusUpgrade()
	{
		SoundMenuManager.instance.PlayClick ();

		if(upgradeType.Equals("speed"))
		{
			if(speedLevel > 0)
				speedLevel--;
		}
		else if(upgradeType.Equals("tires"))
		{
			if(tiresLevel > 0)
				tiresLevel--;
		}
		else if(upgradeType.Equals("weight"))
		{
			if(weightLevel > 0)
				weightLevel--;
		}
		else if(upgradeType.Equals("power"))
		{
			if(powerLevel > 0)
				powerLevel--;
		}

		SaveUpgrades ();
		SaveSettings ();

		upgradeWindow.SetActive (false);

		SetPrices ();
		SetBars ();
	}

	void SendAnalyticsUpgrade()
	{
		var eventName = "Upgrade";
		var options = new Dictionary<string, object> {
			{ "vehicle", vehicleselection },
			{ "upgradeType", upgradeType }
		};
		Analytics.CustomEvent(eventName, options);
	}

	void SendAnalyticsBonusVideo()
	{
		var eventName = "StartBonusVideo";
		var options = new Dictionary<string, object> {
			{ "vehicle", vehicleselection }
		};
		Analytics.CustomEvent(eventName, options);
	}

	/// <summary>
	/// Sets the current track's level directly with no coin change. SetBars expects the result to
	/// lie from 0 to 7.
	/// </summary>
	public void SetAllUpgrades(int amount)
	{
		if(upgradeType.Equals("speed"))
		{
			speedLevel = amount;
		}
		else if(upgradeType.Equals("tires"))
		{
			tiresLevel = amount;
		}
		else if(upgradeType.Equals("weight"))
		{
			weightLevel = amount;
		}
		else if(upgradeType.Equals("power"))
		{
			powerLevel = amount;
		}

		SaveUpgrades ();

		upgradeWindow.SetActive (false);

		SetPrices ();
		SetBars ();
	}

	/// <summary>
	/// Clears all seven bars of each track, then lights the first N bars for level N. Each array
	/// needs at least 7 entries.
	/// </summary>
	void SetBars()
	{
		for (int i = 0; i < 7; i++) 
		{
			speedBars [i].SetActive (false);
			tiresBars [i].SetActive (false);
			weightBars [i].SetActive (false);
			powerBars [i].SetActive (false);
		}

		for (int i = 0; i < speedLevel; i++) 
		{
			speedBars [i].SetActive (true);
		}

		for (int i = 0; i < tiresLevel; i++) 
		{
			tiresBars [i].SetActive (true);
		}

		for (int i = 0; i < weightLevel; i++) 
		{
			weightBars [i].SetActive (true);
		}

		for (int i = 0; i < powerLevel; i++) 
		{
			powerBars [i].SetActive (true);
		}
	}

	/// <summary>
	/// Each price is a per-vehicle base plus the level times a per-vehicle step, with speed and
	/// tires using a larger step than weight and power. Example: Vintage at tires level 3 costs 180
	/// + 3 * 150 = 630.
	/// </summary>
	void SetPrices()
	{
		if(vehicleselection.Equals("Jobo"))
		{
			price_speed = 80 + speedLevel * 60;
			price_tires = 80 + tiresLevel * 60;
			price_weight = 80 + weightLevel * 55;
			price_power = 80 + powerLevel * 55;
		}
		else if(vehicleselection.Equals("Vintage"))
		{
			price_speed = 180 + speedLevel * 150;
			price_tires = 180 + tiresLevel * 150;
			price_weight = 180 + weightLevel * 140;
			price_power = 180 + powerLevel * 140;
		}
		else if(vehicleselection.Equals("City"))
		{
			price_speed = 360 + speedLevel * 300;
			price_tires = 360 + tiresLevel * 300;
			price_weight = 360 + weightLevel * 290;
			price_power = 360 + powerLevel * 290;
		}
		else if(vehicleselection.Equals("Hybrid"))
		{
			price_speed = 720 + speedLevel * 600;
			price_tires = 720 + tiresLevel * 600;
			price_weight = 720 + weightLevel * 580;
			price_power = 720 + powerLevel * 580;
		}
		else if(vehicleselection.Equals("Ultimate"))
		{
			price_speed = 1500 + speedLevel * 1200;
			price_tires = 1500 + tiresLevel * 1200;
			price_weight = 1500 + weightLevel * 1100;
			price_power = 1500 + powerLevel * 1100;
		}
		else if(vehicleselection.Equals("Ultra"))
		{
			price_speed = 3000 + speedLevel * 2400;
			price_tires = 3000 + tiresLevel * 2400;
			price_weight = 3000 + weightLevel * 2300;
			price_power = 3000 + powerLevel * 2300;
		}
		else if(vehicleselection.Equals("Fatbike"))
		{
			price_speed = 4500 + speedLevel * 3100;
			price_tires = 4500 + tiresLevel * 3100;
			price_weight = 4500 + weightLevel * 3000;
			price_power = 4500 + powerLevel * 3000;
		}

		price_speedText.text = "PRICE: " + price_speed;
		price_tiresText.text = "PRICE: " + price_tires;
		price_weightText.text = "PRICE: " + price_weight;
		price_powerText.text = "PRICE: " + price_power;
	}

	public void DevBuyCoins()
	{
		AddCoins (10000);
	}

	/// <summary>
	/// A zero amount skips the cash sound, and negative amounts subtract. Saving at once keeps the
	/// balance if the screen is left.
	/// </summary>
	void AddCoins(int amount)
	{
		if(amount != 0)
			SoundMenuManager.instance.PlayCash ();

		coins += amount;

        coinsText.text = coins + "";

        SaveSettings();
	}

    /// <summary>
    /// Stores the color index and persists it together with the upgrade levels.
    /// </summary>
    public void ClickColor(int color)
    {
        colorselection = color;
        SaveUpgrades();
    }

	public void ClickBonus()
	{
		SoundMenuManager.instance.PlayClick ();
		OpenBonusWindow ();
	}

	void OpenBonusWindow()
	{
		SoundMenuManager.instance.PlayClick ();

		bonusCoinsText.text = "Watch video and get " + "\n" + bonusCoins + " coins!";
		bonusWindow.SetActive (true);
	}

	public void CloseBonusWindow()
	{
		SoundMenuManager.instance.PlayClick();

		bonusWindow.SetActive (false);
	}

	public void ClickShowAd()
	{
		bonusWindow.SetActive (false);
		ShowAd("rewardedVideo");
	}

	/// <summary>
	/// The analytics event is sent before the readiness check, so it is logged even if no ad plays.
	/// When the zone is not ready, nothing else happens.
	/// </summary>
	public void ShowAd (string zone = "rewardedVideo") 
	{
		SendAnalyticsBonusVideo ();

		ShowOptions options = new ShowOptions {resultCallback = AdCallbackHandler};

		if (Advertisement.IsReady(zone)) 
		{
			Advertisement.Show(zone, options);
		} 
	}

	/// <summary>
	/// Only a finished video pays out. It disables the button and glow and clears adAllowed before
	/// AddCoins, whose save then stores the cleared flag. Skipped and failed results change
	/// nothing.
	/// </summary>
	void AdCallbackHandler(ShowResult result)
	{
		switch(result)
		{
		case ShowResult.Finished:

			bonusButton.GetComponent<Button>().interactable = false;
			bonusButtonText.color = new Color(bonusButtonText.color.r, bonusButtonText.color.g, bonusButtonText.color.b, 0.3f);
			bonusButton.GetComponent<EffectAlpha> ().enabled = false;
			bonusGlow.SetActive (false);
			adAllowed = false;
		
			AddCoins(bonusCoins);

			break;

		case ShowResult.Skipped:
			break;

		case ShowResult.Failed:
			break;
		}
	}

	public void ClickBack()
	{
		SoundMenuManager.instance.PlayClick();
		// Saves before switching, so the next screen's LoadSettings reads the current coins.
		SaveSettings();
		menuController.GetComponent<MenuController>().OpenScreen("vehicleScreen");
	}

	public void ClickNext()
	{
		SoundMenuManager.instance.PlayClick();
		// Applies friction for the current tires level before the level screen opens.
		SetGearMaterial ();
		SaveSettings();
		menuController.GetComponent<MenuController>().OpenScreen("levelScreen");
	}

	/// <summary>
	/// Friction is a per-vehicle base plus the tires level times a per-vehicle step. Example: Jobo
	/// at tires level 7 gives 0.1 + 7 * 0.038 = 0.366. The assigned material is changed in place.
	/// </summary>
	void SetGearMaterial()
	{
		if(vehicleselection.Equals("Jobo"))
		{
			gearMaterial.friction = 0.1f + (tiresLevel * 0.038f);
		}
		if(vehicleselection.Equals("Vintage"))
		{
			gearMaterial.friction = 0.08f + (tiresLevel * 0.035f);
		}
		if(vehicleselection.Equals("City"))
		{
			gearMaterial.friction = 0.07f + (tiresLevel * 0.035f);
		}
		if(vehicleselection.Equals("Hybrid"))
		{
			gearMaterial.friction = 0.08f + (tiresLevel * 0.035f);
		}
		if(vehicleselection.Equals("Ultimate"))
		{
			gearMaterial.friction = 0.08f + (tiresLevel * 0.045f);
		}
		if(vehicleselection.Equals("Ultra"))
		{
			gearMaterial.friction = 0.09f + (tiresLevel * 0.045f);
		}
		if(vehicleselection.Equals("Fatbike"))
		{
			gearMaterial.friction = 0.11f + (tiresLevel * 0.055f);
		}
	}

	/// <summary>
	/// Pushes levels and color into PlayerPrefsManager and stores them, then refreshes friction so
	/// it follows every level change.
	/// </summary>
	void SaveUpgrades()
	{
		PlayerPrefsManager.instance.speedLevel = speedLevel;
		PlayerPrefsManager.instance.tiresLevel = tiresLevel;
		PlayerPrefsManager.instance.weightLevel = weightLevel;
		PlayerPrefsManager.instance.powerLevel = powerLevel;
        PlayerPrefsManager.instance.colorselection = colorselection;

        PlayerPrefsManager.instance.SaveUpgrades();

        SetGearMaterial();
    }

	/// <summary>
	/// Calls Load before copying, so every field reflects what PlayerPrefsManager holds after
	/// loading.
	/// </summary>
	void LoadSettings()
	{
		PlayerPrefsManager.instance.Load ();

		vehicleselection = PlayerPrefsManager.instance.vehicleselection;
		coins = PlayerPrefsManager.instance.coins;
		vehiclesQty = PlayerPrefsManager.instance.vehiclesQty;
		speedLevel = PlayerPrefsManager.instance.speedLevel;
		tiresLevel = PlayerPrefsManager.instance.tiresLevel;
		weightLevel = PlayerPrefsManager.instance.weightLevel;
		powerLevel = PlayerPrefsManager.instance.powerLevel;
        colorselection = PlayerPrefsManager.instance.colorselection;
        countFinish = PlayerPrefsManager.instance.countFinish;
		adAllowed = PlayerPrefsManager.instance.adAllowed;
    }

	/// <summary>
	/// Resets fromGameScreen to 0 on every save. Because Init ends with a save, CheckBonusAvailable
	/// sees the flag only on the first Init after it is set.
	/// </summary>
	void SaveSettings()
	{
		PlayerPrefsManager.instance.fromGameScreen = 0;
		PlayerPrefsManager.instance.coins = coins;
		PlayerPrefsManager.instance.adAllowed = adAllowed;

		PlayerPrefsManager.instance.Save ();
	}

}
