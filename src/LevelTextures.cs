/*
 * Loads the two sky sprites for the selected level from Resources at start and assigns them to the
 * renderers of the two sky objects.
 */
using UnityEngine;

public class LevelTextures : MonoBehaviour
{
    private string levelpath;
    private SpriteRenderer[] spriteRendererBg;
    private SpriteRenderer[] spriteRendererTerrain;

    public GameObject sky1Object;
    public GameObject sky2Object;
    private SpriteRenderer spriteRendererSky1;
    private SpriteRenderer spriteRendererSky2;
    // Use this for initialization
    void Start()
    {
        LoadSettings();
        spriteRendererSky1 = sky1Object.GetComponent<SpriteRenderer>();
        // Sprites come from "Stages/<level path>/sky1" and "sky2"; if a file is missing the
        // as-cast yields null and the renderer shows no sprite.
        spriteRendererSky1.sprite = Resources.Load("Stages/" + levelpath + "/sky1", typeof(Sprite)) as Sprite;
        spriteRendererSky2 = sky2Object.GetComponent<SpriteRenderer>();
        spriteRendererSky2.sprite = Resources.Load("Stages/" + levelpath + "/sky2", typeof(Sprite)) as Sprite;
    }
    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        levelpath = PlayerPrefsManager.instance.GetLevelPath();
    }
}
