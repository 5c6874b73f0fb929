/// <summary>
/// A singleton type with no members of its own.
/// </summary>
public class PlayerManager : SingletonTemplate<PlayerManager>
{
}
