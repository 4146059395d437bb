/// <summary>
/// A seven-day task (InformationOfWeekTask.csv), one a day: the server's task taskId of day
/// dayIndex is done when levelNeed levels are passed, and gives rewardNums of rewardKey (a
/// KeyType number), shown with spriteName.
/// </summary>
public class DataOfWeekTask
{
	[CSVColumnAttributer("taskId")]
	public long taskId;
	[CSVColumnAttributer("dayIndex")]
	public int dayIndex;
	[CSVColumnAttributer("taskDescription")]
	public string taskDescription;
	[CSVColumnAttributer("levelNeed")]
	public int levelNeed;
	[CSVColumnAttributer("rewardKey")]
	public int rewardKey;
	[CSVColumnAttributer("rewardNums")]
	public int rewardNums;
	[CSVColumnAttributer("spriteName")]
	public string spriteName;
}
