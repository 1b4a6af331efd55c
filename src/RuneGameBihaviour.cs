/*
 * Runs the rune minigame. RuneShower shows runes for the player to trace, and this class handles
 * scoring, the timer and the Next and Repeat buttons. After a delay, ShowRunes asks the shower for
 * one to three runes depending on the current streak. Each traced rune scores and pauses the
 * timer, and a finished sequence schedules the next show unless time is over. Next and Repeat
 * break the streak and apply a timer fine. Delays run through WaitExecute, so pauses stretch them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RuneGameBihaviour : MonoBehaviour
{
    public Text textScores;
    int countScores;

    public TimerRunesBihaviour timer;

    public RuneShower shower;

    public ButtonAppearDisappear buttonNext;
    public ButtonAppearDisappear buttonRepeat;

    public MenuBihaviour menu;

    int countRunesOneShow = 1;
    int countRunesContinum = 0;

    bool isTimeOver = false;

    void Start()
    {
        menu.onPause = OnPause;
        menu.onResume = OnResume;
        menu.onRestart = OnRestart;
        // Keeps the device screen from dimming during the game.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        shower.OnShowRunaStart = OnShowRunaStart;
        shower.OnRunaComplited = OnRunaComplite;
        shower.OnSequenceComplite = OnSequenceComplite;

        shower.OnWatchRunesStart = OnWatchRunesStart;

        timer.OnTimeOver = OnTimeOver;

        buttonNext.onClick = () =>
        {
            NextRune();
            buttonNext.DiActivate();
            buttonRepeat.DiActivate();
        };

        buttonRepeat.onClick = () =>
        {
            RepeatRune();
            buttonRepeat.DiActivate();
            buttonNext.DiActivate();
        };

        ShowRunes(3);
        
    }

    void ShowRunes(float timePause = 0)
    {
        // The streak sets the size of the next show: 0 to 2 gives one rune, 3 to 5 gives two, and
        // 6 or more gives three.
        countRunesOneShow = Mathf.Clamp(countRunesContinum / 3 + 1, 1, 3);

        WaitTime(timePause, () =>
        {
            shower.ShowRunes(countRunesOneShow);
        });
    }

    void RepeatRunes(float timePause = 0)
    {
        WaitTime(timePause, shower.RepeatRunes);
    }


    /// <summary>
    /// Each traced rune scores 1, or 2 with the arkan potion, always pays one coin and lengthens the
    /// streak.
    /// </summary>
    void OnRunaComplite()
    {
        // Each traced rune lengthens the streak, which in turn sets the size of the next show.
        countRunesContinum++;
        timer.DecreaseNext();
        timer.Pause();

        if(CharacteristicTimer.instance.IsExistPotionArkan())
        {
            countScores += 2;
        }
        else
        {
            countScores++;
        }

        ShopBihaviour.AddMoney(1);

        textScores.text = countScores.ToString();
    }

    void OnSequenceComplite()
    {
        // After time runs out, a finished sequence leads to GameOver instead of starting another
        // show.
        if (!isTimeOver)
        {
            buttonNext.DiActivate();
            buttonRepeat.DiActivate();
            ShowRunes(3);
        }
        else
        {
            print("GameOver");
            GameOver();
        }
    }

    private void OnShowRunaStart()
    {
        timer.IncriseNext(); // увеличить время перед таймером
    }

    void OnWatchRunesStart()
    {
        timer.Resume(); // запустить таймер
        buttonNext.Activate();
        buttonRepeat.Activate();

    }

    void OnTimeOver()
    {
        // Setting isTimeOver makes the shower's next finished sequence end the game instead of
        // showing more runes.
        isTimeOver = true;
        buttonNext.DiActivate();
        buttonRepeat.DiActivate();
        bool isRestart = (MobCharacteristics.currMob.hungryPercent >= 5f);
        menu.ShowEndPanel(countScores, isRestart);
        shower.Pause();
        GameOver();
    }

    void GameOver()
    {
        bool isRestart = (MobCharacteristics.currMob.hungryPercent >= 5f);
        menu.ShowEndPanel(countScores, isRestart);
    }


    void WaitTime(float time, System.Action func)
    {
        StartCoroutine(WaitExecute(time, func));
    }

    public void NextRune()
    {
        // Next and Repeat do nothing while runes are still being shown. Otherwise they reset the
        // streak, fine the timer and pause it.
        if(!shower.IsShow())
        {
            countRunesContinum = 0;
            timer.Fine();
            timer.Pause();
            shower.DestroyTorch();
            ShowRunes(0f);
        }
    }


    public void RepeatRune()
    {
        if(!shower.IsShow())
        {
            countRunesContinum = 0;
            timer.Fine();
            timer.Pause();
            RepeatRunes(0);
        }
    }

    IEnumerator WaitExecute(float time, System.Action func)
    {
        while(time > 0)
        {
            // Each paused frame adds its delta back before it is subtracted, so the remaining time
            // doesn't shrink. For example, a 3 s delay with a 1 s pause finishes about 4 s later.
            if(isPause)
            {
                time += Time.deltaTime;
            }
            yield return true;
            time -= Time.deltaTime;
        }
        func();
    }

    bool isPause = false;
    public void OnPause()
    {
        isPause = true;
        shower.Pause();
        timer.OnPause();

        bool isRestart = (MobCharacteristics.currMob.hungryPercent >= 5f);
        menu.ShowSettingPanel(isRestart);
    }
    public void OnResume()
    {
        isPause = false;
        shower.Resume();
        timer.OnResume();
    }
    /// <summary>
    /// Restart resets the score, streak and time-over flag, applies the mob cost and shows runes
    /// again after 1 s.
    /// </summary>
    public void OnRestart()
    {
        isPause = false;
        shower.Restart();
        timer.OnRestart();
        MobCharacteristics.currMob.AddHungry(-5);
        MobCharacteristics.currMob.AddMoodPercent(5);
        MobCharacteristics.currMob.Save();
        countScores = 0;
        textScores.text = countScores.ToString();
        countRunesContinum = 0;
        isTimeOver = false;
        ShowRunes(1);
    }
}
