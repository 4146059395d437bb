using UnityEngine;

/// <summary>
/// Draws tile colours by the weights of the level's row (columns Red..Blue).
/// </summary>
public class CalData
{
	private static CalData calData;

	private int weightsLevel = -1;
	private LvlInfo weightsRow;
	private float[] weights = new float[6];
	private float totalWeight;

	private CalData()
	{
	}

	public static CalData GetInstance
	{
		get
		{
			if (calData == null)
			{
				calData = new CalData();
			}
			return calData;
		}
	}

	/// <summary>
	/// A colour index 1..6 drawn by the weights of the level's row; a row with no weights draws
	/// all six alike.
	/// </summary>
	public int setRandomNumber(int level)
	{
		LvlInfo row = CalScore.GetInstance.lvlInfo;
		if (level != weightsLevel || row != weightsRow)
		{
			weights[0] = row.Red; weights[1] = row.Orange; weights[2] = row.Yellow;
			weights[3] = row.Green; weights[4] = row.Cyan; weights[5] = row.Blue;
			totalWeight = 0;
			for (int k = 0; k < 6; k++)
			{
				totalWeight += weights[k];
			}
			weightsLevel = level;
			weightsRow = row;
		}
		if (totalWeight <= 0)
		{
			return Random.Range(1, 7);
		}
		float r = Random.Range(0f, totalWeight);
		for (int k = 0; k < 6; k++)
		{
			if (r < weights[k])
			{
				return k + 1;
			}
			r -= weights[k];
		}
		return 6;
	}
}
