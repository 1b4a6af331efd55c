/*
 * Slides two panels when btnArrow is pressed. The shown panel leaves to the right toward x 700
 * while the other enters from x -1200 into the shown spot. OnMove swaps curr and next and starts
 * the slide. Update then advances it by 0.1 per frame and re-enables the button when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagazinMoverInap : MonoBehaviour
{
    public Button btnArrow;
    public RectTransform curr;
    public RectTransform next;
    int iter = 0;

    /// <summary>
    /// 0 means idle and 1 means sliding. OnMove ignores presses while the panels are sliding.
    /// </summary>
    int state;
    float k = 0;
    Vector3 vStart;
    Vector3 vPos;
    Vector3 vEnd;

    // Use this for initialization
    void Start()
    {
        vPos = curr.localPosition;
        btnArrow.onClick.AddListener(() => { OnMove(); });

        vPos = curr.localPosition;
        vStart = new Vector3(-1200, vPos.y, vPos.z);
        vEnd = new Vector3(700, vPos.y, vPos.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (state == 1)
        {
            next.localPosition = Vector3.Lerp(vPos, vEnd, k);
            curr.localPosition = Vector3.Lerp(vStart, vPos, k);
            k += 0.1f;
            if (k > 1)
            {
                next.localPosition = vEnd;
                curr.localPosition = vPos;
                btnArrow.interactable = true;
                state = 0;
            }
        }
    }

    public void OnMove()
    {
        if (state == 0)
        {
            btnArrow.interactable = false;
            RectTransform rt = curr;
            curr = next;
            next = rt;
            next.localPosition = vStart;
            state = 1;
            k = 0;
        }
    }
}
