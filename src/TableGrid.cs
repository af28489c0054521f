/*
 * Deals cards into the table slots. Init parses a drop table, shuffles the slot list, and for each
 * slot creates a card whose type, name, power and icon come from a random drop-table entry, with
 * front and back textures taken from the current theme. Each pick decrements the chosen entry's
 * dropRate and drops the entry from the list when the decremented value reaches 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TableGrid : MonoBehaviour {

	public GameObject cardObj;
	public List<TableSlot> slots;

    private TextAsset dropTable;
    private List<ItemData> dropItems;
	
	public void Init(TextAsset d) {
        this.dropTable = d;
        this.dropItems = DataController.ParseDropTable(this.dropTable.text);
		List<TableSlot> randomSlots = this.ShuffleSlots( );
		foreach( TableSlot slot in randomSlots ) {
			GameObject card = GameObject.Instantiate( this.cardObj );
			card.transform.SetParent( slot.transform, false);
			card.name = "Card";
            ItemData item = this.PickFromDropTable();
			slot.card = card.GetComponent<TableCard>( );
            slot.card.type = item.type;
            slot.card.title = item.name;
            slot.card.power = item.power;
            // Icons load from Resources by type and power; type X with power 5 loads Items/X-5.
            slot.card.icon = Resources.Load<Texture2D>( "Items/"+ slot.card.type +"-"+ slot.card.power );
			slot.card.front = TableController.GetInstance( ).theme.cardFront;
			slot.card.back = TableController.GetInstance( ).theme.cardBack;
		}
	}

    private ItemData PickFromDropTable() {
        // The int overload of Random.Range excludes its upper bound, so the result is always a
        // valid index into a non-empty list.
        int randomIndex = UnityEngine.Random.Range( 0, this.dropItems.Count );
        ItemData item = this.dropItems[randomIndex];
        item.dropRate--;
        if( item.dropRate == 0 ) {
            this.dropItems.RemoveAt( randomIndex );
        }
        return item;
    }

	public bool IsAllCardsTurned() {
		int done = 0;
		foreach( TableSlot s in this.slots ) {
			if( s.card.isDone ) {
				done++;
			}
		}
		// True only when every slot's card is done; an empty slot list also counts as all turned.
		if( done == this.slots.Count ) {
			return true;
		}
		return false;
	}

	public List<TableSlot> ShuffleSlots() {
		// Shuffles the slots list in place (Fisher–Yates): step j swaps element j with a random
		// element from j to the end, so the slots field's own order changes as well.
		List<TableSlot> inputList = this.slots;
        System.Random r = new System.Random();
        for (int j = 0; j < inputList.Count; j++) {
			int randomIndex = j + (int)Math.Floor( r.NextDouble( ) * ( inputList.Count - j ) );
			TableSlot x = inputList[randomIndex];
			inputList[randomIndex] = inputList[j];
			inputList[j] = x;
		}
		return inputList;
	}
	

}
