/*
 * Holds the card dealt into this slot, which TableGrid.Init assigns.
 */
using UnityEngine;

public class TableSlot : MonoBehaviour {

    public TableCard card;
}
