/// <summary>
/// Three timer states; tsNone is value 0 and so the default.
/// </summary>
public enum TimerState {tsNone, tsStart, tsStop};
