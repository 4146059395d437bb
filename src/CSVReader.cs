using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Reads a table from a TextAsset under Resources: the first line holds the column names, each
/// further line one row of comma-separated cells (empty lines are skipped). Each row becomes one T:
/// every field marked [CSVColumnAttributer("name")] takes the cell of the column of that name
/// (names are case-sensitive), as the field's type (int, float or string).
/// </summary>
public class CSVReader
{
	public static List<T> LoadCSV<T>(string path) where T : new()
	{
		List<T> rows = new List<T>();
		string[] lines = (Resources.Load(path) as TextAsset).text.Split('\n');
		List<string> columnNames = new List<string>(lines[0].Split(','));
		FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
		int[] columns = new int[fields.Length];
		for (int f = 0; f < fields.Length; f++)
		{
			object[] attributes = fields[f].GetCustomAttributes(typeof(CSVColumnAttributer), false);
			columns[f] = attributes.Length > 0 ? columnNames.IndexOf(((CSVColumnAttributer)attributes[0]).columnName) : -1;
		}
		for (int n = 1; n < lines.Length; n++)
		{
			if (lines[n].Length == 0)
			{
				continue;
			}
			string[] cells = lines[n].Split(',');
			T row = new T();
			for (int f = 0; f < fields.Length; f++)
			{
				if (columns[f] >= 0)
				{
					fields[f].SetValue(row, Convert.ChangeType(cells[columns[f]], fields[f].FieldType, CultureInfo.InvariantCulture));
				}
			}
			rows.Add(row);
		}
		return rows;
	}
}
