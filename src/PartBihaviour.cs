/*
 * One pipe piece in a plumbing scheme. Each click turns it 90 degrees, and it marks itself correct
 * when its quarter-turn index matches an entry in anglesTrue. Once the scheme is complete, the
 * piece fills its inner image and passes the flow on to nextPart. FixedUpdate drives a small state
 * machine: 0 is idle, 1 is rotating and 2 is filling. Pieces start at a random rotation and ignore
 * clicks until the scheme calls Activate, and SetComplite picks the fill direction from the
 * matched angle entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PartBihaviour : MonoBehaviour
{
    public PartBihaviour nextPart = null;
    public bool isPloog = false;
    public bool isTrue = false;
    Image imageInside;
    int state = 0;
    [System.Serializable]
    public struct AngleTrue_ImagePosition
    {
        public int angleTrue;
        public Image.FillMethod fillMethod;
        public FillOrigin fillOrigin;

        public enum FillOrigin
        {
            Bottom,
            Top
        }
    }

    public AngleTrue_ImagePosition[] anglesTrue;
    int angleCurr;
    int rotateSteps;
    PlumbingShemaBihaviour plumbing;
    int iterTrueAngle;
    /// <summary>
    /// Starts as true so clicks are ignored until Activate is called, and SetComplite sets it back
    /// to true once the piece is locked.
    /// </summary>
    bool isComplite = true;
    float fillSpeed = 0.05f;
    bool isPause = false;
    void Start()
    {
        plumbing = GetComponentInParent<PlumbingShemaBihaviour>();
        imageInside = transform.GetChild(0).gameObject.GetComponent<Image>();
        imageInside.fillAmount = 0f;

        // For isPloog pieces, the rotation set in the editor is the only correct angle. It is read
        // before Reset randomises the rotation.
        if (isPloog)
        {
            anglesTrue = new AngleTrue_ImagePosition[1];
            anglesTrue[0].angleTrue = (int)transform.localRotation.eulerAngles.z / 90;
        }

        Reset();

        // The random starting rotation may already be correct, so the check runs once here as
        // well.
        if (CheckAngle())
        {
            isTrue = true;
            plumbing.Check();
        }
    }

    void FixedUpdate()
    {
        if (isPause) return;

        if(state == 1)
        {
            
            // Nine steps of 10 degrees make one 90-degree turn. After that, angleCurr advances and
            // wraps from 3 back to 0.
            transform.Rotate(0,0, 10);
            rotateSteps++;
            if(rotateSteps == 9)
            {
                state = 0;
                angleCurr++;
                if(angleCurr == 4)
                {
                    angleCurr = 0;
                }
                // Only reaching a correct angle notifies the scheme. Turning away from one just
                // clears isTrue.
                if(CheckAngle())
                {
                    isTrue = true;
                    plumbing.Check();
                }
                else
                {
                    isTrue = false;
                }
            }
        }

        if(state == 2)
        {
            // At 0.05 per physics step, a piece fills in about 20 steps, and only then does the
            // flow move on.
            if (imageInside.fillAmount < 1)
            {
                imageInside.fillAmount += fillSpeed;
            }
            else
            {
                // The last piece in the chain has no nextPart, so it reports the end of the flow
                // to the scheme.
                if(nextPart == null)
                {
                    plumbing.OnFullingEnd();
                }
                else
                {
                    nextPart.Fulling();
                }

                state = 0;
            }
        }
    }

    /// <summary>
    /// Also records which entry matched in iterTrueAngle, so that SetComplite uses that entry's
    /// fill settings.
    /// </summary>
    bool CheckAngle()
    {
        for (int i = 0; i < anglesTrue.Length; i++)
        {
            if (angleCurr == anglesTrue[i].angleTrue)
            {
                iterTrueAngle = i;
                return true;
            }
        }
        return false;
    }

    public void OnMouseDown()
    {
        if (isComplite) return;

        if (state == 0)
        {
            rotateSteps = 0;
            state = 1;
            SoundController.instance.Play("turn", 0);
        }
    }

    public void Reset()
    {
        int rnd = Random.Range(0, 4);
        transform.localRotation =  Quaternion.Euler(0,0,rnd*90);
        // The angle is read back from the rotation. For example, rnd 3 gives z = 270, and 270 / 90
        // = 3.
        angleCurr = (int)transform.localRotation.eulerAngles.z / 90;
    }

    public void SetComplite()
    {
        imageInside.fillMethod = anglesTrue[iterTrueAngle].fillMethod;
        imageInside.fillOrigin = (int)anglesTrue[iterTrueAngle].fillOrigin;
        isComplite = true;
    }

    public void Fulling()
    {
        state = 2;
    }

    /// <summary>
    /// Editor menu action. It appends the current rotation and the inner image's fill settings as
    /// one more correct angle, growing the array by one.
    /// </summary>
    [ContextMenu("RememberState")]
    void RememberState()
    {
        AngleTrue_ImagePosition newAngle;
        Image imageInside = transform.GetChild(0).GetComponent<Image>();

        newAngle.angleTrue = (int)transform.localRotation.eulerAngles.z / 90;
        newAngle.fillMethod = imageInside.fillMethod;
        newAngle.fillOrigin = (AngleTrue_ImagePosition.FillOrigin)imageInside.fillOrigin;

        AngleTrue_ImagePosition[] anglesTrueNew;
        if(anglesTrue.Length == 0)
        {
            anglesTrueNew = new AngleTrue_ImagePosition[1];
        }
        else
        {
            anglesTrueNew = new AngleTrue_ImagePosition[anglesTrue.Length + 1];
        }

        anglesTrue.CopyTo(anglesTrueNew, 0);

        anglesTrueNew[anglesTrueNew.Length - 1] = newAngle;

        anglesTrue = anglesTrueNew;
    }

    public void Activate()
    {
        isComplite = false;
    }

    public void Pause()
    {
        isPause = true;
    }

    public void Resume()
    {
        isPause = false;
    }


}
