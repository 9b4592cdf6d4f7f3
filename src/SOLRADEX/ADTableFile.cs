/*
 * A ScriptableObject asset wrapping an ADTable. Count, the indexer and the implicit conversion all
 * forward to Table, so the asset can be used wherever an ADTable is expected.
 */
using UnityEngine;
using SOLRADEX ;

namespace SOLRADEX
{
	[CreateAssetMenu(fileName = "ADTable", menuName = "Table/ADTable", order = 1)]
	public class ADTableFile : ScriptableObject
	{
		[TableTest(typeof(ADContent))]
		public ADTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public ADContent this[int index]
		{
			get { return Table[index] ; }
		}

		public static implicit operator ADTable(ADTableFile file)
		{
			return file.Table;
		}
	}
}
