/// <summary>
/// Three link states; None is value 0 and so the default.
/// </summary>
public enum TSocketStateConnect { None, Connected, Disconnected };
