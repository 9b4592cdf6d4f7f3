/*
 * The TranslationContent rows that CTransLateSystemManager scans by index from 0 up to Count, held
 * as a serializable list inside a menu-created asset.
 */
using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class TranslationTable : DataTable<TranslationContent>
	{
		
	}

	[CreateAssetMenu(fileName = "TranslationTable", menuName = "Table/TranslationTable", order = 1)]
	public class TranslationTableFile : ScriptableObject
	{
		[TableTest(typeof(TranslationContent))]
		public TranslationTable	Table ;
		
		public int Count
		{
			get { return Table.Count ; }
		}
		
		public TranslationContent this[int index]
		{
			get { return Table[index] ; }
		}
	}
}
