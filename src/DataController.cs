/*
 * Turns semicolon-separated drop-table text into ItemData records, one per line after the header
 * line.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DataController
{
		public static char csvSeparator = ';';
	
		public static List<ItemData> ParseDropTable (string csv)
		{
				List<ItemData> res = new List<ItemData> ();
				List<string> rows =	new List<string>(csv.Split ('\n'));
				
				int i = 0;
				foreach (string row in rows) {
						// Row 0 is the header. Rows with fewer than four fields, such as a
						// trailing empty line, are skipped, and fields past the fourth are
						// ignored.
						if(i > 0){
								List<string> splits = new List<string>(row.Split (csvSeparator));
								if(splits.Count >= 4){
										ItemData item = new ItemData ();
										item.type = splits[0];
										item.name = splits[1];
										// int.Parse throws on a non-numeric field, so one bad row
										// stops the whole parse; "Weapon;Sword;5;10" gives power 5
										// and dropRate 10.
										item.power = int.Parse (splits[2]);
										item.dropRate = int.Parse (splits[3]);
										res.Add (item);
								}
						}
						
						i ++;
				}
				
				return res;
		}
}
