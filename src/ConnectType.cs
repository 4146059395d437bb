/// <summary>
/// What ConnectServer asks the game's server: open the socket, sign in, a gift code, the seven-day
/// tasks, today's task, the announcements.
/// </summary>
public enum ConnectType
{
	CONNECT,
	SIGN,
	CODE,
	TASK,
	TASKTODAY,
	ANNOUNCEMENT
}
