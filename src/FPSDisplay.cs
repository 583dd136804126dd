/*
 * Shows a smoothed frames-per-second readout as white text in the top-left corner, with its size
 * scaled from the screen height.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    
    float deltaTime = 0.0f;

    void Update()
    {
        // Moves the stored frame time a tenth of the way toward the latest frame each update, so
        // the readout stays steady, e.g. 0.020 with a 0.030 frame becomes 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        float fps = 1.0f / deltaTime;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 50;
        style.normal.textColor = Color.white;

        string text = string.Format("FPS: {0:0.}", fps);
        GUI.Label(rect, text, style);
    }
}
