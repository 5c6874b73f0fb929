/// <summary>
/// The one callback type of the game: events, timers, buttons and upgrades all pass a single
/// object (often null) to it.
/// </summary>
public delegate void Handler(object param);
