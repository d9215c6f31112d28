/// <summary>
/// Delegate type for a handler with no arguments and no result.
/// </summary>
public delegate void TOnTimerTick();
