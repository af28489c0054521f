/*
 * Plain record for one drop-table row, filled by DataController.ParseDropTable.
 */
using UnityEngine;

public class ItemData
{
	public string type;
	public string name;
	public int power;
	public int dropRate;
}
