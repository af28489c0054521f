/*
 * Colours one leaderboard row. Both methods set the background and all three texts to one colour,
 * either the highlight colour or the normal one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardRow : MonoBehaviour {

	
	public Text player;
	public Text rank;
	public Text power;
	public RawImage background;
	public Color colorNormal;
	public Color colorHighlight;
	
	private AbstractGoTween tween;

	public LeaderboardRow() {}

	void Start () {
	
	}
	
	public void HighlightRow(){
			background.color = this.colorHighlight;
			player.color = this.colorHighlight;
			rank.color = this.colorHighlight;
			power.color = this.colorHighlight;
	}
	
	public void UnlightRow(){
			background.color = this.colorNormal;
			player.color = this.colorNormal;
			rank.color = this.colorNormal;
			power.color = this.colorNormal;
	}
}
