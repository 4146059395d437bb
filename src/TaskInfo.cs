/// <summary>
/// The server's seven-day task list: the player's day and each task with its state.
/// </summary>
public class TaskInfo
{
    public sbyte VersionResult;
    public long UserId;
    public int DayIndex;
    public int TaskSize;
    public TaskAll[] Task;

    public class TaskAll
    {
        public int dayIndex;
        public long taskId;
        public sbyte finished;
        /// <summary>
        /// The start of the task's day in Java milliseconds.
        /// </summary>
        public long startTime;

        public TaskAll(int dayIndex_, long taskId_, sbyte finished_, long startTime_)
        {
            dayIndex = dayIndex_;
            taskId = taskId_;
            finished = finished_;
            startTime = startTime_;
        }
    }
}
