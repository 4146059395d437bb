using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// Reads a table from a TextAsset under Resources.
///
/// The form: plain CSV, UTF-8. The first line holds the column names, each further line one row;
/// cells are separated by commas. A cell that holds a comma or a double quote is written in double
/// quotes, a quote inside it doubled ("a, ""b"""). A row ends at its line end (no line breaks
/// inside a cell). Blank lines are skipped. Numbers are written with a '.' as decimal point.
///
/// Each row becomes one T: every field marked [CSVColumnAttributer("name")] takes the cell of the
/// column of that name (names are case-sensitive), converted to the field's type (int, long,
/// float or string). A column the table lacks, or an empty number cell, leaves the field as it is.
/// </summary>
public class CSVReader
{
	public static List<T> LoadCSV<T>(string path) where T : new()
	{
		List<T> rows = new List<T>();
		TextAsset textAsset = Resources.Load(path) as TextAsset;
		if (textAsset == null)
		{
			Debug.LogError("CSV table not found: " + path);
			return rows;
		}
		string[] lines = textAsset.text.Split('\n');
		List<string> columnNames = null;
		FieldInfo[] fields = null;
		int[] fieldColumns = null;
		for (int n = 0; n < lines.Length; n++)
		{
			string line = lines[n].TrimEnd('\r');
			if (line.Trim().Length == 0)
			{
				continue;
			}
			List<string> cells = splitLine(line);
			if (columnNames == null)
			{
				cells[0] = cells[0].TrimStart('\uFEFF');
				columnNames = new List<string>();
				for (int c = 0; c < cells.Count; c++)
				{
					columnNames.Add(cells[c].Trim());
				}
				fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
				fieldColumns = new int[fields.Length];
				for (int f = 0; f < fields.Length; f++)
				{
					object[] attributes = fields[f].GetCustomAttributes(typeof(CSVColumnAttributer), false);
					fieldColumns[f] = attributes.Length > 0 ? columnNames.IndexOf(((CSVColumnAttributer)attributes[0]).columnName) : -1;
				}
				continue;
			}
			T row = new T();
			for (int f = 0; f < fields.Length; f++)
			{
				int column = fieldColumns[f];
				if (column < 0 || column >= cells.Count)
				{
					continue;
				}
				setField(row, fields[f], cells[column], path, n + 1, columnNames[column]);
			}
			rows.Add(row);
		}
		return rows;
	}

	static void setField(object row, FieldInfo field, string cell, string path, int lineNumber, string columnName)
	{
		if (field.FieldType == typeof(string))
		{
			field.SetValue(row, cell);
			return;
		}
		string number = cell.Trim();
		if (number.Length == 0)
		{
			return;
		}
		try
		{
			if (field.FieldType == typeof(int))
			{
				field.SetValue(row, int.Parse(number, CultureInfo.InvariantCulture));
			}
			else if (field.FieldType == typeof(long))
			{
				field.SetValue(row, long.Parse(number, CultureInfo.InvariantCulture));
			}
			else if (field.FieldType == typeof(float))
			{
				field.SetValue(row, float.Parse(number, CultureInfo.InvariantCulture));
			}
			else
			{
				throw new NotSupportedException("field type " + field.FieldType.Name);
			}
		}
		catch (FormatException)
		{
			throw new FormatException(path + " line " + lineNumber + ", column " + columnName + ": \"" + cell + "\" is not a " + field.FieldType.Name);
		}
	}

	/// <summary>
	/// The cells of one line: split at commas outside double quotes, quotes removed, "" as ".
	/// </summary>
	static List<string> splitLine(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool inQuotes = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (inQuotes)
			{
				if (c == '"')
				{
					if (i + 1 < line.Length && line[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else
					{
						inQuotes = false;
					}
				}
				else
				{
					cell.Append(c);
				}
			}
			else if (c == '"')
			{
				inQuotes = true;
			}
			else if (c == ',')
			{
				cells.Add(cell.ToString());
				cell.Length = 0;
			}
			else
			{
				cell.Append(c);
			}
		}
		cells.Add(cell.ToString());
		return cells;
	}
}
