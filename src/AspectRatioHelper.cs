/*
 * Keeps the AspectRatioFitter's ratio equal to the Image sprite's width over height. It does this
 * on Awake and then every frame in the editor, so a swapped sprite is picked up.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class AspectRatioHelper : MonoBehaviour {

    AspectRatioFitter fitter;
    Image img;

    void Awake()
    {
        FitToSprite();
    }

    void FitToSprite()
    {
        fitter = this.GetComponent<AspectRatioFitter>();
        img = this.GetComponent<Image>();

        if (img.sprite != null)
        {
            // A 200x100 sprite gives a ratio of 2; without a sprite the ratio is left unchanged.
            float aspectRatio = img.sprite.rect.width / img.sprite.rect.height;
            fitter.aspectRatio = aspectRatio;
        }
    }

    void Update()
    {
        if (Application.isEditor)
        {
            FitToSprite();
        }
    }
}
