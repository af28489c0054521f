/*
 * Drives an AI player's turn: after a random wait of up to 1.5 s, it has the table pick a random
 * card, and a picked Poison card poisons this player with its power.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerAI : MonoBehaviour
{
    public List<string> names;

    Player player;

	void Start ()
    {
        player = GetComponent<Player>();
	}

    public void PlayCard()
    {
        StartCoroutine("DelayedPlay");
    }

    public IEnumerator DelayedPlay()
    {
        yield return new WaitForSeconds(Random.Range(0f, 1.5f));
        TableCard pickedCard = TableController.GetInstance().PickRandomCard();

        if (pickedCard != null)
        {
            pickedCard.AIPick();
            if (pickedCard.type == "Poison") player.PoisonPlayer(pickedCard.power);
        }        
    }

    public string PickRandomName()
    {
        return names[Random.Range(0, names.Count)];
    }
}
