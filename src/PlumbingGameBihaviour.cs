/*
 * Runs the plumbing minigame. It instantiates the scheme prefabs one after another under
 * rectForShema and reacts to their callbacks. When a scheme's pieces align, the timer pauses and
 * the water sound plays. When the flow finishes, points and money are awarded and the water sign
 * starts draining. An empty sign destroys the scheme with particles, and that destruction spawns
 * the next scheme and refills the sign. The timer resumes each time a new scheme finishes
 * appearing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlumbingGameBihaviour : MonoBehaviour
{
    public MenuBihaviour menu;
    public TimerRunesBihaviour timer;
    public Image imSignWater;
    public Text textPoints;
    [Header("Effects")]
    public ParticleSystem[] particleSysterms;
    [Header("Shemes")]
    public GameObject[] objMasSmemes;

    private int iterShema = 0;
    PlumbingShemaBihaviour currShema;
    public RectTransform rectForShema;
    int countPoints;
    bool isPause;
    // Start is called before the first frame update
    void Start()
    {
        menu.onPause = OnPause;
        menu.onResume = OnResume;
        menu.onRestart = OnRestart;
        timer.OnTimeOver = OnTimeOver;
        OnRestart();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void NextShema()
    {
        // Prefabs are used in order, and iterShema wraps to the first one after the last.
        GameObject go = Instantiate(objMasSmemes[iterShema]);
        currShema = go.GetComponent<PlumbingShemaBihaviour>();
        go.transform.parent = rectForShema;
        go.transform.localPosition = Vector3.zero;
        // The scale is set after parenting, from the startScale the scheme stored in the editor.
        go.transform.localScale = currShema.startScale;

        currShema.callBackCompleted = OnCompletedShema;
        currShema.callBackDestroy = OnDestroyShema;
        currShema.callBackAligned = OnAlignedShema;

        // The timer stays paused until the new scheme has finished appearing, because this
        // callback resumes it.
        currShema.callBackAppear = timer.OnResume;


        iterShema++;
        if (iterShema == objMasSmemes.Length)
        {
            iterShema = 0;
        }
    }

    /// <summary>
    /// Drains the sign by 0.01 per frame; when it reaches empty the current scheme is destroyed.
    /// </summary>
    IEnumerator SignWaterDraining()
    {
        while (imSignWater.fillAmount > 0)
        {
            // Paused frames still yield but drain nothing, so the sign only empties during play.
            if (!isPause)
            {
                imSignWater.fillAmount -= 0.01f;
            }
            yield return true;
        }
        OnSignEmpty();
        yield return false;
    }

    /// <summary>
    /// Refills at 0.02 per frame, which takes about 50 unpaused frames from empty. It fires no
    /// callback when done.
    /// </summary>
    IEnumerator SignWaterRefilling()
    {
        while (imSignWater.fillAmount < 1)
        {
            if (!isPause)
            {
                imSignWater.fillAmount += 0.02f;
            }
            yield return true;
        }

        yield return false;
    }

    void OnSignEmpty()
    {
        currShema.ShemaDestroy();
        foreach(var i in particleSysterms)
        {
            i.Play();
        }
    }

    void OnCompletedShema()
    {
        StartCoroutine(SignWaterDraining());

        // A completed scheme scores 3 points, or 6 with the water potion. Money and mob water
        // points are always 3.
        if (CharacteristicTimer.instance.IsExistPotionWater())
        {
            countPoints += 6;
        }
        else
        {
            countPoints += 3;
        }

        ShopBihaviour.AddMoney(3);
        textPoints.text = countPoints.ToString();
        MobCharacteristics.AddPointsElement(TypeElements.water, 3);

        print("OnComplite1");
        audioWater.Stop();
    }

    void OnAlignedShema()
    {
        // The timer stops as soon as the scheme is aligned, so the filling and draining that
        // follow cost no time.
        timer.OnPause();
        print("OnComplite0");
        audioWater.Play();
        SoundController.instance.Play("success", 0);
    }

    void OnDestroyShema()
    {
        NextShema();
        StartCoroutine(SignWaterRefilling());
    }

    void OnPause()
    {
        isPause = true;
        currShema.Pause();
        timer.OnPause();
        bool isRestart = (MobCharacteristics.currMob.hungryPercent >= 5f);
        menu.ShowSettingPanel(isRestart);
    }
    void OnResume()
    {
        isPause = false;
        currShema.Resume();
        timer.OnResume();
    }

    /// <summary>
    /// The old scheme is destroyed before the next is created, the water sign stops and is full
    /// again, and the timer stays paused until the new scheme has appeared.
    /// </summary>
    void OnRestart()
    {
        isPause = false;
        iterShema = 0;
        // Stopping all coroutines halts any drain or refill in progress, so none of them can call
        // OnSignEmpty or change the sign after the reset.
        StopAllCoroutines();
        imSignWater.fillAmount = 1;

        if(currShema != null)
        {
            Destroy(currShema.gameObject);
        }
        
        NextShema();
        timer.OnRestart();
        timer.OnPause();
        // Each restart takes 5 from the mob's hunger, adds 5 to its mood and saves it. This
        // matches the 5 percent check that decides whether restart is offered.
        MobCharacteristics.currMob.AddHungry(-5);
        MobCharacteristics.currMob.AddMoodPercent(5);
        MobCharacteristics.currMob.Save();
        countPoints = 0;
        textPoints.text = countPoints.ToString();
    }

    void OnTimeOver()
    {
        // The scheme's pieces are paused so the player can't keep rotating after time runs out.
        currShema.Pause();
        timer.OnPause();
        bool isRestart = (MobCharacteristics.currMob.hungryPercent >= 5f);
        menu.ShowEndPanel(countPoints, isRestart);
    }

    public AudioSource audioWater;
}
