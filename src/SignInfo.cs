/// <summary>
/// The server's sign-in reply; the fields after VersionResult are sent only for an accepted version.
/// </summary>
public class SignInfo
{
    public sbyte VersionResult;
    public long UserId;
    public sbyte SignResult;
    /// <summary>
    /// The last sign time in Java milliseconds.
    /// </summary>
    public long LastSignTimes;
    public int ContinuouSignTimes;
    public int TotalSignTimes;
    public int TotalTimes30;
}
