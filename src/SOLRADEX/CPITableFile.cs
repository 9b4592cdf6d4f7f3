using UnityEngine;
using SOLRADEX ;

namespace SOLRADEX
{
	[CreateAssetMenu(fileName = "CPITable", menuName = "Table/CPITable", order = 1)]
	public class CPITableFile : ScriptableObject
	{
		[TableTest(typeof(CPIContent))]
		public CPITable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public CPIContent this[int index]
		{
			get { return Table[index] ; }
		}

		/// <summary>
		/// Lets an CPITableFile asset be passed wherever an CPITable is expected.
		/// </summary>
		public static implicit operator CPITable(CPITableFile file)
		{
			return file.Table;
		}
	}
}
