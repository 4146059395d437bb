/// <summary>
/// The special part a tile plays on the board (CalSelf.effect): none, or a password door's head or
/// one of its body tiles.
/// </summary>
public enum Effect
{
	NULL,
	PassWordDoor,
	PassWordDoorBody
}
