/*
 * Groups a table theme's visual assets; TableGrid reads cardFront and cardBack from it when
 * dealing cards.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableTheme : MonoBehaviour {

    public Texture2D background;
    public Color baseColor;
    public Color textColor;
    public Texture2D cardBack;
    public Texture2D cardFront;

    public List<Monster> monsters;
	
}
