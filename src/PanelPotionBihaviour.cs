/*
 * A carousel that slides through the mastLot transforms one at a time. Left and Right move iter
 * with wraparound, place the new lot at the opposite edge and make the old one tPrev. Update then
 * moves the new lot to posCentre and the old one outward until the new one arrives. Presses during
 * a slide are ignored.
 */
using UnityEngine;

public class PanelPotionBihaviour : MonoBehaviour
{
    public Transform tPrev;
    public Transform tCurr;
    [Header("Lots")]
    public Transform[] mastLot;

    private TypeMove typeMove;

    public Vector3 posLeft;
    public Vector3 posCentre;
    public Vector3 posRight;
    public int iter;
    /// <summary>
    /// This is a distance per frame, not per second, so the slide speed depends on the frame rate.
    /// </summary>
    private float moveSpeed=30f;


    void Awake()
    {
    }

    void Update()
    {
        if (typeMove == TypeMove.moveLeft)
        {
            // Exact equality works here because MoveTowards lands exactly on its target once it is
            // within reach.
            if (tCurr.localPosition == posCentre)
            {
                typeMove = TypeMove.stay;
                return;
            }

            tCurr.localPosition = Vector3.MoveTowards(tCurr.localPosition, posCentre, moveSpeed);
            tPrev.localPosition = Vector3.MoveTowards(tPrev.localPosition, posLeft, moveSpeed);
        }
        else if (typeMove == TypeMove.moveRight)
        {
            if (tCurr.localPosition == posCentre)
            {
                typeMove = TypeMove.stay;
                return;
            }

            tCurr.localPosition = Vector3.MoveTowards(tCurr.localPosition, posCentre, moveSpeed);
            tPrev.localPosition = Vector3.MoveTowards(tPrev.localPosition, posRight, moveSpeed);
        }
    }
    public void Left()
    {
        if (typeMove!= TypeMove.stay)
        {
            return;
        }

        iter++;
        // With four lots, Left wraps iter from 3 to 0, and Right wraps it from 0 back to 3.
        if (iter == mastLot.Length)
            iter = 0;
        tPrev = tCurr;
        tCurr = mastLot[iter];
        tCurr.localPosition = posRight;
        typeMove = TypeMove.moveLeft;
    }
    public void Right()
    {
        if (typeMove != TypeMove.stay)
        {
            return;
        }
        iter--;
        if (iter == -1)
            iter = mastLot.Length - 1;
        tPrev = tCurr;
        tCurr = mastLot[iter];
        tCurr.localPosition = posLeft;
        typeMove = TypeMove.moveRight;
    }

    private enum TypeMove
    {
        stay,
        moveRight,
        moveLeft
    }
}
