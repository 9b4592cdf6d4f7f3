/*
 * The PetContent row list and its asset; TableTest on the field records the row type, while Count
 * and the indexer forward to Table.
 */
using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class PetTable : DataTable<PetContent>
	{
		
	}

	[CreateAssetMenu(fileName = "PetTable", menuName = "Table/PetTable", order = 1)]
	public class PetTableFile : ScriptableObject
	{
		[TableTest(typeof(PetContent))]
		public PetTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public PetContent this[int index]
		{
			get { return Table[index] ; }
		}
	}
}
