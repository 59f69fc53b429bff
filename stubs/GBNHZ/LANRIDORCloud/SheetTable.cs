// Stand-in for the studio SDK's table of a cloud sheet (GBNHZ.LANRIDORCloud), which can't be had
// here: built from the sheet's text, comma-separated, a header row of column names, then a row per
// name.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GBNHZ.LANRIDORCloud
{
	public class SheetTable<T>
	{
		public List<string> rowNames = new List<string>();
		readonly Dictionary<string, Dictionary<string, T>> rows = new Dictionary<string, Dictionary<string, T>>();

		public SheetTable(string text)
		{
			string[] lines = text.Replace("\r", "").Split('\n', StringSplitOptions.RemoveEmptyEntries);
			string[] columns = lines[0].Split(',');
			for (int l = 1; l < lines.Length; l++)
			{
				string[] cells = lines[l].Split(',');
				var row = new Dictionary<string, T>();
				for (int c = 1; c < columns.Length; c++)
					row[columns[c]] = (T)Convert.ChangeType(cells[c], typeof(T), CultureInfo.InvariantCulture);
				rowNames.Add(cells[0]);
				rows[cells[0]] = row;
			}
		}

		// The row's values by column.
		public Dictionary<string, T> GetRow(string name) => rows[name];
	}
}
