/*
 * Draws a smoothed frame time and frame rate at the right end of a thin strip along the top of the
 * screen.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private float deltaTime = 0.0f;

  private void Update()
    {
        // Moving average: each frame shifts the value 10% toward the latest frame time, so 0.02
        // with a 0.03 frame becomes 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    private void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.LowerRight;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
