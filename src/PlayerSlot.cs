/*
 * Copies a played card's type, name, power and icon into this slot's own card, then consumes it as
 * the human's or the AI's.
 */
using UnityEngine;

public class PlayerSlot : MonoBehaviour
{
    public TableCard card;

	public void SetCard(TableCard c, bool ai = false)
    {
        card.type = c.type;
        card.name = c.name;
        card.power = c.power;
        card.icon = c.icon;
        if (ai)
        {
            card.isMine = false;
            card.Consume(false);
        }
        else
        {
            card.isMine = true;
            card.Consume(true);
        }
    }
}
