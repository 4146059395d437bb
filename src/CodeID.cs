/// <summary>
/// The pay codes sent to the billing activity. 001..003 are the coin packs (GlobeData_UI finds the
/// pack from the number after the first digit), 004..011 the tools, 012 a continue after a lost
/// level, 013..017 the gift packages. SendPackage replaces some of them for operators 2 and 3.
/// </summary>
public class CodeID
{
	public static string codeId_001 = "001";
	public static string codeId_002 = "002";
	public static string codeId_003 = "003";
	public static string codeId_004 = "004";
	public static string codeId_005 = "005";
	public static string codeId_006 = "006";
	public static string codeId_007 = "007";
	public static string codeId_008 = "008";
	public static string codeId_009 = "009";
	public static string codeId_010 = "010";
	public static string codeId_011 = "011";
	public static string codeId_012 = "012";
	public static string codeId_013 = "013";
	public static string codeId_014 = "014";
	public static string codeId_015 = "015";
	public static string codeId_016 = "016";
	public static string codeId_017 = "017";
}
