/*
 * Gives StrengthContent rows a serializable list type and a ScriptableObject asset; valid indexes
 * run from 0 to Count minus 1, and any other index throws.
 */
using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class StrengthTable : DataTable<StrengthContent>
	{
		
	}

	[CreateAssetMenu(fileName = "StrengthTable", menuName = "Table/StrengthTable", order = 1)]
	public class StrengthTableFile : ScriptableObject
	{
		[TableTest(typeof(StrengthContent))]
		public StrengthTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public StrengthContent this[int index]
		{
			get { return Table[index] ; }
		}
	}
}
