/// <summary>
/// One announcement; timeCreat is in Java milliseconds.
/// </summary>
public class AnnInfo
{
    public string context;
    public long timeCreat;
}
