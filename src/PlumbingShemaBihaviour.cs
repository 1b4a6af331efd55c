/*
 * Groups the pipe pieces that are its children. Awake collects them and reveals them one every 0.1
 * s, then activates all of them and fires callBackAppear. Each piece calls Check when it reaches a
 * correct angle, and once every piece is correct they are locked and water starts from firstPipe.
 * The last piece calls OnFullingEnd, which fires callBackCompleted. ShemaDestroy hides the pieces
 * one by one, fires callBackDestroy and then destroys the object. The callbacks can be set just
 * after Instantiate because the first one fires only after the reveal delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlumbingShemaBihaviour : MonoBehaviour
{
    public System.Action callBackCompleted = null;
    public System.Action callBackAligned = null;
    public System.Action callBackAppear = null;
    public System.Action callBackDestroy = null;

    public PartBihaviour firstPipe;
    List<PartBihaviour> listPart;
    public Vector3 startScale;
    int state;
    float pause;
    int iter;
    bool isPause = false;
    void Awake()
    {

        listPart = new List<PartBihaviour>();
      
        for (int i = 0; i < transform.childCount; i++)
        {
            PartBihaviour part = transform.GetChild(i).GetComponent<PartBihaviour>();
            listPart.Add(part);
        }

        StartCoroutine(Appear());
    }

    IEnumerator Appear()
    {
        for (int i = 0; i < listPart.Count; i++)
        {
            // While paused, i-- repeats the same piece, so the reveal waits without skipping any
            // part.
            if(isPause)
            {
                i--;
            }
            else
            {
                (listPart[i]).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
        }

        listPart.ForEach((a) => { a.Activate(); });
        callBackAppear();
    }

    IEnumerator DisAppear()
    {
        for (int i = 0; i < listPart.Count; i++)
        {
            if(isPause)
            {
                i--;
            }
            else
            {
                (listPart[i]).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
        }

        callBackDestroy();
        Destroy(gameObject);
    }

    public void Check()
    {
        if (listPart.TrueForAll((a) => { return a.isTrue; }))
        {
            // SetComplite runs before the flow starts, so each piece fills in the direction of its
            // matched angle.
            listPart.ForEach((a) => { a.SetComplite(); });

            firstPipe.Fulling();
            callBackAligned();
        }
    }

    [ContextMenu("RememberScale")]
    void RememberScale()
    {
        startScale = transform.localScale;
    }

    public void OnFullingEnd()
    {
        callBackCompleted();
    }

    public void ShemaDestroy()
    {
        StartCoroutine(DisAppear());
    }

    public void Pause()
    {
        isPause = true;
        listPart.ForEach((a) => { a.Pause(); });
    }

    public void Resume()
    {
        isPause = false;
        listPart.ForEach((a) => { a.Resume(); });
    }
}
