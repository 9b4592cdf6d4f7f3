using UnityEngine;
using System ;

namespace SOLRADEX
{
	/// <summary>
	/// Rows of one table asset; Count and the indexer read Rows.
	/// </summary>
	[System.Serializable]
	public class DataTable<T>
	{
		public T[] Rows ;

		public int Count
		{
			get { return Rows.Length ; }
		}

		public T this[int index]
		{
			get { return Rows[index] ; }
		}
	}

	/// <summary>
	/// Names the row type of a table field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class TableTestAttribute : Attribute
	{
		public Type type ;

		public TableTestAttribute(Type type)
		{
			this.type = type ;
		}
	}
}
