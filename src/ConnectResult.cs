/// <summary>
/// State of ConnectServer's request: none running, running, answered, failed.
/// </summary>
public enum ConnectResult
{
	NULL,
	CONNECTING,
	SCUCCESSFUL,
	ERROR
}
