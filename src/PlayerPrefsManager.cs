/*
 * Keeps the player's progress, selections and settings in one object that survives scene loads,
 * and maps them to and from PlayerPrefs keys. Awake makes the first instance the shared one,
 * discards later copies and sizes the arrays through Init. Load has to run after that, because it
 * writes into those arrays. Many keys end with the selected level or vehicle name, so Load, the
 * partial save methods and the star queries reach per-level and per-vehicle values through
 * levelselection and vehicleselection. Lookup helpers turn level names into resource folders, star
 * thresholds, lengths and UI colours.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayerPrefsManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake. Other scripts read pause and GetUIColor through it.
	/// </summary>
	public static PlayerPrefsManager instance = null;

	//player saved variables
	
	public bool loggedIn;
	public int fromGameScreen;
	public int countStart;
	public int countFinish;
	public int sound;
	public int coins;
    public int wheelieCoins;
    /// <summary>
    /// Only held in memory. Save never writes it, and Explosion skips its animation while it is
    /// true.
    /// </summary>
    public bool pause;
	public string levelselection;
	public string vehicleselection;
	public int levelsQty;
	public int vehiclesQty;
	/// <summary>
	/// Belongs to the current levelselection only. Load reads it and SaveBestRecord writes it under
	/// a key ending in that level name.
	/// </summary>
	public float bestRecord;
	/// <summary>
	/// Indexed like levelNames. Load defaults each missing entry to 1 and then forces index 0 to 0.
	/// </summary>
	public int[] levelLocked;
	public int[] vehicleLocked;
	/// <summary>
	/// Holds stars for the selected level only. GetLevelStars and GetStars read every level
	/// straight from PlayerPrefs instead.
	/// </summary>
	public int levelStars;

    public string[] levelNames;
	
	public string[] vehicleNames;
	
	/// <summary>
	/// These four levels and colorselection belong to the current vehicleselection and are saved
	/// only by SaveUpgrades.
	/// </summary>
	public int speedLevel;
	public int tiresLevel;
	public int weightLevel;
	public int powerLevel;
	public int colorselection;
	
	/// <summary>
	/// A confirmation panel that Init hides and OpenDeleteWindow shows or hides.
	/// </summary>
	public GameObject deleteWindow;


    public bool adAllowed;
    public bool gdprAgreed;


    void Awake () {
		
		
		
		// A duplicate from a reloaded scene destroys itself and returns before Init, so the shared
		// instance's arrays are left alone.
		if (instance == null) {
			instance = this;


        } else if (instance != this)
        {
			Destroy (gameObject);	
			return;
		}
		
		DontDestroyOnLoad(gameObject);
        
        // These counts must match SetLevelNames and SetVehicleNames, which fill indexes 0–11 and
        // 0–6.
        levelsQty = 12;
		vehiclesQty = 7;

        Init();
	}

    /// <summary>
    /// Allocates every array at the counts set in Awake, so Awake must set those counts first.
    /// deleteWindow must be assigned in the inspector.
    /// </summary>
    void Init () {

        fromGameScreen = 0;
		
		levelLocked = new int[levelsQty];
		vehicleLocked = new int[vehiclesQty];

		levelNames = new string[levelsQty];
		SetLevelNames();
		vehicleNames = new string[vehiclesQty];
		SetVehicleNames();
		
		deleteWindow.SetActive(false);
	}
	
	/// <summary>
	/// Reads each saved value, with defaults for a missing key. The two selections are read before
	/// the keyed values. For example, if levelselection is Desert2, the best record comes from
	/// "bestRecordDesert2".
	/// </summary>
	public void Load () {

		fromGameScreen = GetInt("fromGameScreen", 0);
		countStart = GetInt("countStart", 0);
		countFinish = GetInt("countFinish", 0);
		loggedIn = GetBool("loggedIn", false);
		coins = GetInt("coins", 0);
        wheelieCoins = GetInt("wheelieCoins", 1);
        sound = GetInt("sound", 0);
		levelselection = GetString("levelselection", "Mountain1");
		vehicleselection = GetString("vehicleselection", "Jobo");
		
		bestRecord = GetFloat("bestRecord" + levelselection, 0f);
		
		for (int i = 0; i < levelsQty; i++)
		{
			levelLocked[i] = GetInt("levelLocked" + i, 1);
		}
		// The first level is unlocked whatever value is stored.
		levelLocked[0] = 0;

		levelStars = GetInt("levelStars" + levelselection, 0);

        for (int i = 0; i < vehiclesQty; i++)
		{
			vehicleLocked[i] = GetInt("vehicleLocked" + i, 1);
		}
		// The first vehicle is unlocked whatever value is stored.
		vehicleLocked[0] = 0;

		powerLevel = GetInt("power" + vehicleselection, 0);
		tiresLevel = GetInt("tires" + vehicleselection, 0);
		weightLevel = GetInt("weight" + vehicleselection, 0);
		speedLevel = GetInt("speed" + vehicleselection, 0);
		colorselection = GetInt("colorselection" + vehicleselection, 0);

        adAllowed = GetBool("adAllowed", false);
        gdprAgreed = GetBool("gdprAgreed", false);
	}

	/// <summary>
	/// Writes only the global values and lock arrays. Stars, best record and upgrades go through
	/// their own save methods.
	/// </summary>
	public void Save () {
		
		PlayerPrefs.SetInt("fromGameScreen", fromGameScreen);
		PlayerPrefs.SetInt("countStart", countStart);
		PlayerPrefs.SetInt("countFinish", countFinish);
		SetBool("loggedIn", loggedIn);
		PlayerPrefs.SetString("levelselection", levelselection);
		PlayerPrefs.SetString("vehicleselection", vehicleselection);
		PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("wheelieCoins", wheelieCoins);
        PlayerPrefs.SetInt("sound", sound);

		for (int i = 0; i < levelsQty; i++)
		{
			PlayerPrefs.SetInt("levelLocked" + i, levelLocked[i]);
		}
		
		for (int i = 0; i < vehiclesQty; i++)
		{
			PlayerPrefs.SetInt("vehicleLocked" + i, vehicleLocked[i]);
		}

        SetBool("adAllowed", adAllowed);
        SetBool("gdprAgreed", gdprAgreed);

    }
	
	/// <summary>
	/// Uses the current vehicleselection in each key, so changing the selection before this call
	/// stores the levels under the newly selected vehicle.
	/// </summary>
	public void SaveUpgrades () {
		
		PlayerPrefs.SetInt("power" + vehicleselection, powerLevel);
		PlayerPrefs.SetInt("tires" + vehicleselection, tiresLevel);
		PlayerPrefs.SetInt("weight" + vehicleselection, weightLevel);
		PlayerPrefs.SetInt("speed" + vehicleselection, speedLevel);
		PlayerPrefs.SetInt("colorselection" + vehicleselection, colorselection);
		
	}

    /// <summary>
    /// Keyed by the current levelselection, the same key that Load and GetLevelStars read.
    /// </summary>
    public void SaveLevelStars () {

        PlayerPrefs.SetInt ("levelStars" + levelselection, levelStars);

    }

    public void SaveBestRecord () {

        PlayerPrefs.SetFloat("bestRecord" + levelselection, bestRecord);
        
    }
	
	/// <summary>
	/// These indexes are the level numbers used by levelLocked and GetLevelNumber, and the strings
	/// also form the star and record keys.
	/// </summary>
	void SetLevelNames () {
		levelNames[0] = "Mountain1";
		levelNames[1] = "Mountain2";
		levelNames[2] = "Mountain3";
		levelNames[3] = "Desert1";
		levelNames[4] = "Desert2";
		levelNames[5] = "Desert3";
		levelNames[6] = "Snow1";
		levelNames[7] = "Snow2";
		levelNames[8] = "Snow3";
		levelNames[9] = "Grand Canyon1";
		levelNames[10] = "Grand Canyon2";
		levelNames[11] = "Grand Canyon3";
	}
	
	void SetVehicleNames () {
		vehicleNames[0] = "Jobo";
		vehicleNames[1] = "Vintage";
		vehicleNames[2] = "City";
		vehicleNames[3] = "Hybrid";
		vehicleNames[4] = "Ultimate";
		vehicleNames[5] = "Ultra";
		vehicleNames[6] = "Fatbike";
	}
	
	/// <summary>
	/// Groups levels by name into four folders; for example, Snow2 gives "Levels3". A name that
	/// isn't listed falls back to "Levels1".
	/// </summary>
	public string GetLevelPath(){
		string path = "Levels1";
		if (levelselection.Equals("Mountain1") 
		|| levelselection.Equals("Mountain2")
		|| levelselection.Equals("Mountain3")
		)
		{
			path = "Levels1";
		}
		else if (levelselection.Equals("Desert1") 
		|| levelselection.Equals("Desert2")
		|| levelselection.Equals("Desert3")
		)
		{
			path = "Levels2";
		}
		else if (levelselection.Equals("Snow1") 
		|| levelselection.Equals("Snow2")
		|| levelselection.Equals("Snow3")
		)
		{
			path = "Levels3";
		}
		else if (levelselection.Equals("Grand Canyon1") 
		|| levelselection.Equals("Grand Canyon2")
		|| levelselection.Equals("Grand Canyon3")
		)
		{
			path = "Levels4";
		}
		return path;
	}

	/// <summary>
	/// Linear search over levelNames. An unknown name yields 0, the same result as Mountain1.
	/// </summary>
	public int GetLevelNumber(string levelName){
		int levelNumber = 0;
		for (int i = 0; i < levelsQty; i++)
		{
			if (levelName.Equals(levelNames[i]))
			{
				levelNumber = i;
				return levelNumber;
			}
		}
		return levelNumber;
	}

	/// <summary>
	/// Works the same way as GetLevelNumber over vehicleNames; an unknown name yields 0, the same
	/// result as Jobo.
	/// </summary>
	public int GetVehicleNumber(string vehicleName){
		int vehicleNumber = 0;
		for (int i = 0; i < vehiclesQty; i++)
		{
			if (vehicleName.Equals(vehicleNames[i]))
			{
				vehicleNumber = i;
				return vehicleNumber;
			}
		}
		return vehicleNumber;
	}

	/// <summary>
	/// levelNumber must be in the range 0 to levelsQty − 1.
	/// </summary>
	public string GetLevelName(int levelNumber){
		return levelNames[levelNumber];
	}

	/// <summary>
	/// Reads saved values, so a change to levelStars shows up here only after SaveLevelStars.
	/// </summary>
	public int[] GetLevelStars(){
		int[] stars = new int[levelsQty];
		for (int i = 0; i < levelsQty; i++)
		{
			stars[i] = GetInt("levelStars" + levelNames[i], 0);
		}
		return stars;
	}

	/// <summary>
	/// Adds the saved stars of all levels; for example, 3 stars on Mountain1 and 2 on Desert1 with
	/// no others gives 5.
	/// </summary>
	public int GetStars(){
		int starsSum = 0;
		for (int i = 0; i < levelsQty; i++)
		{
			starsSum += GetInt("levelStars" + levelNames[i], 0);
		}
		return starsSum;
	}

    /// <summary>
    /// Returns five ascending thresholds for the selected level. If the selection matches no name,
    /// all five stay 0.
    /// </summary>
    public int[] GetStarMeters ()
    {
        int[] starMeters = new int[5];
        if (levelselection.Equals("Mountain1"))
        {
            starMeters[0] = 90;
            starMeters[1] = 130;
            starMeters[2] = 140;
            starMeters[3] = 160;
            starMeters[4] = 180;
        }
        else if (levelselection.Equals("Mountain2"))
        {
            starMeters[0] = 140;
            starMeters[1] = 160;
            starMeters[2] = 180;
            starMeters[3] = 200;
            starMeters[4] = 220;
        }
        else if (levelselection.Equals("Mountain3"))
        {
            starMeters[0] = 180;
            starMeters[1] = 210;
            starMeters[2] = 230;
            starMeters[3] = 250;
            starMeters[4] = 275;
        }
        else if (levelselection.Equals("Desert1"))
        {
            starMeters[0] = 180;
            starMeters[1] = 210;
            starMeters[2] = 230;
            starMeters[3] = 250;
            starMeters[4] = 270;
        }
        else if (levelselection.Equals("Desert2"))
        {
            starMeters[0] = 230;
            starMeters[1] = 260;
            starMeters[2] = 280;
            starMeters[3] = 300;
            starMeters[4] = 325;
        }
        else if (levelselection.Equals("Desert3"))
        {
            starMeters[0] = 180;
            starMeters[1] = 210;
            starMeters[2] = 230;
            starMeters[3] = 250;
            starMeters[4] = 275;
        }
        else if (levelselection.Equals("Snow1"))
        {
            starMeters[0] = 230;
            starMeters[1] = 260;
            starMeters[2] = 280;
            starMeters[3] = 300;
            starMeters[4] = 320;
        }
        else if (levelselection.Equals("Snow2"))
        {
            starMeters[0] = 230;
            starMeters[1] = 260;
            starMeters[2] = 280;
            starMeters[3] = 300;
            starMeters[4] = 335;
        }
        else if (levelselection.Equals("Snow3"))
        {
            starMeters[0] = 280;
            starMeters[1] = 310;
            starMeters[2] = 330;
            starMeters[3] = 350;
            starMeters[4] = 370;
        }
        else if (levelselection.Equals("Grand Canyon1"))
        {
            starMeters[0] = 280;
            starMeters[1] = 310;
            starMeters[2] = 330;
            starMeters[3] = 350;
            starMeters[4] = 375;
        }
        else if (levelselection.Equals("Grand Canyon2"))
        {
            starMeters[0] = 250;
            starMeters[1] = 280;
            starMeters[2] = 300;
            starMeters[3] = 320;
            starMeters[4] = 345;
        }
        else if (levelselection.Equals("Grand Canyon3"))
        {
            starMeters[0] = 250;
            starMeters[1] = 280;
            starMeters[2] = 300;
            starMeters[3] = 320;
            starMeters[4] = 340;
        }
        return starMeters;
    }

    /// <summary>
    /// Takes the level name as an argument instead of using levelselection. A name that isn't
    /// listed returns the default of 200, the same as Mountain1.
    /// </summary>
    public int GetLevelMeters (string level)
    {
        int meter = 200;
        if (level.Equals("Mountain1"))
        {
            meter = 200;
        }
        else if (level.Equals("Mountain2"))
        {
            meter = 250;
        }
        else if (level.Equals("Mountain3"))
        {
            meter = 300;
        }
        else if (level.Equals("Desert1"))
        {
            meter = 300;
        }
        else if (level.Equals("Desert2"))
        {
            meter = 350;
        }
        else if (level.Equals("Desert3"))
        {
            meter = 300;
        }
        else if (level.Equals("Snow1"))
        {
            meter = 350;
        }
        else if (level.Equals("Snow2"))
        {
            meter = 350;
        }
        else if (level.Equals("Snow3"))
        {
            meter = 400;
        }
        else if (level.Equals("Grand Canyon1"))
        {
            meter = 400;
        }
        else if (level.Equals("Grand Canyon2"))
        {
            meter = 375;
        }
        else if (level.Equals("Grand Canyon3"))
        {
            meter = 375;
        }
        return meter;
    }

    /// <summary>
    /// Mountain levels get white and all other listed levels dark blue. Both keep the caller's
    /// alpha, so a text at alpha 0.5 stays at 0.5. An unmatched selection returns the input colour
    /// unchanged.
    /// </summary>
    public Color GetUIColor (Color originalColor)
    {
		Color white = new Color(1, 1, 1, originalColor.a);
		Color darkBlue = new Color(0, 0, 0.545f, originalColor.a);
		
        if (levelselection.Equals("Mountain1"))
        {
			return white;
        }
        else if (levelselection.Equals("Mountain2"))
        {
            return white;
        }
        else if (levelselection.Equals("Mountain3"))
        {
            return white;
        }
        else if (levelselection.Equals("Desert1"))
        {
            return darkBlue;
        }
        else if (levelselection.Equals("Desert2"))
        {
            return darkBlue;
        }
        else if (levelselection.Equals("Desert3"))
        {
            return darkBlue;
        }
        else if (levelselection.Equals("Snow1"))
        {
            return darkBlue;
        }
        else if (levelselection.Equals("Snow2"))
        {
            return darkBlue;
        }
        else if (levelselection.Equals("Snow3"))
        {
			return darkBlue;
        }
        else if (levelselection.Equals("Grand Canyon1"))
        {
            return darkBlue;
        }
        else if (levelselection.Equals("Grand Canyon2"))
        {
			return darkBlue;
        }
        else if (levelselection.Equals("Grand Canyon3"))
        {
            return darkBlue;
        }
        return originalColor;
    }

    /// <summary>
    /// These getters return the caller's default when the key is absent, rather than PlayerPrefs'
    /// own zero or empty value, which lets first-run defaults such as wheelieCoins = 1 apply.
    /// </summary>
    public int GetInt (string key, int defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return defaultValue;
        }
    }

    public float GetFloat (string key, float defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        else
        {
            return defaultValue;
        }
    }

    public string GetString(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        else
        {
            return defaultValue;
        }
    }


    /// <summary>
    /// Booleans are stored as ints: only a stored 1 reads as true, and any other number reads as
    /// false.
    /// </summary>
    public bool GetBool(string key, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            if (PlayerPrefs.GetInt(key) == 1)
            {
                return true;
            } else
            {
                return false;
            }
        }
        else
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Writes 1 or 0, which GetBool reads back.
    /// </summary>
    public void SetBool(string key, bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            PlayerPrefs.SetInt(key, 0);
        }
    }


    public void OpenDeleteWindow (bool open) {
		deleteWindow.SetActive(open);
	}
	
	/// <summary>
	/// Clears every PlayerPrefs key, not just this class's. The fields in memory keep their values
	/// until Load runs again.
	/// </summary>
	public void DeleteSaveData () {
		
		PlayerPrefs.DeleteAll();
		OpenDeleteWindow(false);
	}

}
