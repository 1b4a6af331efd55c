/*
 * Owns the card grid made from this object's children. Filling assigns the types, and
 * NewDistribution lays the cards out one at a time in a coroutine and then readies them.
 * IsOpenResolve hands out the two face-up slots to cards being opened, and Check compares the
 * cards in those slots. A match fires onOpenCard and counts toward completion, while a mismatch
 * closes both cards after half a second. The isPause flag holds the deal coroutine, and Pause and
 * Resume are also passed on to every card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParentBihaviour : MonoBehaviour
{
    public System.Action onGameComplite = null;
    public System.Action<TypeCard> onOpenCard = null;

    List<CardBihaviour> listCards = null;
    List<CardBihaviour> listAllCards = null;
    public StrType[] typeCard = null;
    int countComplite;

    private CardBihaviour cardFirst;
    private CardBihaviour cardSecond;

    private bool isPause = false;

    void Awake()
    {
    }
    /// <summary>
    /// Draws 16 cards at random, four for each of typeCard[0] to typeCard[3], and gives the two
    /// cards left over typeCard[4]. This needs at least 18 children and five typeCard entries, or
    /// the indexing fails. With more than 18 children, the extra leftovers get no SetCard call.
    /// </summary>
    void Filling()
    {
        listCards = new List<CardBihaviour>();
        listAllCards = new List<CardBihaviour>();
        
        for (int i = 0; i < transform.childCount; i++)
        {
            listCards.Add(transform.GetChild(i).GetComponent<CardBihaviour>());
            // listAllCards keeps the full deal order, because listCards is emptied down to two cards
            // by the draws below.
            listAllCards.Add(listCards[i]);
            listAllCards[i].Restart();

        }
        for (int i = 0; i < 4; i++)
        {
        for (int j = 0; j < 4; j++)
        {
            int r = Random.Range(0, listCards.Count);
                CardBihaviour card = listCards[r];
                listCards.RemoveAt(r);
                card.SetCard(typeCard[i]);
            }
        }
        listCards[0].SetCard(typeCard[4]);
        listCards[1].SetCard(typeCard[4]);
    }

    Coroutine distrCorutine;

    /// <summary>
    /// Stopping a running deal first keeps two coroutines from expanding the same cards after a
    /// quick restart; cards left open by the last game are forgotten.
    /// </summary>
    public void NewDistribution(System.Action distrEnd = null)
    {
        isPause = false;
        countComplite = 0;
        CancelInvoke("CloseLater");
        cardFirst = null;
        cardSecond = null;
        if (distrCorutine != null)
        {
            StopCoroutine(distrCorutine);
        }
        Filling();
        distrCorutine = StartCoroutine(DistrCorutine(distrEnd));
    }

    IEnumerator DistrCorutine(System.Action distrEnd = null)
    {
        for (int i = 0; i < listAllCards.Count; i++)
        {
            // While paused, i-- cancels the loop's i++, so the same card is retried every 0.1 s
            // until the game resumes.
            if(isPause)
            {
                i--;
            }
            else
            {
                SoundController.instance.Play("check", 0);
                listAllCards[i].Expand();
            }
            yield return new WaitForSeconds(0.1f);
        }

        // Redy is called on the cards only after every card has expanded.
        foreach (var card in listAllCards)
        {
            card.Redy();
        }

        if(distrEnd != null)
        {
            distrEnd();
        }
    }

    /// <summary>
    /// Returns 0 when the card takes the first slot and 1 when it takes the second. It returns 2
    /// when both slots are already taken, and then the card is not recorded.
    /// </summary>
    public int IsOpenResolve(CardBihaviour card)
    {
        if(cardFirst == null)
        {
            cardFirst = card;
            return 0;
        }
        if(cardSecond == null)
        {
            cardSecond = card;
            return 1;
        }
        return 2;
    }

    public void Check()
    {
        // Check assumes that both slots are filled.
        if(cardFirst.type == cardSecond.type)
        {
            onOpenCard(cardFirst.type);

            cardFirst.End();
            cardSecond.End();

            cardFirst = null;
            cardSecond = null;

            // countComplite counts cards, not pairs, so it is compared with childCount. For
            // example, 18 cards complete after nine matches.
            countComplite += 2;
            SoundController.instance.Play("coincidence", 0);
            if (countComplite == transform.childCount)
            {
                SoundController.instance.Play("end", 0);
                onGameComplite();
            }
        }
        else
        {
            // Both slots stay filled during the 0.5 s wait, so IsOpenResolve returns 2 for any
            // card opened in that time. NewDistribution cancels this pending call.
            Invoke("CloseLater", 0.5f);
        }
    }

    void CloseLater()
    {
        cardFirst.Close();
        cardSecond.Close();

        cardFirst = null;
        cardSecond = null;
    }
    void GameCoplite()
    {
        onGameComplite();
    }

    public void OffAllCards()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<CardBihaviour>().Off();
        }
    }

    public void Pause()
    {
        foreach (var card in listAllCards)
        {
            card.Pause();   
        }
        isPause = true;
    }

    public void Resume()
    {
        foreach(var card in listAllCards)
        {
            card.Resume();
        }
        isPause = false;
    }
}
