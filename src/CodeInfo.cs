/// <summary>
/// The server's gift-code reply; ItemId is a KeyType index.
/// </summary>
public class CodeInfo
{
    public sbyte VersionResult;
    public long UserId;
    public sbyte CodeResult;
    public long ItemId;
    public int ItemCount;
}
