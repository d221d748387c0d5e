using System.Collections.Generic;
using UnityEngine;
using System.IO;// for reading and writing files
using System.Linq;

/// <summary>
/// Builds the ground's edge collider from the stage's bottom heights, using the same x layout as
/// TerrainTexturesBottom so the physics matches the drawn mesh.
/// </summary>
public class TerrainColliderBottom : MonoBehaviour
{
    private string levelpath;
    public int stageNumber;

    private float[] terrainArray;

    public PhysicsMaterial2D terrainMaterial;
    public PhysicsMaterial2D terrainMaterialIce;

    private LoadTerrainTxt loadTerrainTxt;
    private float[] positionsArray;
    private EdgeCollider2D col;
    private float terrainScale;
    private string bikeselection;


    List<Vector2> newVerticies = new List<Vector2>();

    // Use this for initialization
    void Start()
    {
        LoadSettings();
        terrainScale = 0.3f;
        loadTerrainTxt = new LoadTerrainTxt();
        terrainArray = loadTerrainTxt.loadTerrain(stageNumber, "Bottom");
        col = gameObject.AddComponent<EdgeCollider2D>();

        float terXStep = 5;//distance between consecutive heights
        // Stage n starts 1000 height units further along. After the 0.3 scale, stage 2's first
        // point sits at x = 1005 × 0.3 = 301.5, and points are 1.5 world units apart.
        float f = (stageNumber -1) * 1000;//value of f varies accodording to current stage number
        float xOffSet = terXStep + f; //lenght of the terrain

        for (var i = 0; i < terrainArray.Length; i++)// fill a new verticies list with coordinates
        {
            // All 4000 entries become points, including the zero heights past the file's data.
            newVerticies.Add(new Vector2(xOffSet * terrainScale, terrainArray[i]* terrainScale));
            xOffSet += terXStep;//increment x position
        }
        col.points = newVerticies.ToArray();//set points to new list

        // Levels3 gets the ice material. A path not listed leaves the collider without an assigned
        // material.
        if (levelpath.Equals("Levels1"))
        {
            col.sharedMaterial = terrainMaterial;
        }
        else if (levelpath.Equals("Levels2"))
        {
            col.sharedMaterial = terrainMaterial;
        }
        else if (levelpath.Equals("Levels3"))
        {
            col.sharedMaterial = terrainMaterialIce;
        }
        else if (levelpath.Equals("Levels4"))
        {
            col.sharedMaterial = terrainMaterial;
        }
    }

    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        levelpath = PlayerPrefsManager.instance.GetLevelPath();
    }
}
