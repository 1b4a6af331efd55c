/*
 * Keeps the coin balance as static state, saved under the money pref, and a scene instance for the
 * info panel. LoadMoney seeds or reads the balance at startup. RobMoney and AddMoney change it and
 * save at once. Context menu entries reset prefs and show or hide the no-connection panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBihaviour : MonoBehaviour
{
    public static ShopBihaviour instance;
    public static int money = 100;
    public Text textMoney;
    public PanelInfo panelInfo;

    public static MonsterData currMonster;

    /// <summary>
    /// First run stores the default 100 coins. Later runs read the saved balance. Run once the first
    /// scene is loaded, where saved prefs may be read.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void LoadMoney()
    {
        if (PlayerPrefs.GetInt("firstShop") == 0)
        {
            PlayerPrefs.SetInt("money", money);
            PlayerPrefs.SetInt("firstShop", 1);
        }
        else
        {
            money = PlayerPrefs.GetInt("money");
        }
    }


    void Awake()
    {
        instance = this;
        currMonster = MobCharacteristics.currMob;
        textMoney.text = money.ToString();
    }

    public void ShowInfo(string textInfo)
    {
        panelInfo.ShowInfo(textInfo);
    }

    public void HidenInfo()
    {
        panelInfo.HideInfo();
    }

    public static bool RobMoney(int i)
    {
        // Spending is all or nothing. With 50 coins, a price of 80 changes nothing and returns
        // false, while a price of 50 succeeds and leaves zero.
        if (money >= i)
        {
            money -= i;
            PlayerPrefs.SetInt("money", money);
            SoundController.instance.Play("coins");
            return true;
        }
        else
            return false;
    }

    public static void AddMoney(int i)
    {
        // There is no upper limit, and a negative amount lowers the balance without any check.
        money += i;
        PlayerPrefs.SetInt("money", money);
    }

    [ContextMenu("ResetPlayerPrefs")]
    void ResetPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    [ContextMenu("ShowPanelDisconect")]
    public void ShowPanelDisconect()
    {
        WanderingPanelAds.instance.ShowNoConnect();
    }

    [ContextMenu("HidePanelDisconect")]
    public void HidePanelDisconect()
    {
        WanderingPanelAds.instance.OnHidePanelNoConnect();
        AMEvents.Ad.Interstitial.ShowInterstitial();
    }
}
