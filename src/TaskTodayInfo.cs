/// <summary>
/// The server's answer to a submitted task: TaskId -1 when unknown, DayIndex -1 when done before,
/// otherwise Result 1 or the days early (positive) or late (negative) in Failreason.
/// </summary>
public class TaskTodayInfo
{
    public sbyte VersionResult;
    public long UserId;
    public long TaskId;
    public int DayIndex;
    public sbyte Result;
    public int Failreason;
}
