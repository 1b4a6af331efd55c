/*
 * Runs the purchase dialog for a locked monster. ShowBuyPanel records the monster and its shop
 * panel, fills the texts and image, moves the monster's model to layer 10 and scales the dialog
 * open. OnPressBuy spends the price through ShopBihaviour.RobMoney, saves the bought flag, and
 * unlocks and selects the panel. When money is short it blinks the coin text instead. OnPressBack
 * returns the model to layer 0 before closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyBihaviour : MonoBehaviour
{

    public Text textPrice;
    public Text textHider;
    public Text textCoins;
    Vector3 scaleTextCoins;

    MonsterShopData monster;
    public RawImage rawImage;
    public PanelElementBihaviour panel;

    bool isBlink;
    float k;

    void Start()
    {
        textCoins.text = ShopBihaviour.money.ToString();
        // Kept as the rest scale that the blink returns to.
        scaleTextCoins = textCoins.transform.localScale;
    }

    public void ShowBuyPanel(PanelElementBihaviour panel, MonsterShopData monster)
    {
        this.monster = monster;
        this.panel = panel;
        textCoins.text = ShopBihaviour.money.ToString();
        textPrice.text = monster.monsterData.price.ToString();
        textHider.text = panel.header;
        rawImage.texture = panel.rawImage.texture;
        SetLayer(monster.gameObject, 10);
        StartCoroutine(ShowBuyPanleCarutine(Vector3.zero, new Vector3(1.01f, 1.01f, 1)));
    }
    public void HideBuyPanel()
    {
        StartCoroutine(ShowBuyPanleCarutine(new Vector3 (1.01f,1.01f,1), Vector3.zero ));
        
    }

    public void OnPressBuy()
    {
        if (!monster.monsterData.isBuy)
        {
            if (ShopBihaviour.RobMoney(monster.monsterData.price))
            {
                monster.monsterData.isBuy = true;
                monster.monsterData.Save();
                textCoins.text = ShopBihaviour.money.ToString();
                HideBuyPanel();
                panel.UnLoced();
                panel.Choice();
            }
            else {
                this.BlinkMoneyText();
            }
        }
    }

    public void OnPressBack()
    {
        SetLayer(monster.gameObject, 0);
        HideBuyPanel();
    }

    void BlinkMoneyText()
    {
        // Resetting k restarts a running blink from full size, because isBlink stops a second
        // coroutine from starting.
        k = 0;
        if (isBlink)
            return;

        isBlink = true;
        StartCoroutine(BlinkMoneyCarutine());
    }

    IEnumerator  ShowBuyPanleCarutine(Vector3 vStart, Vector3 vEnd)
    {
        // k grows by 0.1 each frame, so the scale takes about ten frames and then snaps exactly to
        // vEnd.
        float k = 0f;
        while (k <= 1)
        {
            transform.localScale = Vector3.Lerp(vStart, vEnd, k);
            yield return true;
            k += 0.1f;
        }
        transform.localScale = vEnd;

    }

    IEnumerator BlinkMoneyCarutine()
    {
        // The coin text jumps to 1.5 times its rest scale, turns red, and shrinks back over about
        // ten fixed-update steps.
        Vector3 startSize = scaleTextCoins * 1.5f;
        Vector3 endSize =textCoins.transform.localScale;
        textCoins.transform.localScale = startSize;
        Color startColor = textCoins.color;
        textCoins.color =Color.red;
        while (k <= 1)
        {
            textCoins.transform.localScale = Vector3.Lerp(startSize, endSize, k);
            yield return new WaitForFixedUpdate();
            k += 0.1f;
        }
        textCoins.color = startColor ;
        // Restores the rest scale and the saved color, and clears isBlink so a later shortfall can
        // blink again.
        textCoins.transform.localScale = scaleTextCoins;
        isBlink = false;
    }

    private void SetLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        // Only direct children change layer; deeper descendants keep their own.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.layer = layer;
        }
    }
}
