/// <summary>
/// How many layers of ice cover an obstacle tile (ObstacleType.frozenCount).
/// </summary>
public enum FrozenCountType
{
	ONE,
	TWO,
	THREE
}
