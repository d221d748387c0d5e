/*
 * Runs the vehicle selection screen, a horizontal scroll view of bikes in which the bike nearest
 * the scroll position becomes the selection on each frame. A change of selection refreshes lock
 * tint, info text, unlock price, selection knob and lock icons, and writes the choice to
 * PlayerPrefsManager. Next either opens an unlock dialog for a locked bike or goes on to the
 * upgrade screen; unlocking spends coins and clears that bike's lock entry. Escape asks before
 * quitting, and a GDPR window stays up until the player agrees.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class VehicleScreen : MonoBehaviour 
{
	GameObject menuController;

	int coins;

    int wheelieCoins;

    public GameObject exitWindow;

    public GameObject unlockWindow;
	public GameObject unlockButton;
	public GameObject needMoneyText;

    public GameObject GDPRWindow;

    public Text coinsText;

	string vehicleselection;

    public GameObject[] lockImages;

    public GameObject[] vehicleImages;

	public ScrollRect scrollRect;
	public GameObject scrollContent;

    int scrollVehicleNumber;
    /// <summary>
    /// Starts at a value no index reaches, so the first Update always runs the selection refresh.
    /// </summary>
    int scrollPrevVehicleNumber = 99;
    int vehiclesQty;

    /// <summary>
    /// Index-aligned with vehicleLocked, lockImages and vehicleImages. Update turns a scroll index
    /// into a name through it.
    /// </summary>
    string[] vehicleNames;

    public Text vehicleNameText;

	/// <summary>
	/// Set to 1 when the bike chosen in SetVehicleInfo is locked and 0 when it is owned. ClickNext
	/// branches on it.
	/// </summary>
	int lockedTemp;

	int[] vehicleLocked;

	int vehiclePrice;

	public Text vehicleText;
	public Text priceText;
	public Text priceUnlockText;

	public GameObject selectionKnob;

	int vehicleNumber;

	public GameObject speedBar;

	public Text infoText;

    bool escapeDown;

    public bool gdprAgreed;


    void Start()
	{
		Init();
	}

	/// <summary>
	/// vehicleLocked is allocated here, then reassigned from PlayerPrefsManager in LoadSettings.
	/// AddCoins(0) only redraws the coin text and saves, without the cash sound. Content size is
	/// set before the scroll position so the normalized position applies to the final width.
	/// </summary>
	public void Init()
	{
		menuController = GameObject.Find("MenuController");

		vehiclesQty = PlayerPrefsManager.instance.vehiclesQty;
		vehicleLocked = new int[vehiclesQty];

		unlockWindow.SetActive (false);
        exitWindow.SetActive(false);

        LoadSettings();

        AddCoins(0);

        SetScrollContentSize();

		SetScrollbarPosition ();

        if (gdprAgreed == false)
        {
            GDPRWindow.SetActive(true);
        }
        else
        {
            GDPRWindow.SetActive(false);
        }
    }

	void Update()
	{
        if (Input.GetKeyDown("escape"))
        {
            escapeDown = true;
        }
        if (Input.GetKeyUp("escape") && escapeDown == true)
        {
            escapeDown = false;
            ClickBack();
        }
        // Kept as a float so the division in the index formula below is not integer division.
        float number = vehiclesQty - 1;

        // Algebraically this reduces to the scroll position times (vehiclesQty - 1), rounded half
        // up and kept on a bike while the view overscrolls. Example: with 7 bikes, position
        // 0.5 * 6 + 0.5 gives index 3. vehiclesQty must be at least 2, or number is 0.
        scrollVehicleNumber = Mathf.Clamp((int)(scrollRect.horizontalNormalizedPosition * 10.0f / number * (number / (10.0f / number)) + 0.5f), 0, vehiclesQty - 1);

        // The refresh runs only when the index changes, because SetVehicleInfo also saves.
        if (scrollPrevVehicleNumber != scrollVehicleNumber)
        {
            vehicleselection = vehicleNames[scrollVehicleNumber];
            SetVehicleColors(scrollVehicleNumber);
            SetVehicleInfo();
        }
        scrollPrevVehicleNumber = scrollVehicleNumber;
    }

    /// <summary>
    /// Makes the centered bike's lock image opaque and its button clickable, and dims and disables
    /// the neighbor on each side. Bikes two or more away keep their state.
    /// </summary>
    void SetVehicleColors(int number)
    {
        // These bounds checks keep the neighbor indexes in range at the first and last bike.
        if(number >= 1)
        {
            lockImages[number - 1].GetComponent<Image>().color = new Color(lockImages[number].GetComponent<Image>().color.r, lockImages[number].GetComponent<Image>().color.g, lockImages[number].GetComponent<Image>().color.b, 0.2f);
            vehicleImages[number - 1].GetComponent<Button>().interactable = false;
        }
        if(number >= 0)
        {
            lockImages[number].GetComponent<Image>().color = new Color(lockImages[number].GetComponent<Image>().color.r, lockImages[number].GetComponent<Image>().color.g, lockImages[number].GetComponent<Image>().color.b, 1.0f);
            vehicleImages[number].GetComponent<Button>().interactable = true;
        }
        if(number <= vehiclesQty - 2)
        {
            lockImages[number + 1].GetComponent<Image>().color = new Color(lockImages[number].GetComponent<Image>().color.r, lockImages[number].GetComponent<Image>().color.g, lockImages[number].GetComponent<Image>().color.b, 0.2f);
            vehicleImages[number + 1].GetComponent<Button>().interactable = false;
        }
    }

	/// <summary>
	/// Bike k sits at k / (vehiclesQty - 1) of the scroll range; with 7 bikes, City is at 2/6,
	/// about 0.333. Later bikes are shifted by small fixed offsets, and an unknown name leaves
	/// position 0, the first bike.
	/// </summary>
	void SetScrollbarPosition()
	{
        float ratio = 1.0f / (vehiclesQty - 1);

        float scrollPosition = 0;

		if(vehicleselection.Equals("Jobo"))
		{
			scrollPosition = ratio * 0;
		}
		else if(vehicleselection.Equals("Vintage"))
		{
			scrollPosition = ratio * 1;
		}
		else if(vehicleselection.Equals("City"))
		{
			scrollPosition = ratio * 2;
		}
		else if(vehicleselection.Equals("Hybrid"))
		{
			scrollPosition = (ratio * 3) - 0.01f;
		}
		else if(vehicleselection.Equals("Ultimate"))
		{
			scrollPosition = (ratio * 4) - 0.03f;
		}
		else if(vehicleselection.Equals("Ultra"))
		{
			scrollPosition = (ratio * 5) - 0.05f;
		}
		else if(vehicleselection.Equals("Fatbike"))
		{
			scrollPosition = ((ratio * 6) - 0.05f);
		}

        scrollRect.horizontalNormalizedPosition = scrollPosition;
    }

    /// <summary>
    /// Counts only active children, so hidden bikes add no width. Each bike is 550 wide with 40
    /// between bikes, plus 180 on each side. Seven bikes give 3850 + 240 + 360 = 4450 wide by 340
    /// high.
    /// </summary>
    void SetScrollContentSize()
    {
        int num = 0;
        for (int i = 0; i < scrollContent.GetComponent<Transform>().childCount; i++)
        {
            if(scrollContent.GetComponent<Transform>().GetChild(i).gameObject.activeSelf == true)
            {
                num++;
            }
        }
        scrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(550 * num + 40 * (num - 1) + 180 + 180, 340);
    }

	/// <summary>
	/// For each named bike this sets the lock state read from vehicleLocked at a fixed index, the
	/// unlock price, the speed bar width and the wheelie coin rate. The knob is then placed at 20 +
	/// 50 times the number from GetVehicleNumber, so number 3 puts it at x = 170.
	/// </summary>
	void SetVehicleInfo()
	{
		if(vehicleselection.Equals("Jobo"))
		{
			lockedTemp = vehicleLocked[0];
			vehiclePrice = 0;
			speedBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (20f, 28.3f);
			infoText.text = "Wheelie coins: 1/m";
            wheelieCoins = 1;
		}
		else if(vehicleselection.Equals("Vintage"))
		{
			lockedTemp = vehicleLocked[1];
			vehiclePrice = 3000;
			speedBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (28f, 28.3f);
			infoText.text = "Wheelie coins: 2/m";
            wheelieCoins = 2;
        }
		else if(vehicleselection.Equals("City"))
		{
			lockedTemp = vehicleLocked[2];
			vehiclePrice = 10000;
			speedBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (36f , 28.3f);
			infoText.text = "Wheelie coins: 3/m";
            wheelieCoins = 3;
        }
		else if(vehicleselection.Equals("Hybrid"))
		{
			lockedTemp = vehicleLocked[3];
			vehiclePrice = 35000;
			speedBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (53f , 28.3f);
			infoText.text = "Wheelie coins: 4/m";
            wheelieCoins = 4;
        }
		else if(vehicleselection.Equals("Ultimate"))
		{
			lockedTemp = vehicleLocked[4];
			vehiclePrice = 95000;
			speedBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (70f , 28.3f);
			infoText.text = "Wheelie coins: 5/m";
            wheelieCoins = 5;
        }
		else if(vehicleselection.Equals("Ultra"))
		{
			lockedTemp = vehicleLocked[5];
			vehiclePrice = 160000;
			speedBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (85f , 28.3f);
			infoText.text = "Wheelie coins: 6/m";
            wheelieCoins = 6;
        }
		else if(vehicleselection.Equals("Fatbike"))
		{
			lockedTemp = vehicleLocked[6];
			vehiclePrice = 320000;
			speedBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (65f , 28.3f);
			infoText.text = "Wheelie coins: 7/m";
            wheelieCoins = 7;
        }

		// Owned bikes show no unlock price.
		if (lockedTemp == 0) 
		{
			priceText.text = "";
		} 
		else 
		{
			priceText.text = "Unlock price: " + vehiclePrice;
		}

		vehicleNameText.text = vehicleselection;

		vehicleNumber = PlayerPrefsManager.instance.GetVehicleNumber (vehicleselection);

		selectionKnob.transform.localPosition = new Vector3 (20 + (vehicleNumber * 50), 0, 0);

		SetLockImages ();

		SaveSettings ();
	}

	void SetLockImages()
	{
		for(int i=0; i<vehiclesQty; i++)
		{
			if(vehicleLocked[i] == 1)
			{
				lockImages[i].SetActive(true);
			}
			else
			{
				lockImages[i].SetActive(false);
			}
		}
	}

	void SendAnalyticsUnlock()
	{
		var eventName = "Unlock" + vehicleselection;
		var options = new Dictionary<string, object> {
			{ "countStart", PlayerPrefsManager.instance.countStart }
		};
		Analytics.CustomEvent(eventName, options);
	}

	void AddCoins(int amount)
	{
		if(amount != 0)
			SoundMenuManager.instance.PlayCash ();

        coins += amount;

        coinsText.text = coins + "";

        SaveSettings();
    }

	/// <summary>
	/// Checks the coins again before buying. On success it clears the lock for the matching name,
	/// charges through AddCoins (which saves), and refreshes the info. The analytics event is sent
	/// whether or not the purchase went through.
	/// </summary>
	public void UnlockYes()
	{
		SoundMenuManager.instance.PlayClick();

		if (coins >= vehiclePrice) 
		{
			for(int i=0; i<vehiclesQty; i++)
			{
				if(vehicleselection.Equals(vehicleNames[i]))
				{
					vehicleLocked[i] = 0;
				}
			}

			AddCoins(-vehiclePrice);
			SetVehicleInfo();
		}

		unlockWindow.SetActive(false);
		SendAnalyticsUnlock ();
	}

	public void UnlockCancel()
	{
		SoundMenuManager.instance.PlayClick();

		unlockWindow.SetActive(false);	
	}

    /// <summary>
    /// Saving the flag keeps the window hidden on later Inits, which read it through LoadSettings.
    /// </summary>
    public void CloseGDPR()
    {
        gdprAgreed = true;
        SaveSettings();

        GDPRWindow.SetActive(false);
    }

    public void ReadGDPR()
    {
        Application.OpenURL("https://policy.example/privacy-policy");
    }

    /// <summary>
    /// A locked bike opens the unlock window, showing the price and button, or a need-more-coins
    /// message when coins fall short. An owned bike saves and moves on to the upgrade screen.
    /// </summary>
    public void ClickNext()
	{
		SoundMenuManager.instance.PlayClick();

		if (lockedTemp == 1) 
		{
			vehicleText.text = "Unlock " + vehicleselection;

			unlockWindow.SetActive(true);

			if(coins < vehiclePrice)
			{
				priceUnlockText.text = "";
				unlockButton.SetActive(false);
				needMoneyText.SetActive(true);
			}
			else
			{
				priceUnlockText.text = "Price: " + vehiclePrice;
				unlockButton.SetActive(true);
				needMoneyText.SetActive(false);
			}
		}
		else
		{
			SaveSettings ();
			menuController.GetComponent<MenuController>().OpenScreen("upgradeScreen");
		}		
	}

	public void ClickBack()
	{
		AreYouSureExit ();
	}

	public void AreYouSureExit()
	{
		SoundMenuManager.instance.PlayClick();
		exitWindow.SetActive(true);
	}

	/// <summary>
	/// Saves before quitting so coins, selection and locks are kept.
	/// </summary>
	public void Exit(bool yes)
	{
		if (yes) 
		{
			SaveSettings ();
			SoundMenuManager.instance.StopMusic ();		
			Application.Quit ();
		} 
		else 
		{
			exitWindow.SetActive (false);
		}
	}

	void LoadSettings()
	{	
		PlayerPrefsManager.instance.Load ();

		vehicleselection = PlayerPrefsManager.instance.vehicleselection;
        coins = PlayerPrefsManager.instance.coins;
        vehiclesQty = PlayerPrefsManager.instance.vehiclesQty;
        vehicleNames = PlayerPrefsManager.instance.vehicleNames;
        vehicleLocked = PlayerPrefsManager.instance.vehicleLocked;
        gdprAgreed = PlayerPrefsManager.instance.gdprAgreed;
    }

    /// <summary>
    /// Resets fromGameScreen like the upgrade screen does, and writes the selection, coins, wheelie
    /// rate, locks and GDPR flag before Save.
    /// </summary>
    void SaveSettings()
	{
		PlayerPrefsManager.instance.fromGameScreen = 0;
        PlayerPrefsManager.instance.coins = coins;
        PlayerPrefsManager.instance.wheelieCoins = wheelieCoins;
        PlayerPrefsManager.instance.vehicleselection = vehicleselection;
        PlayerPrefsManager.instance.vehicleLocked = vehicleLocked;
        PlayerPrefsManager.instance.gdprAgreed = gdprAgreed;
        PlayerPrefsManager.instance.Save();
    }

}
