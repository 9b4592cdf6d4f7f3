/*
 * A serializable CompetiveContent row list, and an asset from the Table/CompetiveTable menu that
 * holds one and passes Count and indexing through to it.
 */
using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class CompetiveTable : DataTable<CompetiveContent>
	{
		
	}

	[CreateAssetMenu(fileName = "CompetiveTable", menuName = "Table/CompetiveTable", order = 1)]
	public class CompetiveTableFile : ScriptableObject
	{
		[TableTest(typeof(CompetiveContent))]
		public CompetiveTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public CompetiveContent this[int index]
		{
			get { return Table[index] ; }
		}
	}
}
