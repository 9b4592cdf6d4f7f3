using UnityEngine;
using System ;

namespace SOLRADEX
{
	[System.Serializable]
	public class CPITable : DataTable<CPIContent>
	{
		
	}
	
#if UNITY_EDITOR
	public partial class DataTableEditor
	{
		public static void createCPITableFromCSVFile()
		{
			CreateDatabaseFromCSVFile<CPITableFile, CPITable, CPIContent>() ;
		}
	}
#endif
}
