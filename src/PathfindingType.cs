/// <summary>
/// Kinds of pathfinding for PathfindingManager; none are defined yet.
/// </summary>
public enum PathfindingType
{
}
