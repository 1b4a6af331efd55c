/*
 * Scales tPanelDisconect in from zero or back out, with 1.01 as the shown size. Hiding also shows
 * an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LoadingAds : MonoBehaviour
{
    public Transform tPanelDisconect;

    void Start()
    {
        
    }

    void Update()
    {

    }


    [ContextMenu("ShowPanelDisconect")]
    public void ShowPanelDisconect()
    {
        StartCoroutine(ShowPanelDisconect(Vector3.zero, new Vector3(1.01f, 1.01f, 1.01f)));
    }

    [ContextMenu("HidePanelDisconect")]
    public void HidePanelDisconect()
    {
        StartCoroutine(ShowPanelDisconect(new Vector3(1.01f, 1.01f, 1.01f), Vector3.zero));
        // The ad is requested at once, while the shrink animation has only just started.
        AMEvents.Ad.Interstitial.ShowInterstitial();
    }


    IEnumerator ShowPanelDisconect(Vector3 start, Vector3 end)
    {
        float k = 0;
        while (k <= 1)
        {

            tPanelDisconect.localScale = Vector3.Lerp(start, end, k);
            yield return true;

            // The step is fixed per frame, so the duration depends on frame rate: k runs 0, 0.1
            // and so on up to about 1, which takes roughly eleven frames.
            k += 0.1f;
        }

        tPanelDisconect.localScale = end;
    }
}
