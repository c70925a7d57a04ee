// Stand-in for the GoKit tween library: its enums, with the values src/ names.

/// <summary>Easing curves; each maps to a function float(t, b, c, d) in GoTweenUtils.</summary>
public enum GoEaseType
{
    Linear,
    SineInOut,
    QuadIn,
    QuadOut,
    QuadInOut,
    CubicIn,
    CubicOut,
    CubicInOut,
    QuartIn,
    QuartOut,
    QuartInOut,
    QuintIn,
    ExpoIn,
    ExpoOut,
    ExpoEaseOut,
    CircIn,
    CircOut,
    BackIn,
    BackOut,
    Punch,
    ElasticPunch,
}

/// <summary>How a tween with several iterations repeats.</summary>
public enum GoLoopType
{
    RestartFromBeginning,
    PingPong,
}

/// <summary>What a shake moves.</summary>
public enum GoShakeType
{
    Position = 1,
}

/// <summary>Where a tween is in its life. New tweens are Paused until played or added to Go.</summary>
public enum GoTweenState
{
    Running,
    Paused,
    Complete,
    Destroyed,
}
