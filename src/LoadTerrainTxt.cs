using System.IO;
using UnityEngine;
public class LoadTerrainTxt
{
    private string levelselection;

    private int terrainSteps;
    private string[] heights;
    private string levelPath;
    public LoadTerrainTxt()
    {
    }

    /// <summary>
    /// Always returns 4000 values, and entries past the file's data stay 0. The resource name joins
    /// its parts with no separator: verticalPart "Bottom" and stage 2 give
    /// "&lt;level&gt;_terrainBottom2". Only the first line is read, as semicolon-separated heights,
    /// and it may hold at most 4000 values.
    /// </summary>
    public float[] loadTerrain(int stagePart, string verticalPart)//read the heights of the terrain
    {
        LoadSettings();
        terrainSteps = 4000;//The max width of the stage

        float[] pos = new float[terrainSteps];
        heights = new string[0];//no file leaves every height at 0
        TextAsset txt = Resources.Load<TextAsset>("Stages/" + levelselection + "_terrain" + verticalPart + "" + stagePart);//For reading use txt files

        if (txt != null)
        {
            using (StreamReader sr = new StreamReader(new MemoryStream(txt.bytes)))//decode text
            {
                string s = sr.ReadLine();//reads the whole first line in the file
                heights = s.Split(';');//finds heights from the line
                sr.Close();
            }
        }

        for (int i = 0; i < heights.Length; i++)//create pos array with heights data
        {
            pos[i] = float.Parse(heights[i]) * 1;
        }

        return pos;
    }
    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        levelselection = PlayerPrefsManager.instance.levelselection;
    }
}
