/*
 * Keeps a single persistent instance in macOS players only; on other platforms, and for any later
 * duplicate, the object destroys itself. The kept instance draws the label text every OnGUI.
 */
using UnityEngine;

public class OSXHandler : MonoBehaviour
{
    public static OSXHandler Instance;

    private string text = "OS X Build";
    private GUIStyle style;

    private Rect rect = new Rect(0f, 0f, 100f, 100f);

    /// <summary>
    /// Zero alpha makes the drawn label fully transparent.
    /// </summary>
    private Color color = new Color(0, 0, 0, 0);

    void Awake()
    {
        if (Application.platform != RuntimePlatform.OSXPlayer)
        {
            Destroy(gameObject);
            return;
        }

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // The object is moved to the scene root.
            transform.parent = null;
            style = new GUIStyle();
            style.normal.textColor = color;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnGUI()
    {
        GUI.Label(rect, text, style);
    }
}
