/// <summary>
/// Delegate type whose handler must assign a TimerState through its out parameter.
/// </summary>
public delegate void TOnTimerState(out TimerState ATimerState);
