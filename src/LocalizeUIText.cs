/*
 * Hides the sibling Text on Awake. Once Localizator is initialised, it replaces the text with its
 * localized form, shows it again and destroys this component. Start, then Update every frame,
 * retry until that happens, and ForceUpdate triggers the same step on demand.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Translates Text and removes itself
/// </summary>
public class LocalizeUIText : MonoBehaviour
{
    private Text text;

    void Awake()
	{
        if (!text)
        {
            text = GetComponent<Text>();
            // The text is hidden so the untranslated key is never shown.
            text.enabled = false;
        }
        if (!text)
        {
            // Without a Text the component has nothing to translate and removes itself.
            Destroy(this);
        }
    }

    void Start()
    {
        if(Localizator.isInited)
        {
            MakeLocalized();
        }
    }

    public void ForceUpdate()
    {
        MakeLocalized();
    }

    void Update()
	{
        if(text)
        {
            MakeLocalized();
        }
	}

    private void MakeLocalized()
    {
        if (Application.isPlaying)
        {
            if (Localizator.isInited)
            {
                if (!text)
                {
                    text = GetComponent<Text>();
                }
                // The current text is the lookup key, so destroying the component right after
                // prevents the translated result from being translated again.
                text.text = Localizator.Localize(text.text);
                text.enabled = true;
                Destroy(this);
            }
            else if (Application.isEditor)
            {
                if (!text)
                {
                    text = GetComponent<Text>();
                }
                Localizator.ForceInit();
                text.text = Localizator.Localize(text.text);
                text.enabled = true;
                Destroy(this);
            }
        }
    }
}
