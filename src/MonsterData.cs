/*
 * Plain record for a monster: its title, its power, and its normal and dead textures.
 */
using UnityEngine;

public class MonsterData
{
	public string title;
	public int power;
	public Texture2D mainTexture;
	public Texture2D deadTexture;
}
