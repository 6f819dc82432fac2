/*
 * Describes a grid's columns as an ordered list plus a name lookup. Each column can span several
 * physical grid columns, so the logical count and the physical count can differ.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DorviNor
{
	public class SKDynamicGridDefinition
	{
		private List<SKDynamicGridColumnDefinition> columns = new List<SKDynamicGridColumnDefinition>();

		/// <summary>
		/// Rebuilt only by the Columns setter; a duplicate or null ColumnName in the assigned list
		/// makes ToDictionary throw.
		/// </summary>
		private Dictionary<String, SKDynamicGridColumnDefinition> ColumnsMap = new Dictionary<String, SKDynamicGridColumnDefinition>();

		public List<SKDynamicGridColumnDefinition> Columns
		{
			get { return columns; }
			set { columns = value; ColumnsMap = columns.ToDictionary(x => x.ColumnName, x => x) ; }
		}

		public Int32 GetLogicalColumns()
		{
			if(Columns==null)
			{
				return 0;
			}
			return Columns.Count;
		}

		public Int32 GetGridColumns()
		{
			// Sums ColumnSpan over all columns, e.g. spans 1, 2, 1 give 4 grid columns while
			// GetLogicalColumns gives 3.
			Int32 RealColumns = 0;
			foreach(SKDynamicGridColumnDefinition def in Columns)
			{
				RealColumns += def.ColumnSpan;
			}
			return RealColumns;
		}

		public SKDynamicGridColumnDefinition GetDefinitionForColumnName(String ColumnName)
		{
			// Unknown names return null, the dictionary's default.
			return ColumnsMap.GetValueOrDefault(ColumnName);
		}

		public SKDynamicGridColumnDefinition GetDefinitionForColumnIndex(int ColumnIndex)
		{
			// Negative or out-of-range indexes yield null rather than throwing.
			if(Columns!=null && ColumnIndex >= 0 && ColumnIndex < Columns.Count)
			{
				return Columns[ColumnIndex];
			}
			return null;
		}
		
	}

	public class SKDynamicGridColumnDefinition
	{
		public String ColumnName { get; set; } = "";
		public String ColumnTitle { get; set; } = "";
		public Int32 ColumnSpan { get; set; }
	}
}
