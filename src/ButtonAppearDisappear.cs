/*
 * Scales a UI button up from zero and back down, using coroutines that step once per physics
 * update, and turns off its interactivity while it shrinks. The owner sets onClick, and a click
 * runs that callback and then hides the button. Start sets the scale to zero, so the button stays
 * invisible until Activate is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonAppearDisappear : MonoBehaviour
{
    Button button;
    Vector3 startScale;
    [HideInInspector]
    public System.Action onClick;
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
        startScale = transform.localScale;
        transform.localScale = Vector3.zero;
    }
    void OnClick()
    {
        // onClick has no default value, so the owner must assign it before the first click.
        onClick();
        StartCoroutine(DisAppearCorutine());
    }
    public void Activate()
    {
        StartCoroutine(AppearCorutine());
    }

    public void DiActivate()
    {
        StartCoroutine(DisAppearCorutine());
    }

    IEnumerator AppearCorutine()
    {
        button.interactable = true;
        // The loop runs for about 20 physics steps of 0.05 each, so the appear animation lasts
        // roughly 20 fixed updates.
        for (float k = 0; k < 1; k += 0.05f)
        {
            transform.localScale = Vector3.Lerp(Vector3.zero, startScale, k);
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator DisAppearCorutine()
    {
        button.interactable = false;
        for (float k = 0; k < 1; k += 0.05f)
        {
            transform.localScale = Vector3.Lerp(startScale, Vector3.zero, k);
            yield return new WaitForFixedUpdate();
        }
        // Sets the scale to exactly zero because the loop's last lerp value is below 1.
        transform.localScale = Vector3.zero;
    }
}
