/*
 * Holds a level bar's image and text; HighlightBar recolours only the level text, not the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBar : MonoBehaviour
{
	public int playerLevel;
	public RawImage bar;
	public Text level;
	
	public Color colorNormal;
	public Color colorHighlight;

	public LevelBar() {}
	
	public void HighlightBar (){
			level.color = this.colorHighlight;
	}
}
