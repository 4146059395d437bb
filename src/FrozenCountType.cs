/// <summary>
/// How many layers of ice cover an obstacle tile (ObstacleType.frozenCount). No script sets or
/// reads a count, so no count is named.
/// </summary>
public enum FrozenCountType
{
}
