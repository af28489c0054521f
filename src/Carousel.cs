/*
 * Cycles through a list of CarouselItem objects, hiding the current one and revealing another
 * after a 0.5 second delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class Carousel : MonoBehaviour {

	public int index;
	public List<CarouselItem> items;

	public void ShowItem(int i) {
		this.items[this.index].AnimOut( );
		this.index = i;
		this.items[this.index].AnimIn( 0.5f );
	}

	public void Prev() {
		this.items[this.index].AnimOut( );
		this.index--;
		// Wraps from the first item to the last; with 3 items, Prev from index 0 lands on 2.
		if( this.index < 0 ) {
			this.index = this.items.Count - 1;
		}
		this.items[index].AnimIn( 0.5f );
	}

	public void Next() {
		this.items[this.index].AnimOut( );
		this.index++;
		if( this.index > this.items.Count - 1 ) {
			this.index = 0;
		}
		this.items[this.index].AnimIn( 0.5f );
	}
}
