using UnityEngine;

/// <summary>
/// Builds the visible ground as one quad per height, and the band hangs 45 world units below the
/// surface line.
/// </summary>
public class TerrainTexturesBottom : MonoBehaviour
{
    private string levelselection;
    public int stageNumber;
    private float terrainScale;
    private LoadTerrainTxt loadTerrainTxt;
    private float[] terrainArray;
    private MeshRenderer meshRenderer;
    public Texture2D[] textureStage;

    // Use this for initialization
    void Start()
    {
        LoadSettings();
        terrainScale = 0.3f;

        var terrain = GetComponent<MeshFilter>();   // grab the mesh fliter so we can generate the terrain
        Mesh mesh = new Mesh();  // create a new mesh to store the terrain
        terrain.mesh = mesh;  // we pass it back to the terrain

        meshRenderer = GetComponent<MeshRenderer>();
        // A texture is picked by the level's index in levelNames, so textureStage must follow that
        // order and length. With no match, the material keeps its own texture. Reading .material
        // gives this renderer its own material copy.
        for (int i = 0; i < PlayerPrefsManager.instance.levelNames.Length; i++)
        {
            if (levelselection.Equals(PlayerPrefsManager.instance.levelNames[i]))
            {
                meshRenderer.material.mainTexture = textureStage[i];
            }
        }

        loadTerrainTxt = new LoadTerrainTxt();
        terrainArray = loadTerrainTxt.loadTerrain(stageNumber, "Bottom");
      
        int terWidth = terrainArray.Length;
        Vector3[] Stageverticies = new Vector3[terWidth * 4];//create new array of Vector3
        float higher;
        float terXStep = 5;//distance between consecutive heights
        // Same x formula as TerrainColliderBottom, so the mesh edge lines up with the collider.
        float f = (stageNumber - 1) * 1000;//value of f varies accodording to current stage number
        float xOffSet = terXStep + f; //lenght of the terrain
        // Starting lower at the first height makes the first column's left edge equal its right
        // edge.
        float lower = terrainArray[0];
        float zValue = -2.9f;

        for (var i = 0; i < terWidth; i++)// Create the 4 corners for each column
        {
            higher = terrainArray[i];
            // Corner order per column: 0 bottom-left, 1 bottom-right, 2 top-left, 3 top-right. The
            // bottom edge copies the surface slope shifted down 45, so the band is 45 units thick
            // everywhere.
            Stageverticies[i * 4] = new Vector3((xOffSet - terXStep) * terrainScale, (lower * terrainScale) - 45, zValue);
            Stageverticies[i * 4 + 1] = new Vector3(xOffSet * terrainScale, (higher * terrainScale) - 45, zValue);
            Stageverticies[i * 4 + 2] = new Vector3((xOffSet - terXStep) * terrainScale, lower * terrainScale, zValue);
            Stageverticies[i * 4 + 3] = new Vector3(xOffSet * terrainScale, higher * terrainScale, zValue);
            xOffSet += terXStep;//increment x position
            lower = higher;//set lower = higher
        }

        int[] triangles = new int[terWidth * 6];// create new triangles array for the mesh skeleton
        for (var i = 0; i < terWidth; i++)//two triangles for each column, side by side on the x
        {
            // The order 0-2-1 and 1-2-3 winds clockwise as seen from the camera, which Unity
            // treats as front-facing. Reversing it would turn the faces away.
            triangles[i * 6] = i * 4;
            triangles[i * 6 + 1] = 2 + i * 4;
            triangles[i * 6 + 2] = 1 + i * 4;

            triangles[i * 6 + 3] = 1 + i * 4;
            triangles[i * 6 + 4] = 2 + i * 4;
            triangles[i * 6 + 5] = 3 + i * 4;
        }
        Vector2[] uv = new Vector2[terWidth * 4];
        for (int i = 0; i < terWidth; i++)
        {
            // The texture repeats every 30 columns, and each column covers 1/30 ≈ 0.0333 of its
            // width: column 31 gets UVx 1/30.
            float tiles = 30;
            float UVx = (i % tiles) / tiles;//UV x 
            // v runs from 0 at the bottom to 1 at the surface, so the texture stretches over the
            // full band height.
            uv[i * 4] = new Vector2(UVx, (0));//UV x and y
            uv[i * 4 + 1] = new Vector2(UVx + 0.0333f, (0));
            uv[i * 4 + 2] = new Vector2(UVx, (1));
            uv[i * 4 + 3] = new Vector2(UVx + 0.0333f, (1));
        }

        mesh.vertices = Stageverticies;// now we add it to the mesh - connect up the skeleton with the triangles array
        mesh.triangles = triangles;
        mesh.uv = uv;

    }
    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        levelselection = PlayerPrefsManager.instance.levelselection;
    }
}
