/*
 * Pairs the PetGachaContent row list with an asset that holds it; reads go through Table to Rows,
 * and an index past Count throws IndexOutOfRangeException.
 */
using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class PetGachaTable : DataTable<PetGachaContent>
	{
		
	}

	[CreateAssetMenu(fileName = "PetGachaTable", menuName = "Table/PetGachaTable", order = 1)]
	public class PetGachaTableFile : ScriptableObject
	{
		[TableTest(typeof(PetGachaContent))]
		public PetGachaTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public PetGachaContent this[int index]
		{
			get { return Table[index] ; }
		}
	}
}
