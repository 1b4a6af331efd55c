/*
 * Runs one round of the pairs card game. Start wires callbacks from the timer, the menu and the
 * card parent, then resets the scores and starts a deal whose end starts the timer. Each matched
 * pair reported by the parent adds money, adds element points to the current mob and raises a
 * per-element score shown in a text field. The round ends either when time runs out, which
 * switches off the cards, or when all cards are matched, which pauses the timer. Both endings show
 * the end panel with the four scores. A restart changes the mob's hunger and mood and saves it
 * before the next deal.
 */
using UnityEngine;
using UnityEngine.UI;

public class PairsGameBihaviour : MonoBehaviour
{
    public PairTimerBihaviour timer;
    public ParentBihaviour parent;

    public MenuBihaviour menu;
    [Header("PointsText")]
    public Text textPointWatar;
    public Text textPointEarth;
    public Text textPointArkan;
    public Text textPointFire;
    private int pointsWater;
    private int pointsEarth;
    private int pointsArkan;
    private int pointsFire;

    void Start()
    {
        timer.onTimeOver = OnTimeOver;
        menu.onPause = OnPause;
        menu.onResume = OnResume;
        menu.onRestart = OnRestart;
        parent.onGameComplite = OnGameComplite;
        parent.onOpenCard = OnOpenCard;
        Restart();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Each single-element pair pays one coin and one element point to the mob. The score shown
    /// counts double while that element's potion is active, so water with the potion goes from 3 to
    /// 5.
    /// </summary>
    private void OnOpenCard(TypeCard cardType)
    {
        switch (cardType)
        {
            case TypeCard.water:
                ShopBihaviour.AddMoney(1);
                MobCharacteristics.AddPointsElement(TypeElements.water,1);

                if(CharacteristicTimer.instance.IsExistPotionWater())
                {
                    pointsWater += 2;
                }
                else
                {
                    pointsWater++;
                }

                textPointWatar.text = pointsWater.ToString();
                break;
            case TypeCard.earth:
                ShopBihaviour.AddMoney(1);
                MobCharacteristics.AddPointsElement(TypeElements.earth, 1);

                if (CharacteristicTimer.instance.IsExistPotionEarth())
                {
                    pointsEarth += 2;
                }
                else
                {
                    pointsEarth++;
                }

                textPointEarth.text = pointsEarth.ToString();
                break;
            case TypeCard.arkan:
                ShopBihaviour.AddMoney(1);
                MobCharacteristics.AddPointsElement(TypeElements.arkan, 1);

                if (CharacteristicTimer.instance.IsExistPotionArkan())
                {
                    pointsArkan += 2;
                }
                else
                {
                    pointsArkan++;
                }

                textPointArkan.text = pointsArkan.ToString();
                break;
            case TypeCard.fire:
                ShopBihaviour.AddMoney(1);
                MobCharacteristics.AddPointsElement(TypeElements.fire, 1);

                if (CharacteristicTimer.instance.IsExistPotionFire())
                {
                    pointsFire += 2;
                }
                else
                {
                    pointsFire++;
                }

                textPointFire.text = pointsFire.ToString();
                break;
            // This branch ignores potions. It raises each element score by one and pays four
            // coins, one per element.
            case TypeCard.all:
                pointsWater++;
                pointsEarth++;
                pointsArkan++;
                pointsFire++;

                ShopBihaviour.AddMoney(1);
                ShopBihaviour.AddMoney(1);
                ShopBihaviour.AddMoney(1);
                ShopBihaviour.AddMoney(1);
                MobCharacteristics.AddPointsAll(1);

                textPointWatar.text = pointsWater.ToString();
                textPointEarth.text = pointsEarth.ToString();
                textPointArkan.text = pointsArkan.ToString();
                textPointFire.text = pointsFire.ToString();
                break;
        }
    }

    private void Restart()
    {
        pointsWater = 0;
        pointsEarth = 0;
        pointsArkan = 0;
        pointsFire = 0;

        textPointWatar.text = pointsWater.ToString();
        textPointArkan.text = pointsArkan.ToString();
        textPointEarth.text = pointsEarth.ToString();
        textPointFire.text = pointsFire.ToString();

        // The timer is reset before the deal starts. Its StartTimer is then passed as the deal's
        // end callback, so the clock only runs once every card has been laid out.
        timer.Restart();

        parent.NewDistribution(timer.StartTimer);
    }

    private void OnTimeOver()
    {
        // When time runs out, the cards are switched off so the player can't keep matching behind
        // the end panel.
        parent.OffAllCards();
        ShowEndPanel();
    }

    private void OnGameComplite()
    {
        // When all cards are matched, pausing the timer freezes it so OnTimeOver can't fire on top
        // of the end panel.
        timer.Pause();
        ShowEndPanel();
    }

    private void ShowEndPanel()
    {
        StructPoints points = new StructPoints
        {
            pWater = pointsWater,
            pFire = pointsFire,
            pEarth = pointsEarth,
            pArkan = pointsArkan
        };
        // Restart is offered once hunger reaches 5 percent, which matches the 5 points a restart
        // removes.
        bool isRestart = (MobCharacteristics.currMob.hungryPercent >= 5f);

        menu.ShowEndPanel(points,isRestart,OnRestart);
    }

    private void OnPause()
    {
        // Restart is offered only when the mob has at least the 5 hunger percent that OnRestart
        // takes away.
        bool isRestart = (MobCharacteristics.currMob.hungryPercent >= 5f);
        menu.ShowSettingPanel(isRestart);
        // Both the cards (including a deal still in progress) and the timer must be paused.
        // Otherwise either could go on while the settings panel is open.
        parent.Pause();
        timer.Pause();
    }

    private void OnResume()
    {
        parent.Resume();
        timer.Resume();
    }

    /// <summary>
    /// This method is reached from the menu and also as the end panel's restart callback. In both
    /// cases it applies the mob cost before dealing again.
    /// </summary>
    private void OnRestart()
    {
        MobCharacteristics.currMob.AddHungry(-5);
        MobCharacteristics.currMob.AddMoodPercent(5);
        MobCharacteristics.currMob.Save();
        print(MobCharacteristics.currMob.name+"   "+ MobCharacteristics.currMob.hungryPercent);
        Restart();
    }
}
