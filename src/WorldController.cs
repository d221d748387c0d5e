/*
 * Runs one play-through of a level. Start loads saved state from PlayerPrefsManager and begins the
 * run at once. FixedUpdate then tracks the vehicle each physics step and turns wheelies, air
 * wheelies, flips and pickups into coins, each announced by a fading HUD label. Collision
 * callbacks reset per-wheel airborne timers or close streaks, and FixedUpdate reads those timers
 * to decide when a wheelie starts or ends, so the two share fields such as playerCrashed,
 * finished, maxMeters and coins. A crash reloads the scene after a delay. A finish awards stars,
 * posts a score and analytics, saves any best record and shows the finish screen.
 */
using Google2u;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Analytics;

public class WorldController : MonoBehaviour
{
    /// <summary>
    /// Set once in Start: 1 on Android, 2 on iPhone, 0 on any other platform.
    /// </summary>
    private int platform;

    /// <summary>
    /// Start raises this to 1.3. Restart applies it before reloading the scene.
    /// </summary>
    private float initTimeScale = 1f;
    public bool finished;
    /// <summary>
    /// Scales only damage taken through DecreaseEnergy. FillEnergy adds its amount unscaled.
    /// </summary>
    private float strengthMultiplier = 1f;
    private string levelselection;
    private string vehicleselection;
    private GameObject vehicle;
    /// <summary>
    /// Both counters are copied from PlayerPrefsManager and written back by SaveSettings.
    /// countStart rises once per Start and countFinish once per finished run.
    /// </summary>
    private int countStart;
    private int countFinish;

    private float vehicleCoinsMultiplier = 1f;

    /// <summary>
    /// Wallet total, including coins from earlier runs loaded in LoadSettings. sessionCoins below
    /// counts only what this run added.
    /// </summary>
    private int coins;
    /// <summary>
    /// Per-meter rate read from saved prefs. It scales wheelie, air-wheelie, meter-bonus and flip
    /// rewards.
    /// </summary>
    private int wheelieCoins;
    public int sessionCoins;
    /// <summary>
    /// Coins of the wheelie in progress. They are only added to coins when WheelieEnd banks them.
    /// </summary>
    private int oneWheelieCoins;

    public Text coinsText;
    public Text levelPauseText;
    public Text bestRecordPauseText;
    public Text bestRecordGameText;
    public Text allWheelieMetersText;

    public GameObject wheelieObject;
    public Text wheelieText;
    public Image wheelieCoin;
    public Text wheelieMetersText;
    public Text wheelieCoinsText;

    public bool wheelie;
    /// <summary>
    /// Seconds since the rear wheel last touched. RearWheelCollides zeroes it and FixedUpdate
    /// advances it, so a value under 0.1 means the wheel is on the ground.
    /// </summary>
    public float rearWheelTime;
    float frontWheelTime;
    /// <summary>
    /// Distance is world x times 0.15. Streak lengths are measured from maxMeters, so rolling
    /// backwards never shrinks a streak.
    /// </summary>
    public float currentMeters;
    /// <summary>
    /// Sum of completed wheelie streaks only. It drives stars, the best record and the leaderboard
    /// score.
    /// </summary>
    public float allWheelieMeters;
    private float tempWheelieMeters;
    private float startWheelieMeters;
    public float maxMeters;
    private float trunkAngle;

    public bool playerCrashed;
    public Vector2 playerPosition;
    private bool restartFrame;
    /// <summary>
    /// One-shot guards, so crash analytics and finish handling each run only once per scene.
    /// </summary>
    private bool finishFrame;
    public float gameTime;
    public float prevBestRecord;
    private bool showNewRecordScreen;
    private int minutes;
    public GameObject pauseButton;
    public GameObject coinsTextObject;
    public GameObject timeTextObject;
    public GameObject bestTimeTextObject;
    public GameObject restartWindow;
    public GameObject exitWindow;
    /// <summary>
    /// Game speed restored by StartGame and Resume after Pause sets Time.timeScale to 0.
    /// </summary>
    private float timeScale;
    private float timeToRestart;

    private Rigidbody2D vehicleRigidBody;

    public bool gameStarted;
    public GameObject startText;

    private float energy;
    public GameObject energyBar;
    private RectTransform energyBarRectTransform;

    private float trunkSpeedXY;

    private float finishTime;
    public GameObject finishText;
    public GameObject distanceKnob;
    private float playerStartXpos;
    private float finishXpos;
    public int levelMeters;
    public GameObject crashedText;
    private bool adAllowed;
    public bool gasButtonDown;

    private GameObject arm;
    private GameObject body;
    private GameObject leg1;
    private GameObject leg2;

    public GameObject startScreen;
    public GameObject gameScreen;
    public GameObject pauseScreen;
    public GameObject finishScreen;

    public int stars;
    private int[] starMeters;
    public int starBonus;

    /// <summary>
    /// Filled by SetLevelCoins from the level name. They stay 0 for a name it does not match.
    /// </summary>
    private int levelCoins;
    private int diamondCoins;
    private int levelBonusStar;
    /// <summary>
    /// Counts pickups collected, whatever their value.
    /// </summary>
    public int coinsQuantity;
    public Text coinsQuantityText;

    //Wheelie Bonus
    private bool dimWheelie;
    /// <summary>
    /// Countdown in seconds that drives the wheelie label fade. Alpha is this value divided by 2.
    /// </summary>
    private float dimWheelieTime;
    /// <summary>
    /// Latch so a 25-meter bonus fires once, not on every step the integer distance stays on that
    /// multiple.
    /// </summary>
    private bool wheelieBonus;
    private bool dimWheelieBonus;
    private float dimWheelieBonusTime;

    public Text BonusMetersText;
    public Text BonusCoinsText;
    public Image BonusCoin;
    private int oneWheelieBonusCoins;

    //AirWheelie Bonus
    public Text airWheelieCoinsText;
    private bool airWheelie;
    /// <summary>
    /// Set while an air wheelie is running. It keeps FixedUpdate from restarting one until
    /// AirWheelieEnd clears it.
    /// </summary>
    private bool airWheelieOn;
    private float tempAirWheelieMeters;
    private float startAirWheelieMeters;

    private bool dimAirWheelie;
    private float dimAirWheelieTime;
    public Text AirWheelieText;
    public Text AirWheelieCoinsText;
    public Image AirWheelieCoin;
    private int oneAirWheelieCoins;
    /// <summary>
    /// Remembers whether the last air wheelie paid out, so DimAirWheelie picks a yellow or a red
    /// fade.
    /// </summary>
    private bool airWheelieReward;

    //Flip Bonus
    private float flipEffectTime;
    public Text FlipText;
    public Text FlipCoinsText;
    public GameObject flipCoin;
    /// <summary>
    /// Grows at ten per second of game time once the angle leaves the 135–225 degree band. Past 14,
    /// about 1.4 s, CheckFlip drops a partial rotation.
    /// </summary>
    private float flipTimer;
    private int flipCoins;
    /// <summary>
    /// Counts completed flips in this run. Rewards shrink as it grows.
    /// </summary>
    private int flipCount;
    /// <summary>
    /// Rotation flags set by CheckFlip as trunkAngle passes through its angle bands. They are
    /// cleared after a reward or on timeout.
    /// </summary>
    private bool sb2;
    private bool sb3;
    private bool sb4;
    private bool sf2;
    private bool sf3;
    private bool sf4;
    private bool sf1 = true;
    private bool sf;
    private bool sb;

    /// <summary>
    /// Remaining time of the coin-counter pulse, in real seconds.
    /// </summary>
    private float coinEffectTime;

    /// <summary>
    /// Remaining time of the pickup label fade, 0.8 s of game time.
    /// </summary>
    private float pickCoinEffectTime;
    private bool addCoinsEffect;
    private bool pickCoinsEffect;
    public Text pickCoinsText;
    public Image pickCoinImage;

    void Awake()
    {
        // Caps rendering at 60 frames per second.
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            platform = 1;

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platform = 2;

        }
        else
        {
            platform = 0;
        }

        PlayerPrefsManager.instance.pause = false;
        // Must run before the lines below: the vehicle lookup, the analytics and SetLevelCoins all
        // read values it loads.
        LoadSettings();
        // Saved right away, so SendAnalyticsStart sees a count that includes this run. A player's
        // first run yields 1.
        countStart++;
        SaveSettings();

        // The vehicle object is found by name built from the saved selection. If no object
        // matches, Find returns null and the GetComponent call throws.
        vehicle = GameObject.Find("trunk_" + vehicleselection);
        vehicleRigidBody = vehicle.GetComponent<Rigidbody2D>();

        wheelieObject.SetActive(false);

        wheelie = false;
        energy = 100f;

        // The energy bar is resized through sizeDelta, so its RectTransform is cached once here.
        energyBarRectTransform = energyBar.transform as RectTransform;

        arm = GameObject.Find("arm");
        body = GameObject.Find("body");
        leg1 = GameObject.Find("leg1");
        leg2 = GameObject.Find("leg2");

        finishText.SetActive(false);
        finishScreen.SetActive(false);
        crashedText.SetActive(false);

        initTimeScale = 1.3f;
        timeScale = initTimeScale;
        // StartGame runs on the next line while gameStarted is still false, so this 0 is replaced
        // by timeScale (1.3) at once and the run begins without waiting.
        Time.timeScale = 0f;

        StartGame();

        startScreen.SetActive(false);

        pauseScreen.SetActive(false);
        restartWindow.SetActive(false);
        exitWindow.SetActive(false);
        startText.SetActive(true);

        // Math.Round uses round-half-to-even by default: 123.6 shows as 124m and 12.5 as 12m.
        bestRecordPauseText.text = Math.Round(prevBestRecord, 0) + "m";
        bestRecordGameText.text = bestRecordPauseText.text;
        levelPauseText.text = levelselection;


        // An amount of 0 refreshes the coin label without starting the pulse, because AddCoins
        // animates only positive amounts.
        AddCoins(0);
        wheelieMetersText.text = "0m";

        // All bonus labels start fully transparent. The fade methods later set alpha to 1 and
        // lower it back to 0.
        BonusMetersText.color = new Color(1f, 1f, 1f, 0f);
        BonusCoinsText.color = new Color(1f, 1f, 1f, 0f);
        BonusCoin.color = new Color(1f, 1f, 1f, 0f);

        AirWheelieText.color = new Color(1f, 1f, 1f, 0f);
        AirWheelieCoinsText.color = new Color(1f, 1f, 1f, 0f);
        AirWheelieCoin.color = new Color(1f, 1f, 1f, 0f);

        pickCoinsText.color = new Color(1f, 1f, 1f, 0f);
        pickCoinImage.color = new Color(1f, 1f, 1f, 0f);

        FlipText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
        FlipCoinsText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
        flipCoin.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

        // Starting value only. CheckFlip overwrites it on every flip. With wheelieCoins 2 this is
        // 30.
        flipCoins = (int)(wheelieCoins * 15f);
        flipCount = 0;
        SetLevelCoins();

        SendAnalyticsStart();
    }


    /// <summary>
    /// Maps the selected level name to its coin, diamond and star-bonus values. Matching is exact
    /// and case-sensitive. Any other name leaves all three at 0, so pickups and stars add no coins.
    /// </summary>
    private void SetLevelCoins()
    {
        if (levelselection.Equals("Mountain1"))
        {
            levelCoins = 3;
            diamondCoins = 50;
            levelBonusStar = 50;
        }
        else if (levelselection.Equals("Mountain2"))
        {
            levelCoins = 5;
            diamondCoins = 100;
            levelBonusStar = 100;
        }
        else if (levelselection.Equals("Mountain3"))
        {
            levelCoins = 10;
            diamondCoins = 150;
            levelBonusStar = 150;
        }
        else if (levelselection.Equals("Desert1"))
        {
            levelCoins = 10;
            diamondCoins = 300;
            levelBonusStar = 300;
        }
        else if (levelselection.Equals("Desert2"))
        {
            levelCoins = 14;
            diamondCoins = 400;
            levelBonusStar = 400;
        }
        else if (levelselection.Equals("Desert3"))
        {
            levelCoins = 20;
            diamondCoins = 500;
            levelBonusStar = 500;
        }
        else if (levelselection.Equals("Snow1"))
        {
            levelCoins = 22;
            diamondCoins = 800;
            levelBonusStar = 800;
        }
        else if (levelselection.Equals("Snow2"))
        {
            levelCoins = 25;
            diamondCoins = 900;
            levelBonusStar = 900;
        }
        else if (levelselection.Equals("Snow3"))
        {
            levelCoins = 32;
            diamondCoins = 1000;
            levelBonusStar = 1000;
        }
        else if (levelselection.Equals("Grand Canyon1"))
        {
            levelCoins = 34;
            diamondCoins = 1400;
            levelBonusStar = 1400;
        }
        else if (levelselection.Equals("Grand Canyon2"))
        {
            levelCoins = 40;
            diamondCoins = 1500;
            levelBonusStar = 1500;
        }
        else if (levelselection.Equals("Grand Canyon3"))
        {
            levelCoins = 50;
            diamondCoins = 1600;
            levelBonusStar = 1600;
        }


    }


    /// <summary>
    /// Damage is scaled by strengthMultiplier. Example: energy 10, amount 8 and strength 1.5 give
    /// -2, which is clamped to 0 and crashes the rider. Landing exactly on 0 does not crash,
    /// because the test is strictly below 0.
    /// </summary>
    public void DecreaseEnergy(float amount)
    {
        energy -= amount * strengthMultiplier;
        if (energy < 0f)
        {
            energy = 0f;
            // The bar is set to zero width here because FixedUpdate stops resizing it once
            // playerCrashed is true.
            energyBarRectTransform.sizeDelta = new Vector2(energy * 2.174f, 40.6f);
            PlayerCrashed(false);
        }
        if (energy > 100f)
        {
            energy = 100f;
        }
    }

    /// <summary>
    /// Updates both the wallet and the session total. Only positive amounts start the 0.5 s pulse,
    /// so 0 or a negative amount just redraws the label.
    /// </summary>
    public void AddCoins(int amount)
    {
        coins += amount;
        sessionCoins = sessionCoins + amount;
        coinsText.text = coins + "";
        if (amount > 0)
        {
            addCoinsEffect = true;
            coinEffectTime = 0.5f;
        }
    }



    /// <summary>
    /// type is the name of the picked object, which carries Unity's "(Clone)" suffix. On Desert2,
    /// coin2 gives 28 and diamond3 gives 1600. An unmatched name adds nothing but still plays the
    /// sound, counts the pickup and flashes the previous "+n" text.
    /// </summary>
    public void AddLevelCoins(String type)
    {
        if (type.Equals("coin1(Clone)"))
        {
            coins = coins + levelCoins;
            sessionCoins = sessionCoins + levelCoins;
            pickCoinsText.text = "+" + levelCoins;
        }
        else if (type.Equals("coin2(Clone)"))
        {
            coins = coins + (levelCoins * 2);
            sessionCoins = sessionCoins + (levelCoins * 2);
            pickCoinsText.text = "+" + levelCoins * 2;
        }
        else if (type.Equals("diamond1random(Clone)") || type.Equals("diamond1(Clone)"))
        {
            coins = coins + diamondCoins;
            sessionCoins = sessionCoins + diamondCoins;
            pickCoinsText.text = "+" + diamondCoins;
        }
        else if (type.Equals("diamond2(Clone)"))
        {
            coins = coins + (diamondCoins * 2);
            sessionCoins = sessionCoins + diamondCoins * 2;
            pickCoinsText.text = "+" + diamondCoins * 2;
        }
        else if (type.Equals("diamond3(Clone)"))
        {
            coins = coins + (diamondCoins * 4);
            sessionCoins = sessionCoins + diamondCoins * 4;
            pickCoinsText.text = "+" + diamondCoins * 4;
        }
        SoundGameManager.instance.PlayCoin();
        coinsText.text = coins + "";
        pickCoinsEffect = true;
        pickCoinEffectTime = 0.8f;

        addCoinsEffect = true;
        coinEffectTime = 0.5f;

        coinsQuantity = coinsQuantity + 1;
        coinsQuantityText.text = "" + coinsQuantity;
    }

    /// <summary>
    /// Expects at least five thresholds. Each one met sets stars to its position plus one, so the
    /// last threshold met wins. Example: thresholds 50/100/200/300/400 and 250 m give 3 stars,
    /// worth 300 coins on Mountain2.
    /// </summary>
    private void SetStars()
    {
        starMeters = PlayerPrefsManager.instance.GetStarMeters();
        stars = 0;

        for (int i = 0; i < 5; i++)
        {
            if (allWheelieMeters >= starMeters[i])
            {
                stars = i + 1;
            }
        }
        if (stars >= 1)
        {
            starBonus = stars * levelBonusStar;
            AddCoins(starBonus);
        }
    }

    /// <summary>
    /// The two figures round differently. For finishXpos 1010, 151.5 rounds half-to-even to 152 for
    /// levelMeters, while the label truncates to 151m.
    /// </summary>
    public void SetFinishPos(float playerStartXpos, float finishXpos)
    {
        this.playerStartXpos = playerStartXpos;
        this.finishXpos = finishXpos;
        levelMeters = (int)Math.Round(finishXpos * 0.15f, 0);
        Debug.Log("levelMeters: " + finishXpos * 0.15f);
        allWheelieMetersText.text = "0m/" + (int)(finishXpos * 0.15f) + "m";
    }

    public void SetVehicleStrength(float vehicleStrength)
    {
        strengthMultiplier = vehicleStrength;
    }

    public void SetVehicleCoinsMultiplier(float amount)
    {
        vehicleCoinsMultiplier = amount;
    }

    /// <summary>
    /// Unlike DecreaseEnergy, the amount is not scaled by strength. A negative amount can still
    /// drain the bar and trigger the crash.
    /// </summary>
    public void FillEnergy(float amount)
    {
        energy += amount;
        if (energy < 0f)
        {
            energy = 0f;
            energyBarRectTransform.sizeDelta = new Vector2(energy * 2.174f, 40.6f);
            PlayerCrashed(false);
        }
        if (energy > 100f)
        {
            energy = 100f;
        }
    }

    /// <summary>
    /// Ignored after a crash. It banks the running wheelie and pays out any air wheelie.
    /// </summary>
    public void Finish()
    {
        if (!playerCrashed)
        {
            finished = true;
            WheelieEnd();
            AirWheelieEnd(true);
        }
    }

    public void HeadCollides()
    {
        // Hitting the head forfeits air-wheelie coins before the crash.
        AirWheelieEnd(false);
        PlayerCrashed(false);
    }

    public void RearWheelCollides()
    {
        // Landing on the rear wheel pays out the air wheelie. The timer reset is skipped after a
        // crash, when FixedUpdate no longer reads it.
        AirWheelieEnd(true);
        if (!playerCrashed)
        {
            rearWheelTime = 0f;
        }
    }

    public void FrontWheelCollides()
    {
        // A front-wheel touch forfeits the air wheelie and ends the wheelie, banking its coins.
        AirWheelieEnd(false);
        if (!playerCrashed)
        {
            frontWheelTime = 0f;
            WheelieEnd();
        }
    }

    /// <summary>
    /// The baseline is the current maxMeters, so only ground beyond the best point reached so far
    /// counts toward the streak.
    /// </summary>
    private void WheelieStart()
    {
        if (!wheelie && !finished)
        {
            wheelie = true;
            startWheelieMeters = maxMeters;
            wheelieObject.SetActive(true);
            dimWheelie = false;
            wheelieText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
            wheelieCoin.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            wheelieMetersText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
            wheelieCoinsText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Banks the streak into allWheelieMeters and pays its coins, meter bonuses included. It then
    /// starts a 2 s fade. Calling it with no wheelie running does nothing, so FixedUpdate can call
    /// it every step.
    /// </summary>
    private void WheelieEnd()
    {
        if (wheelie == true)
        {
            wheelie = false;
            wheelieBonus = false;
            allWheelieMeters = allWheelieMeters + tempWheelieMeters;
            tempWheelieMeters = 0f;
            allWheelieMetersText.text = (int)allWheelieMeters + "m/" + (int)(finishXpos * 0.15f) + "m";
            sessionCoins = sessionCoins + oneWheelieCoins;
            coins = coins + oneWheelieCoins;
            coinsText.text = coins + "";
            oneWheelieCoins = 0;
            oneWheelieBonusCoins = 0;
            dimWheelie = true;
            dimWheelieTime = 2f;
        }
    }

    /// <summary>
    /// Alpha falls from 1 to 0 over 2 s. The labels fade yellowish normally and reddish after a
    /// crash. At the end the object is hidden and the meter label reset.
    /// </summary>
    private void DimWheelie()
    {
        if (dimWheelie)
        {
            dimWheelieTime -= Time.deltaTime;

            if (!playerCrashed)
            {
                wheelieText.GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.5f, dimWheelieTime / 2f);
                wheelieMetersText.GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.5f, dimWheelieTime / 2f);
                wheelieCoinsText.GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.5f, dimWheelieTime / 2f);
            }
            else
            {
                wheelieText.GetComponent<Text>().color = new Color(0.9f, 0.5f, 0.5f, dimWheelieTime / 2f);
                wheelieMetersText.GetComponent<Text>().color = new Color(0.9f, 0.5f, 0.5f, dimWheelieTime / 2f);
                wheelieCoinsText.GetComponent<Text>().color = new Color(0.9f, 0.5f, 0.5f, dimWheelieTime / 2f);
            }
            wheelieCoin.GetComponent<Image>().color = new Color(1f, 1f, 1f, dimWheelieTime / 2f);

            if (dimWheelieTime <= 0f)
            {
                dimWheelie = false;
                wheelieMetersText.text = "0m";
                wheelieObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Worth 2 coins per meter per wheelieCoins. For example, a 25 m bonus with wheelieCoins 3 adds
    /// 150 to the pending wheelie coins.
    /// </summary>
    private void AddMeterBonus(int meters)
    {
        oneWheelieBonusCoins = oneWheelieBonusCoins + (meters * 2 * wheelieCoins);
        BonusMetersText.text = meters + "m BONUS!";
        BonusCoinsText.text = "+" + meters * 2 * wheelieCoins;

        dimWheelieBonus = true;
        dimWheelieBonusTime = 4f;
    }

    private void DimMeterBonus()
    {
        if (dimWheelieBonus)
        {
            dimWheelieBonusTime -= Time.deltaTime;

            BonusMetersText.GetComponent<Text>().color = new Color(1f, 1f, 1f, dimWheelieBonusTime / 4f);
            BonusCoinsText.GetComponent<Text>().color = new Color(1f, 1f, 1f, dimWheelieBonusTime / 4f);


            BonusCoin.GetComponent<Image>().color = new Color(1f, 1f, 1f, dimWheelieBonusTime / 4f);

            if (dimWheelieBonusTime <= 0f)
            {
                dimWheelieBonus = false;
            }
        }
    }

    /// <summary>
    /// Measures from the current maxMeters, like a wheelie.
    /// </summary>
    private void AirWheelieStart()
    {
        airWheelie = true;
        dimAirWheelie = false;
        startAirWheelieMeters = maxMeters;
    }

    /// <summary>
    /// reward true pays the accumulated coins. False discards them. Both paths start a 4 s fade,
    /// coloured by the reward flag.
    /// </summary>
    private void AirWheelieEnd(bool reward)
    {
        if (airWheelie)
        {
            airWheelie = false;
            airWheelieOn = false;

            tempAirWheelieMeters = 0f;

            dimAirWheelie = true;
            dimAirWheelieTime = 4f;
            airWheelieReward = reward;

            if (reward == true)
            {
                coins = coins + oneAirWheelieCoins;
                sessionCoins = sessionCoins + oneAirWheelieCoins;
                coinsText.text = coins + "";
            }
            else
            {
                oneAirWheelieCoins = 0;
            }
        }
    }

    /// <summary>
    /// Alpha falls from 1 to 0 over 4 s.
    /// </summary>
    private void DimAirWheelie()
    {
        if (dimAirWheelie)
        {
            dimAirWheelieTime -= Time.deltaTime;


            if (airWheelieReward)
            {
                AirWheelieText.GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.5f, dimAirWheelieTime / 4f);
                AirWheelieCoinsText.GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.5f, dimAirWheelieTime / 4f);
            }
            else
            {
                AirWheelieText.GetComponent<Text>().color = new Color(0.9f, 0.5f, 0.5f, dimAirWheelieTime / 4f);
                AirWheelieCoinsText.GetComponent<Text>().color = new Color(0.9f, 0.5f, 0.5f, dimAirWheelieTime / 4f);
            }
            AirWheelieCoin.GetComponent<Image>().color = new Color(1f, 1f, 1f, dimAirWheelieTime / 4f);

            if (dimAirWheelieTime <= 0f)
            {
                dimAirWheelie = false;
            }
        }
    }

    void FixedUpdate()
    {

        // Sum of absolute components, so a velocity of (3, -4) gives 7. UpdateGravelSound uses it.
        trunkSpeedXY = Mathf.Abs(vehicleRigidBody.velocity.x) + Mathf.Abs(vehicleRigidBody.velocity.y);

        // Escape is polled every physics step. While paused, Time.timeScale is 0, so FixedUpdate
        // stops and cannot pause twice.
        if (Input.GetKey(KeyCode.Escape) && !PlayerPrefsManager.instance.pause)
        {
            Pause();
        }

        // eulerAngles.z lies in [0, 360). CheckFlip's bands rely on that range.
        trunkAngle = vehicle.transform.eulerAngles.z;

        if (!PlayerPrefsManager.instance.pause && gameStarted)
        {
            DimWheelie();
            DimMeterBonus();
            DimAirWheelie();
            CheckFlip();
            FlipEffect();
            UpdateGravelSound();

            if (!playerCrashed)
            {
                if (!finished)
                {
                    // Inside FixedUpdate, deltaTime is the fixed step in game time. Dividing by
                    // timeScale turns it into real seconds: 0.02 at 1.3 adds about 0.0154.
                    gameTime += Time.deltaTime / Time.timeScale;
                }
                currentMeters = vehicle.transform.position.x * 0.15f;
                if (maxMeters < currentMeters)
                {
                    maxMeters = currentMeters;
                }


                playerPosition = vehicle.transform.position;

                rearWheelTime = rearWheelTime + Time.deltaTime;
                frontWheelTime = frontWheelTime + Time.deltaTime;

                // An air wheelie begins when a wheelie is running and both wheels have been off
                // the ground for over 1.1 s.
                if (rearWheelTime > 1.1f && frontWheelTime > 1.1f && wheelie && !airWheelieOn)
                {
                    airWheelieOn = true;
                    AirWheelieStart();
                }

                if (airWheelie)
                {
                    tempAirWheelieMeters = maxMeters - startAirWheelieMeters;
                    // Pays 20 coins per whole meter per wheelieCoins. The labels only become
                    // visible once that value is positive.
                    oneAirWheelieCoins = ((int)tempAirWheelieMeters) * 20 * wheelieCoins;
                    airWheelieCoinsText.text = "+" + oneAirWheelieCoins;

                    if (oneAirWheelieCoins > 0)
                    {
                        AirWheelieText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
                        AirWheelieCoinsText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
                        AirWheelieCoin.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }

                if (wheelie)
                {
                    tempWheelieMeters = maxMeters - startWheelieMeters;
                    wheelieMetersText.text = (int)tempWheelieMeters + "m";
                    // Example: 37.8 m, wheelieCoins 2 and 100 bonus coins give 37*2+100 = 174
                    // pending coins.
                    oneWheelieCoins = ((int)tempWheelieMeters) * wheelieCoins + oneWheelieBonusCoins;
                    wheelieCoinsText.text = "+" + oneWheelieCoins;

                    // Fires at whole meters divisible by 25. The latch then blocks repeats until a
                    // multiple of 26 clears it. Trace: 25 fires, 26 clears, 50 fires, 52 clears. A
                    // multiple skipped between steps gives no bonus.
                    if ((int)tempWheelieMeters > 1 && (int)tempWheelieMeters % 25 == 0 && wheelieBonus == false)
                    {
                        wheelieBonus = true;
                        AddMeterBonus((int)tempWheelieMeters);
                    }
                    if ((int)tempWheelieMeters > 1 && (int)tempWheelieMeters % 26 == 0 && wheelieBonus == true)
                    {
                        wheelieBonus = false;
                    }
                }
                else
                {
                    // A wheelie starts when the rear wheel touched within 0.1 s and the front has
                    // been up for over 0.8 s.
                    if (rearWheelTime < 0.1f && frontWheelTime > 0.8f)
                    {
                        WheelieStart();
                    }
                    else
                    {
                        WheelieEnd();
                    }
                }

                // Full energy of 100 gives a bar 218 units wide.
                energyBarRectTransform.sizeDelta = new Vector2(energy * 2.18f, 50f);
                minutes = (int)gameTime / 60;

                // Maps progress to a knob track from -320 to 320. With start 0 and finish 1000, x
                // 500 gives 500*0.64-320 = 0, the centre.
                distanceKnob.transform.localPosition = new Vector3((playerPosition.x - playerStartXpos) * (640f / finishXpos) - 320f, 5f, 0f);
                CoinEffect();
                PickCoinEffect();
            }
            else
            {
                // Crash analytics go out once. After 1.8 real seconds the scene reloads. A crash
                // after finishing never reloads, so the finish flow can complete.
                if (!restartFrame)
                {
                    restartFrame = true;
                    SendAnalyticsCrash();
                }

                timeToRestart += Time.deltaTime / Time.timeScale;
                if (!finished && timeToRestart > 1.8f && !showNewRecordScreen)
                {
                    timeToRestart = 0f;
                    Restart(true);


                }
            }

            if (finished)
            {
                finishText.SetActive(true);
                // Waits 2.5 real seconds after crossing the line before doing the one-time finish
                // work.
                finishTime = finishTime + Time.deltaTime / Time.timeScale;
                if (finishTime > 2.5f && !finishFrame)
                {
                    finishFrame = true;
                    countFinish++;

                    adAllowed = true;
                    // This save comes before SetStars adds its bonus. Those coins are written
                    // later, by the SaveSettings call inside LoadScene.
                    SaveSettings();

                    SetStars();
                    AddScoreToLeaderboard();
                    SendAnalyticsFinish();

                    if (CheckBestRecord() == true)
                    {
                        SaveBestRecord();
                    }

                    gameScreen.SetActive(false);
                    finishScreen.SetActive(true);



                }
            }
        }
    }

    /// <summary>
    /// Backward rotation: the angle passes 45–135, then 135–225, then above 225, then returns to 45
    /// or below, which sets sb. Forward rotation starts at 45 or below, climbs above 225, drops
    /// through 135–225 and 45–135, then rises above 225 again, which sets sf. Either one pays out
    /// once.
    /// </summary>
    private void CheckFlip()
    {

        if (trunkAngle > 225f)
        {
            sb4 = true;
            sf4 = true;

            if (sf2 && sf1)
            {

                sf = true;
            }
        }
        else if (trunkAngle > 135f)
        {
            // Being upside down keeps the timeout at zero. The 1.4 s limit counts only time spent
            // outside this band.
            flipTimer = 0f;
            sb3 = true;
            sb4 = false;
            if (sf4)
            {
                sf3 = true;
            }
        }
        else if (trunkAngle > 45f)
        {
            sb2 = true;
            sb3 = false;
            if (sf3)
            {
                sf2 = true;
            }
        }
        else
        {
            if (sb2 && sb3 && sb4)
            {
                sb = true;
            }
            sf1 = true;
        }

        if (sb3 || sf3)
        {
            flipTimer = flipTimer + Time.deltaTime * 10f;
            if (flipTimer > 14f)
            {
                sb2 = false;
                sb3 = false;
                sb4 = false;
                sb = false;
                sf1 = false;
                sf2 = false;
                sf3 = false;
                sf4 = false;
                sf = false;
            }
        }

        if (sb || sf)
        {
            if (!playerCrashed)
            {
                flipEffectTime = 3f;
                flipCount++;
                // Flips 1–3 pay 25×wheelieCoins, 4–6 pay 10×, and later flips 2×. With
                // wheelieCoins 2 the third flip pays 50, the fourth 20 and the seventh 4.
                if (flipCount <= 3)
                {
                    flipCoins = wheelieCoins * 25;
                }
                else if (flipCount > 3 && flipCount <= 6)
                {
                    flipCoins = wheelieCoins * 10;
                }
                else {
                    flipCoins = wheelieCoins * 2;
                }

                if (sb)
                {
                    FlipText.text = "BACKFLIP";
                    AddCoins(flipCoins);
                }
                else
                {
                    FlipText.text = "FLIP";
                    AddCoins(flipCoins);
                }

                sb3 = false;
                sb4 = false;
                sb = false;
                sf1 = false;
                sf2 = false;
                sf3 = false;
                sf4 = false;
                sf = false;
            }
        }
    }

    /// <summary>
    /// Fades the flip label over 3 s and shows the latest flipCoins value.
    /// </summary>
    private void FlipEffect()
    {
        if (flipEffectTime > 0f)
        {
            flipEffectTime -= Time.deltaTime;
            FlipText.GetComponent<Text>().color = new Color(1f, 1f, 1f, flipEffectTime / 3f);
            FlipCoinsText.text = "+" + flipCoins;
            FlipCoinsText.GetComponent<Text>().color = new Color(1f, 1f, 1f, flipEffectTime / 3f);
            flipCoin.GetComponent<Image>().color = new Color(1f, 1f, 1f, flipEffectTime / 3f);
        }
    }

    /// <summary>
    /// Runs only once per run. It banks the current wheelie, then destroys hinge joints so the
    /// rider goes limp. arm, leg1 and leg2 each need at least two HingeJoint2D components, because
    /// index 1 is removed.
    /// </summary>
    public void PlayerCrashed(bool bomb)
    {
        if (!playerCrashed)
        {
            playerCrashed = true;
            if (!finished)
            {
                crashedText.SetActive(true);
            }

            WheelieEnd();

            Destroy(arm.GetComponents<HingeJoint2D>()[1]);
            Destroy(body.GetComponent<HingeJoint2D>());
            Destroy(leg1.GetComponents<HingeJoint2D>()[1]);
            Destroy(leg2.GetComponents<HingeJoint2D>()[1]);

            // A bomb crash also stops the music and throws the body up and forward with a spin.
            if (bomb)
            {
                SoundGameManager.instance.PlayExplosion();
                SoundGameManager.instance.StopMusic();
                body.GetComponent<Rigidbody2D>().AddForce(new Vector2(50f, 250f));
                body.GetComponent<Rigidbody2D>().AddTorque(-600f);
            }
        }
    }

    /// <summary>
    /// Sends a per-level start event every run. Milestone events go out only on the 1st, 5th, 10th
    /// and 50th saved start.
    /// </summary>
    private void SendAnalyticsStart()
    {
        String name1 = "StartGame" + levelselection;
        var values1 = new Dictionary<string, object>
        {
            { "vehicle", vehicleselection }
        };
        Analytics.CustomEvent(name1, values1);



        if (countStart == 1)
        {
            String name = "StartDrive1";
            var values = new Dictionary<string, object>
            {
                { "level", levelselection },
                { "vehicle", vehicleselection }
            };
            Analytics.CustomEvent(name, values);
        }
        else if (countStart == 5)
        {
            String name = "StartDrive5";
            var values = new Dictionary<string, object>
            {
                { "level", levelselection },
                { "vehicle", vehicleselection }
            };
            Analytics.CustomEvent(name, values);
        }
        else if (countStart == 10)
        {
            String name = "StartDrive10";
            var values = new Dictionary<string, object>
            {
                { "level", levelselection },
                { "vehicle", vehicleselection }
            };
            Analytics.CustomEvent(name, values);
        }
        else if (countStart == 50)
        {
            String name = "StartDrive50";
            var values = new Dictionary<string, object>
            {
                { "level", levelselection },
                { "vehicle", vehicleselection }
            };
            Analytics.CustomEvent(name, values);
        }
    }

    /// <summary>
    /// The crash event is named after the level itself. SendAnalyticsFinish uses the same name and
    /// adds the star count.
    /// </summary>
    private void SendAnalyticsCrash()
    {
        String name = levelselection;
        var values = new Dictionary<string, object>
            {
                { "level", levelselection },
            { "vehicle", vehicleselection },
        };
        Analytics.CustomEvent(name, values);
    }

    private void SendAnalyticsFinish()
    {
        String name = levelselection;
        var values = new Dictionary<string, object>
            {
                { "level", levelselection },
                { "vehicle", vehicleselection },
                { "stars", stars },
        };
        Analytics.CustomEvent(name, values);
    }

    /// <summary>
    /// Scale falls from 1.2 back to 1 over 0.5 real seconds, because the elapsed time is divided by
    /// timeScale.
    /// </summary>
    private void CoinEffect()
    {
        if (addCoinsEffect)
        {
            coinEffectTime -= Time.deltaTime / Time.timeScale;
            coinsTextObject.transform.localScale = new Vector3(1f + coinEffectTime * 0.4f, 1f + coinEffectTime * 0.4f, 1f);

            if (coinEffectTime <= 0f)
            {
                addCoinsEffect = false;
                coinsTextObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Fades the "+n" pickup text and its icon over 0.8 s of game time.
    /// </summary>
    private void PickCoinEffect()
    {
        if (pickCoinsEffect)
        {
            pickCoinEffectTime -= Time.deltaTime;
            pickCoinsText.GetComponent<Text>().color = new Color(1f, 1f, 0.5f, pickCoinEffectTime / 0.8f);
            pickCoinImage.GetComponent<Image>().color = new Color(1f, 1f, 1f, pickCoinEffectTime / 0.8f);

            if (pickCoinEffectTime <= 0)
            {
                pickCoinsEffect = false;

            }

        }
    }

    /// <summary>
    /// Gravel plays only while a wheel touched within 0.1 s. At speed 7, volume is 0.14 with gas
    /// held and 0.07 without.
    /// </summary>
    private void UpdateGravelSound()
    {
        if (rearWheelTime < 0.1f || frontWheelTime < 0.1f)
        {
            if (gasButtonDown)
            {
                SoundGameManager.instance.SetGravelVolume(trunkSpeedXY * 0.02f);
            }
            else
            {
                SoundGameManager.instance.SetGravelVolume(trunkSpeedXY * 0.01f);
            }
        }
        else
        {
            SoundGameManager.instance.SetGravelVolume(0f);
        }
    }

    public void StartGame()
    {
        // Guarded, so the music and time-scale setup happen once per scene.
        if (!gameStarted)
        {
            gameStarted = true;

            startScreen.SetActive(false);
            gameScreen.SetActive(true);

            Time.timeScale = timeScale;

            SoundGameManager.instance.StartMusic();
            SoundGameManager.instance.PlayGravel();
        }
    }

    void AddScoreToLeaderboard()
    {
        if (PlayerPrefsManager.instance.loggedIn == true)
        {
            // The score is in hundredths of a meter: 123.45 m is posted as about 12345.
            GooglePGames.Instance().AddScoreToLeaderBoard((int)(allWheelieMeters * 100f));
        }
    }

    public void Pause()
    {
        if (gameStarted)
        {
            PlayerPrefsManager.instance.pause = true;
            SoundGameManager.instance.StopMusic();
            SoundGameManager.instance.StopGravel();
            gameScreen.SetActive(false);
            pauseScreen.SetActive(true);
            pauseButton.SetActive(false);
            bestTimeTextObject.SetActive(false);

            // A time scale of 0 also stops FixedUpdate, which freezes all timers and effects.
            Time.timeScale = 0f;
        }
    }

    public void Resume()
    {
        PlayerPrefsManager.instance.pause = false;
        SoundGameManager.instance.StartMusic();
        SoundGameManager.instance.PlayGravel();
        pauseScreen.SetActive(false);
        gameScreen.SetActive(true);
        pauseButton.SetActive(true);
        bestTimeTextObject.SetActive(true);

        Time.timeScale = timeScale;
    }

    public void AreYouSureRestart()
    {
        restartWindow.SetActive(true);
    }

    /// <summary>
    /// false only closes the confirmation window. true reloads the game scene, whose new controller
    /// re-reads saved state in Start.
    /// </summary>
    public void Restart(bool yes)
    {
        restartWindow.SetActive(false);

        if (yes)
        {
            pauseScreen.SetActive(false);
            Time.timeScale = initTimeScale;
            LoadScene("GameRunning");
        }
    }

    public void RestartCrashed(float x, float y, int coins)
    {
    }

    public void AreYouSureExit()
    {
        exitWindow.SetActive(true);
    }

    /// <summary>
    /// Restores normal time for the menu and sets fromGameScreen before leaving.
    /// </summary>
    public void Exit(bool yes)
    {
        if (yes)
        {
            SoundGameManager.instance.StopMusic();
            Time.timeScale = 1f;
            PlayerPrefsManager.instance.fromGameScreen = 1;
            LoadScene("Menu");
        }
        else
        {
            exitWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Saves first, so coins and counters earned in the run survive the scene change.
    /// </summary>
    private void LoadScene(string scene)
    {
        SaveSettings();
        SceneManager.LoadScene(scene);
    }

    private bool CheckBestRecord()
    {
        // A tie with the previous best is not a new record.
        if (allWheelieMeters > prevBestRecord)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void SaveBestRecord()
    {
        PlayerPrefsManager.instance.bestRecord = allWheelieMeters;
        PlayerPrefsManager.instance.SaveBestRecord();
    }


    /// <summary>
    /// Load must run before the fields are copied, or they would hold stale values.
    /// </summary>
    void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        coins = PlayerPrefsManager.instance.coins;
        wheelieCoins = PlayerPrefsManager.instance.wheelieCoins;
        countStart = PlayerPrefsManager.instance.countStart;
        countFinish = PlayerPrefsManager.instance.countFinish;

        levelselection = PlayerPrefsManager.instance.levelselection;
        vehicleselection = PlayerPrefsManager.instance.vehicleselection;
        prevBestRecord = PlayerPrefsManager.instance.bestRecord;
        adAllowed = PlayerPrefsManager.instance.adAllowed;
    }

    /// <summary>
    /// Writes only coins, the two counters and adAllowed. The best record is saved separately
    /// through SaveBestRecord.
    /// </summary>
    void SaveSettings()
    {
        PlayerPrefsManager.instance.coins = coins;
        PlayerPrefsManager.instance.countStart = countStart;
        PlayerPrefsManager.instance.countFinish = countFinish;
        PlayerPrefsManager.instance.adAllowed = adAllowed;
        PlayerPrefsManager.instance.Save();
    }
}
