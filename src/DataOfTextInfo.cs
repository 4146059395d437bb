/// <summary>
/// One text of the UI text table (TextInfo/TextInfosLanguage.csv): CSVDataInfo.TextInfosLanguage[id].
/// </summary>
public class DataOfTextInfo
{
	[CSVColumnAttributer("id")]
	public int id;
	[CSVColumnAttributer("text")]
	public string text;
}
