/*
 * Wraps a GachaContent row list in a menu-created asset; Count and the indexer forward to Table,
 * so an unassigned Table throws on either.
 */
using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class GachaTable : DataTable<GachaContent>
	{
		
	}

	[CreateAssetMenu(fileName = "GachaTable", menuName = "Table/GachaTable", order = 1)]
	public class GachaTableFile : ScriptableObject
	{
		[TableTest(typeof(GachaContent))]
		public GachaTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public GachaContent this[int index]
		{
			get { return Table[index] ; }
		}
	}
}
