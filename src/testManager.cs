/*
 * Deals card values in pairs onto the Kartice components of cards and gives each card its back and
 * face sprites. After that, each mouse release gathers the cards in state 1. When exactly two are
 * up, it compares their cardValue and, after 1.2 seconds, runs either skloniSe or vratise on both.
 * _matches falls by one per match.
 */
using UnityEngine;
using System.Collections.Generic;

public class testManager : MonoBehaviour
{
    public Sprite[] cardFace;
    public Sprite cardBack;
    public List<GameObject> cards;

    public int _matches;

    private bool _init = false;

    void Start()
    {
        // Uses Invoke with zero delay, so initializeCards runs after Start rather than inside it.
        Invoke("initializeCards", 0.0f);
    }

    void initializeCards()
    {
        // Two passes give each value to two cards; with _matches 3, six cards get 1,1,2,2,3,3.
        for (int i = 0; i < 2; i++)
        {

            // Generate the numbers for 1 deck
            for (int j = 1; j < _matches + 1; j++)
            {
                bool test = false;
                int zeljenaKarta = 0;

                // Retries random picks until one lands on a card not yet initialized, so cards
                // must hold at least 2 × _matches entries.
                while (!test)
                {
                    zeljenaKarta = Random.Range(0, cards.Count);
                    test = cards[zeljenaKarta].GetComponent<Kartice>().initialized == false ? true : false;
                }

                cards[zeljenaKarta].GetComponent<Kartice>().cardValue = j;
                cards[zeljenaKarta].GetComponent<Kartice>().initialized = true;
            }
        }

        foreach (GameObject cardInScene in cards)
        {
            cardInScene.GetComponent<Kartice>()._cardBack = getCardBack();
            // cardValue starts at 1, and getCardFace subtracts one, so value 1 shows cardFace[0].
            cardInScene.GetComponent<Kartice>()._cardFace = getCardFace(cardInScene.GetComponent<Kartice>().cardValue);
            cardInScene.GetComponent<UnityEngine.UI.Image>().sprite = getCardBack();
        }

        if (!_init)
        {
            _init = true;
        }
    }

    void Update()
    {
        // Runs on a mouse release with at most one touch: a mouse click, or one finger lifted.
        if (Input.GetMouseButtonUp(0) && Input.touchCount <= 1)
        {
            provera();
        }
    }

    public Sprite getCardBack()
    {
        return cardBack;
    }

    public Sprite getCardFace(int i)
    {
        return cardFace[i - 1];
    }

    void provera()
    {
        // Holds the indices of cards in state 1; each of them also gets smes_da_kliknes set to
        // false.
        List<int> prvaIDruga = new List<int>();
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].GetComponent<Kartice>().state == 1)
            {
                prvaIDruga.Add(i);

                // Znaci da su obe karte fleipane i treba da one opet ne daju da krecu da svi ne mogu da se flipnu, i da znaci nebi se svi flipnuli

                cards[i].GetComponent<Kartice>().smes_da_kliknes = false;
            }
        }
        // A single face-up card only waits; a comparison happens once two are up.
        if (prvaIDruga.Count == 2)
        {
            cardComparison(prvaIDruga);
        }
    }

    void cardComparison(List<int> c)
    {
        Kartice.DO_NOT = true;
        // Stays 0 on a mismatch and becomes 2 on a match; the last loop writes it to both cards.
        int novoStanje = 0;
        if (cards[c[0]].GetComponent<Kartice>().cardValue == cards[c[1]].GetComponent<Kartice>().cardValue)
        {
            novoStanje = 2;
            _matches--;
            Kartice.DO_NOT = false;
            for (int i = 0; i < 2; i++)
            {
                cards[c[i]].GetComponent<Kartice>().Invoke("skloniSe", 1.2f);
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                cards[c[i]].GetComponent<Kartice>().Invoke("vratise", 1.2f);
            }
        }
        for (int i = 0; i < c.Count; i++)
        {
            cards[c[i]].GetComponent<Kartice>().state = novoStanje;
        }
    }
}
