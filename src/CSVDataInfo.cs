using UnityEngine;
using System.Collections.Generic;

// The tables, as paths under Resources (read with CSVReader, see its form):
//   LevelData/LvlInfo.csv             the normal levels, LvlInfo rows; row n is level index n
//                                     (CalScore.curLevel, 0 = level 1).
//   LevelData/BossLvlInfo.csv         the boss levels, LvlInfo rows; row n is boss index n
//                                     (CalScore.curLevel on a boss, the area number).
//   LevelData/ScoreRule.csv           the score rules, ScoreRule rows; row 0 is the one the board
//                                     scores with (RemoveScores[0]).
//   TextInfo/TextInfosLanguage.csv    the UI texts, DataOfTextInfo rows (id, text).
// The shop and reward tables under InformationsOfShopAndReward/ are GlobeData_UI's.

/// <summary>
/// The game's tables: level rows, score rules and the UI texts. Each table is read once.
/// </summary>
public class CSVDataInfo
{
	private static string pathOfLevels = "LevelData/LvlInfo";
	private static string pathOfBossLevels = "LevelData/BossLvlInfo";
	private static string pathOfScoreRule = "LevelData/ScoreRule";
	private static string pathOfTexts = "TextInfo/TextInfosLanguage";

	private static CSVDataInfo csvDataInfo = null;

	private Dictionary<int, string> textInfosLanguage;
	private List<ScoreRule> removeScores;
	private List<LvlInfo> normalLevels;
	private List<LvlInfo> bossLevels;

	private CSVDataInfo()
	{
	}

	public static CSVDataInfo GetInstance
	{
		get
		{
			if (csvDataInfo == null)
			{
				csvDataInfo = new CSVDataInfo();
			}
			return csvDataInfo;
		}
	}

	/// <summary>
	/// Loads what is not loaded yet: the level tables, the score rules, the texts and
	/// GlobeData_UI's shop and reward tables.
	/// </summary>
	public void inIt()
	{
		loadLevels();
		loadScoreRule();
		loadTextInfo();
		GlobeData_UI.GetInstance.initializeGameData();
	}

	public void loadTextInfo()
	{
		if (textInfosLanguage != null)
		{
			return;
		}
		textInfosLanguage = new Dictionary<int, string>();
		List<DataOfTextInfo> texts = CSVReader.LoadCSV<DataOfTextInfo>(pathOfTexts);
		for (int i = 0; i < texts.Count; i++)
		{
			textInfosLanguage[texts[i].id] = texts[i].text;
		}
	}

	void loadLevels()
	{
		if (normalLevels == null)
		{
			normalLevels = CSVReader.LoadCSV<LvlInfo>(pathOfLevels);
			bossLevels = CSVReader.LoadCSV<LvlInfo>(pathOfBossLevels);
		}
	}

	void loadScoreRule()
	{
		if (removeScores == null)
		{
			removeScores = CSVReader.LoadCSV<ScoreRule>(pathOfScoreRule);
		}
	}

	/// <summary>
	/// The UI texts by id.
	/// </summary>
	public Dictionary<int, string> TextInfosLanguage
	{
		get
		{
			loadTextInfo();
			return textInfosLanguage;
		}
	}

	public List<ScoreRule> RemoveScores
	{
		get
		{
			loadScoreRule();
			return removeScores;
		}
	}

	/// <summary>
	/// The row of the normal level CalScore.curLevel.
	/// </summary>
	public LvlInfo readNoramlData()
	{
		loadLevels();
		return normalLevels[CalScore.GetInstance.curLevel];
	}

	/// <summary>
	/// The row of the boss level CalScore.curLevel (the boss number).
	/// </summary>
	public LvlInfo readBossData()
	{
		loadLevels();
		return bossLevels[CalScore.GetInstance.curLevel];
	}
}
