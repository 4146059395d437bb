/// <summary>
/// The gift packages of SendPackage: 1 first charge, 2 newbie tools, 3 lucky, 4 revive.
/// </summary>
public enum PackageType
{
	PACKAGE1,
	PACKAGE2,
	PACKAGE3,
	PACKAGE4
}
