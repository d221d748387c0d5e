/*
 * Shows the end-of-level results: level name, wheelie distance against the level length, coins
 * earned and the coin total, stars and a star bonus, then reveals them one after another. Start
 * reads the run's figures from the WorldController object and the saved settings. SetInfo fills
 * the texts and makes every element transparent, and SetStars chooses which yellow stars are
 * active and stores a higher star count. Update then raises each element's alpha on a fixed
 * schedule measured with game speed divided out, and finally shows the continue button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishScreen : MonoBehaviour
{
    private GameObject worldController;

    public Text levelText;
    public Text wheelieText;
    public Text coinsText;
    public GameObject newBestWheelie;
    public GameObject continueButton;
    public GameObject[] starsGrey;
    public GameObject[] starsYellow;
    private int levelStars;

    public GameObject starBonus;
    public Text coinsQuantityText;
    private string levelselection;

    private float time;
    private float effectTime;
    private int stars;
    private float gameTime;
    private int minutes;
    private float allWheelieMeters;

    // Use this for initialization
    void Start()
    {
        worldController = GameObject.Find("WorldController");
        gameTime = worldController.GetComponent<WorldController>().gameTime;
        // The cast truncates before the integer division, so 135.7 seconds gives 2 minutes.
        minutes = (int)gameTime / 60;

        allWheelieMeters = worldController.GetComponent<WorldController>().allWheelieMeters;


        // Settings must be loaded before SetInfo, because SetStars compares the run's stars with
        // the saved count read here.
        LoadSettings();
        SetInfo();
    }

    private void SetInfo()
    {
        levelText.text = PlayerPrefsManager.instance.levelselection;
        // Distance is rounded to one decimal, so 12.345 shows as "12.3m / " followed by the level
        // length.
        wheelieText.text = "Your wheelie: \n" + System.Math.Round(allWheelieMeters, 1) + "m / " + worldController.GetComponent<WorldController>().levelMeters + "m";
        coinsText.text = "Coins +" + worldController.GetComponent<WorldController>().sessionCoins;
        coinsQuantityText.text = worldController.GetComponent<WorldController>().coinsQuantity + " Coins";
        // The new-record label appears only when this run strictly beats the previous best; an
        // equal distance does not count.
        if (allWheelieMeters > worldController.GetComponent<WorldController>().prevBestRecord)
        {
            newBestWheelie.SetActive(true);
        }
        else
        {
            newBestWheelie.SetActive(false);
        }

        // Every result element starts fully transparent and the continue button starts hidden, so
        // Update can fade them in one by one.
        levelText.color = new Color(levelText.color.r, levelText.color.g, levelText.color.b, 0);
        wheelieText.color = new Color(wheelieText.color.r, wheelieText.color.g, wheelieText.color.b, 0);
        for (int i = 0; i < 5; i++)
        {
            // Each star keeps the colour of the first star in its row, with alpha set to zero; the
            // loops index five entries, so each array needs at least five.
            starsGrey[i].GetComponent<Image>().color = new Color(starsGrey[0].GetComponent<Image>().color.r, starsGrey[0].GetComponent<Image>().color.g, starsGrey[0].GetComponent<Image>().color.b, 0);
        }
        for (int i = 0; i < 5; i++)
        {
            starsYellow[i].GetComponent<Image>().color = new Color(starsYellow[0].GetComponent<Image>().color.r, starsYellow[0].GetComponent<Image>().color.g, starsYellow[0].GetComponent<Image>().color.b, 0);
        }
        newBestWheelie.GetComponent<Text>().color = new Color(newBestWheelie.GetComponent<Text>().color.r, newBestWheelie.GetComponent<Text>().color.g, newBestWheelie.GetComponent<Text>().color.b, 0);
        coinsText.color = new Color(coinsText.color.r, coinsText.color.g, coinsText.color.b, 0);
        starBonus.GetComponent<Text>().color = new Color(starBonus.GetComponent<Text>().color.r, starBonus.GetComponent<Text>().color.g, starBonus.GetComponent<Text>().color.b, 0);
        continueButton.SetActive(false);

        SetStars();
    }

    private void SetStars()
    {
        stars = worldController.GetComponent<WorldController>().stars;
        Debug.Log("stars: " + stars);
        // All five yellow stars are first deactivated and then the first "stars" of them are
        // reactivated, so 3 stars leaves indices 0 to 2 active.
        for (int j = 0; j < 5; j++)
        {
            starsYellow[j].SetActive(false);
        }
        for (int j = 0; j < stars; j++)
        {
            starsYellow[j].SetActive(true);
        }

        // The saved star count is only raised, never lowered, so a weaker run keeps the earlier
        // best.
        if (stars > levelStars)
        {
            PlayerPrefsManager.instance.levelStars = stars;
            PlayerPrefsManager.instance.SaveLevelStars();
        }
        // With no bonus the bonus label is deactivated; Update still sets its alpha, but an
        // inactive object stays hidden.
        if (worldController.GetComponent<WorldController>().starBonus > 0)
        {
            starBonus.GetComponent<Text>().text = stars + " star bonus \n +" + worldController.GetComponent<WorldController>().starBonus + " coins";
        }
        else
        {
            starBonus.SetActive(false);
        }
    }

    void Update()
    {
        // Frame time is divided by the time scale, so the reveal keeps the same pace even when
        // game speed is slowed.
        time += Time.deltaTime / Time.timeScale;
        // effectTime is reset each frame and then raised step by step, so each threshold is a
        // running total: level text 0.1 s, wheelie text 0.4 s, grey stars 0.8 s, yellow stars 1.2,
        // 1.4, 1.6, 1.8 and 2.0 s, record label 2.4 s, coins 2.9 s, star bonus 3.2 s and continue
        // button 3.5 s.
        effectTime = 0.1f;
        if (time > effectTime)
        {
            // Alpha is the time passed since the threshold, so the text reaches full opacity one
            // second after it.
            levelText.color = new Color(levelText.color.r, levelText.color.g, levelText.color.b, time - effectTime);
        }
        effectTime += 0.3f;
        if (time > effectTime)
        {
            wheelieText.color = new Color(wheelieText.color.r, wheelieText.color.g, wheelieText.color.b, time - effectTime);
        }
        effectTime += 0.4f;
        if (time > effectTime)
        {
            for (int i = 0; i < 5; i++)
            {
                // Grey stars jump straight to 30% opacity instead of fading.
                starsGrey[i].GetComponent<Image>().color = new Color(starsGrey[0].GetComponent<Image>().color.r, starsGrey[0].GetComponent<Image>().color.g, starsGrey[0].GetComponent<Image>().color.b, 0.3f);
            }
        }
        effectTime += 0.4f;
        if (time > effectTime)
        {
            // Yellow stars pop in at full opacity one at a time; stars that SetStars left inactive
            // stay hidden even though their alpha is set.
            starsYellow[0].GetComponent<Image>().color = new Color(starsYellow[0].GetComponent<Image>().color.r, starsYellow[0].GetComponent<Image>().color.g, starsYellow[0].GetComponent<Image>().color.b, 1);
        }
        effectTime += 0.2f;
        if (time > effectTime)
        {
            starsYellow[1].GetComponent<Image>().color = new Color(starsYellow[0].GetComponent<Image>().color.r, starsYellow[0].GetComponent<Image>().color.g, starsYellow[0].GetComponent<Image>().color.b, 1);
        }
        effectTime += 0.2f;
        if (time > effectTime)
        {
            starsYellow[2].GetComponent<Image>().color = new Color(starsYellow[0].GetComponent<Image>().color.r, starsYellow[0].GetComponent<Image>().color.g, starsYellow[0].GetComponent<Image>().color.b, 1);
        }
        effectTime += 0.2f;
        if (time > effectTime)
        {
            starsYellow[3].GetComponent<Image>().color = new Color(starsYellow[0].GetComponent<Image>().color.r, starsYellow[0].GetComponent<Image>().color.g, starsYellow[0].GetComponent<Image>().color.b, 1);
        }
        effectTime += 0.2f;
        if (time > effectTime)
        {
            starsYellow[4].GetComponent<Image>().color = new Color(starsYellow[0].GetComponent<Image>().color.r, starsYellow[0].GetComponent<Image>().color.g, starsYellow[0].GetComponent<Image>().color.b, 1);
        }
        effectTime += 0.4f;
        if (time > effectTime)
        {
            newBestWheelie.GetComponent<Text>().color = new Color(newBestWheelie.GetComponent<Text>().color.r, newBestWheelie.GetComponent<Text>().color.g, newBestWheelie.GetComponent<Text>().color.b, time - effectTime);
        }
        effectTime += 0.5f;
        if (time > effectTime)
        {
            coinsText.color = new Color(coinsText.color.r, coinsText.color.g, coinsText.color.b, time - effectTime);
        }
        effectTime += 0.3f;
        if (time > effectTime)
        {
            starBonus.GetComponent<Text>().color = new Color(starBonus.GetComponent<Text>().color.r, starBonus.GetComponent<Text>().color.g, starBonus.GetComponent<Text>().color.b, time - effectTime);
        }
        effectTime += 0.3f;
        // The activeSelf check means SetActive is called only on the first frame past the
        // threshold.
        if (time > effectTime && !continueButton.activeSelf)
        {
            continueButton.SetActive(true);
        }
    }

    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        levelselection = PlayerPrefsManager.instance.levelselection;
        levelStars = PlayerPrefsManager.instance.levelStars;
    }
}
