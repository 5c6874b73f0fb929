// Stand-in for the maker's SDK sound player (WJSound2D) and its native-call ids (E_WJNATIVE_CALLUNITY).
public static class WJSound2D
{
    /// <summary>The game's sounds play through AudioSource; the SDK player has none to stop.</summary>
    public static void StopAllEffect() { }
}

public enum E_WJNATIVE_CALLUNITY
{
    QUIT_GAME
}
