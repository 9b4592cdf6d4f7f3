using UnityEngine;
using System ;
using SOLRADEX ;

namespace SOLRADEX
{
	[System.Serializable]
	public class ADTable : DataTable<ADContent>
	{
		
	}

#if UNITY_EDITOR
	public partial class DataTableEditor
	{
		[UnityEditor.MenuItem("SOLRADEX/내부광고 테이블")]
		public static void createADTableFromCSVFile()
		{
			CreateDatabaseFromCSVFile<ADTableFile, ADTable, ADContent>();
		}
	}

#endif
}
