using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The save format (GlobeData_UI through DataEncryption) and the CSV tables (CSVReader).
[Collection("StubEngine")]
public class DataTests
{
	[Fact]
	public void savedValuesAreKeptInDesFormAndReadBack()
	{
		StubEngine.PrefsPath = null;
		StubEngine.Reset();
		GlobeData_UI data = GlobeData_UI.GetInstance;

		data.setString("playerName", "喵星人");
		data.setInt("money", 250);

		Assert.Equal("喵星人", data.getString("playerName"));
		Assert.Equal(250, data.getInt("money", 0));
		// Neither the key nor the value is stored as plain text.
		Assert.False(PlayerPrefs.HasKey("money"));
		string storedKey = DataEncryption.EncryptDES("money", "KEY_HERE");
		string storedValue = PlayerPrefs.GetString(storedKey);
		Assert.NotEqual("250", storedValue);
		Assert.Equal("250", DataEncryption.DecryptDES(storedValue, "KEY_HERE"));
		// A key never saved gives the default.
		Assert.Equal(7, data.getInt("neverSaved", 7));
		Assert.Equal(string.Empty, data.getString("neverSaved"));
	}

	[Fact]
	public void csvColumnsFillFieldsByName()
	{
		string folder = Path.Combine(Path.GetTempPath(), "DataTests_" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(folder, "DataTestTables"));
		File.WriteAllText(Path.Combine(folder, "DataTestTables", "Levels.csv"),
			"levelId,red,Red,task,unknownColumn\n" +
			"1,3,0.25,\"red,10\",x\n" +
			"\n" +
			"2,,0.5,blue,y\n");
		StubEngine.ResourcesOverlay = folder;
		try
		{
			List<LvlInfo> rows = CSVReader.LoadCSV<LvlInfo>("DataTestTables/Levels");

			Assert.Equal(2, rows.Count);
			Assert.Equal(1, rows[0].levelId);
			Assert.Equal(3, rows[0].red);
			Assert.Equal(0.25f, rows[0].Red);
			Assert.Equal("red,10", rows[0].task);
			// An empty number cell and a column the table lacks leave the field as it was.
			Assert.Equal(0, rows[1].red);
			Assert.Equal(0.5f, rows[1].Red);
			Assert.Null(rows[1].Condition);
		}
		finally
		{
			StubEngine.ResourcesOverlay = null;
			Directory.Delete(folder, true);
		}
	}
}
