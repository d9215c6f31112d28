/// <summary>
/// Delegate type for a handler that takes no arguments and returns nothing.
/// </summary>
public delegate void TOnMoving();
