/*
 * Shows or hides the terrainObjects group at start according to the saved level path; only
 * "Levels4" hides it.
 */
using UnityEngine;

public class SetTerrain : MonoBehaviour
{
    private string levelpath;
    public GameObject terrainObjects;

    // Use this for initialization
    void Start()
    {
        LoadSettings();
        // Activating first means that a level path outside the four listed also leaves the objects
        // visible.
        terrainObjects.SetActive(true);
        if (levelpath.Equals("Levels1"))
        {
            terrainObjects.SetActive(true);
        }
        else if (levelpath.Equals("Levels2"))
        {
            terrainObjects.SetActive(true);
        }
        else if (levelpath.Equals("Levels3"))
        {
            terrainObjects.SetActive(true);
        }
        else if (levelpath.Equals("Levels4"))
        {
            terrainObjects.SetActive(false);
        }

    }
    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        levelpath = PlayerPrefsManager.instance.GetLevelPath();
    }
}
