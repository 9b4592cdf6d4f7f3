/*
 * Holds WeaponContent rows as a serializable list inside an asset from the Table menu, whose Count
 * and indexer simply forward to that list.
 */
using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class WeaponTable : DataTable<WeaponContent>
	{
		
	}

	[CreateAssetMenu(fileName = "WeaponTable", menuName = "Table/WeaponTable", order = 1)]
	public class WeaponTableFile : ScriptableObject
	{
		[TableTest(typeof(WeaponContent))]
		public WeaponTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public WeaponContent this[int index]
		{
			get { return Table[index] ; }
		}
	}
}
