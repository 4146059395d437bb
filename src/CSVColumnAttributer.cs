using System;

/// <summary>
/// Names the CSV column that CSVReader.LoadCSV fills this field from.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CSVColumnAttributer : Attribute
{
	public string columnName;

	public CSVColumnAttributer(string columnName)
	{
		this.columnName = columnName;
	}
}
