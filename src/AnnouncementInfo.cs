/// <summary>
/// The server's announcements and switches: switchs[0] opens the code button, switchs[2] lets the
/// app open; vaild 0 means the version is refused and ip holds the update address.
/// </summary>
public class AnnouncementInfo
{
    public int size;
    public AnnInfo[] annInfos;
    public sbyte[] switchs = new sbyte[3];
    public sbyte vaild;
    public string ip;
}
