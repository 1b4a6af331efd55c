using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colors the Image if no sprite found
/// </summary>
public class MissingImageColor : MonoBehaviour
{
    public Color color = Color.black;
    void Awake()
    {
        Image img = GetComponent<Image>();
        // Checked only in Awake; a sprite assigned later keeps this color.
        if (img && !img.sprite)
        {
            img.color = color;
        }
    }
}
