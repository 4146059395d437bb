using System.Collections.Generic;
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

	// The level table as the game reads it: cells by column name, the float Red apart from the int red.
	[Fact]
	public void csvColumnsFillFieldsByName()
	{
		StubEngine.Reset();
		List<LvlInfo> levels = CSVReader.LoadCSV<LvlInfo>("LevelData/LvlInfo");

		Assert.Equal(15, levels.Count);
		Assert.Equal(9, levels[0].SW);
		Assert.Equal(1f, levels[0].Red);
		Assert.Equal(10, levels[0].red);
		Assert.Equal("step:20", levels[0].limitCondition);
		Assert.Equal("消除10个红色元素", levels[0].LevelInfo);
	}
}
