/// <summary>
/// The gift packages whose receipt SendPackage.judgeIsReceivePackage tells: 1 first charge, 3 lucky.
/// </summary>
public enum PackageType
{
	PACKAGE1,
	PACKAGE3
}
