/*
 * A tab bar for the shop's eat, potion and inap panels. Awake wires each button to Choice, marks
 * eat as selected, and takes the slide positions from where the two panel transforms start. Choice
 * shows only the chosen panel's object, swaps the highlighted button and places the new panel at
 * posStart. Update then slides it to posCentre while the previous panel moves to posOut, and hides
 * the previous one when the new one arrives.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanelButtonBihaviour : MonoBehaviour
{

    ButtonData curButton;
    public Transform tCurrPanel;
    public Transform tPrevPanel;
    Vector3 posCentre;
    Vector3 posOut;
    Vector3 posStart;

    [Header("Buttons")]
    public ButtonData buttonEat;
    public ButtonData buttonPotion;
    public ButtonData buttonInap;

    [Header("Panels")]
    public GameObject objPanelEat;
    public GameObject objPanelPotion;
    public GameObject objPanelInap;

    TypeMove typeMove;

    void Awake()
    {
        buttonEat.button.onClick.AddListener(ChoiceEat);
        buttonPotion.button.onClick.AddListener(ChoicePotion);
        buttonInap.button.onClick.AddListener(ChoiceInap);
        curButton = buttonEat;
        buttonEat.SetOn();
        posCentre = tCurrPanel.localPosition;
        posOut = tPrevPanel.localPosition;
        // This mirrors posOut vertically: posOut at (0, 800, 0) gives (0, -800, 0), so panels
        // enter from the side opposite to where old ones leave.
        posStart = new Vector3(posOut.x, -posOut.y, posOut.z);
    }

    void Update()
    {
        if (typeMove == TypeMove.move)
        {
            // The old panel is hidden only once the new one is centred, so it stays visible while
            // sliding out.
            if (tCurrPanel.localPosition == posCentre)
            {
                tPrevPanel.gameObject.SetActive(false);
                typeMove = TypeMove.stay;
                return;
            }         

            // Moves 15 units per frame, so the slide speed depends on the frame rate.
            tCurrPanel.localPosition = Vector3.MoveTowards(tCurrPanel.localPosition, posCentre, 15f);
            tPrevPanel.localPosition = Vector3.MoveTowards(tPrevPanel.localPosition, posOut, 15f);


        }
    }
   
   
    private void ChoiceEat()
    {
        Choice(objPanelEat,buttonEat);
    }
    private void ChoicePotion()
    {
        Choice(objPanelPotion, buttonPotion);
    }
    private void ChoiceInap()
    {
        Choice(objPanelInap, buttonInap);
    }

    private void Choice(GameObject objPanel, ButtonData buttonData)
    {
        // Tab presses are ignored mid-slide and on the tab already chosen.
        if (typeMove == TypeMove.move || buttonData == curButton)
            return;
        objPanelEat.SetActive(false);
        objPanelPotion.SetActive(false);
        objPanelInap.SetActive(false);
        objPanel.SetActive(true);
        // This is still the outgoing panel; re-activating it after the deactivations above keeps
        // it visible while it slides out.
        tCurrPanel.gameObject.SetActive(true);

        curButton.SetOff();
        curButton = buttonData;
        curButton.SetOn();
        tPrevPanel = tCurrPanel;
        tCurrPanel = objPanel.transform;
        tCurrPanel.localPosition = posStart;
        typeMove = TypeMove.move;
    }

    [ContextMenu("ResetPlayerPrefs")]
    void ResetPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    private enum TypeMove
    {
        stay,
        move
    }

    /// <summary>
    /// Holds the inspector-set parts of one tab button. SetOn enlarges it to 1.1 and shows
    /// spriteOn, and SetOff restores scale 1 and spriteOff.
    /// </summary>
    [Serializable]
    public class ButtonData
    {
        public Image image;
        public Transform tButton;
        public Button button;
        public Sprite spriteOn;
        public Sprite spriteOff;

        
        public  void SetOn()
        {
            tButton.localScale = new Vector3(1.1f, 1.1f, 1);
            image.sprite = spriteOn;
        }

        public void SetOff()
        {
            tButton.localScale = new Vector3(1, 1, 1);
            image.sprite = spriteOff;
        }
    }
}
