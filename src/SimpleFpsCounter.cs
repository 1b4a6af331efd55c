/*
 * Shows the current frames per second, plus the lowest and highest values seen so far, in an OnGUI
 * label. A coroutine Start samples 1/deltaTime periodically and shows "Pause" whenever timeScale
 * is not exactly 1.
 */
using UnityEngine;
using System.Collections;

public class SimpleFpsCounter : MonoBehaviour
{
    /// <summary>
    /// The rect is given in fractions of the smaller screen side and converted once in Awake. On
    /// 1920x1080, a width of 0.25 becomes 270 px and a height of 0.1 becomes 108 px.
    /// </summary>
    public Rect InfoRect = new Rect(0.01f, 0.01f, 0.25f, 0.1f);

    public int Depth = -100;

    public float RefreshRate = 0.1f;
    public float FontSize = 32;
    public Color FontColor = Color.red;

    private string label = string.Empty;
    private int count = 0;
    /// <summary>
    /// min and max start at the extreme int values so the first sample sets both.
    /// </summary>
    private int min = int.MaxValue;
    private int max = int.MinValue;

    private Rect infoRect;
    private GUIStyle style = new GUIStyle();

    void Awake()
    {
        infoRect = ConvertRect(InfoRect);
        style.fontSize = (int)FontSize;
        style.normal.textColor = FontColor;
        style.fontStyle = FontStyle.Bold;
    }

    private Rect ConvertRect(Rect relativeRect)
    {
        return new Rect(Convert(relativeRect.x), Convert(relativeRect.y), Convert(relativeRect.width), Convert(relativeRect.height));
    }

    private float Convert(float relative)
    {
        return relative * Mathf.Min(Screen.width, Screen.height);
    }

    IEnumerator Start()
    {
        while (true)
        {
            if (Time.timeScale == 1f)
            {
                // While running, each pass waits RefreshRate twice, so the label changes about
                // every 2 * RefreshRate. Each sample uses only the last frame's deltaTime: 0.02
                // gives 50.
                yield return new WaitForSeconds(RefreshRate);
                count = Mathf.RoundToInt(1.0f / Time.deltaTime);
                min = Mathf.Min(count, min);
                max = Mathf.Max(count, max);
                label = "FPS: " + count.ToString() + " (" + min.ToString() + "-" + max.ToString() + ")";
            }
            else
            {
                label = "Pause";
            }
            yield return new WaitForSeconds(RefreshRate);
        }
    }

    void OnGUI()
    {
        // In Unity's GUI, a lower depth draws on top, so -100 keeps the counter above other OnGUI
        // content.
        GUI.depth = Depth;
        GUI.Label(infoRect, label, style);
    }
}
