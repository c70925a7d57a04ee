// Stand-in for the GoKit tween library: the easing functions (Penner's equations).
using System;

public static class GoTweenUtils
{
    /// <summary>
    /// The easing function for an ease type, called as f(elapsed, start, change, duration): it gives
    /// start at elapsed 0 and start + change at elapsed == duration (Punch eases come back to start).
    /// </summary>
    public static Func<float, float, float, float, float> easeFunctionForType(GoEaseType easeType)
    {
        Func<float, float> f = Normalized(easeType);
        return (t, b, c, d) => b + c * (d <= 0f ? f(1f) : f(t / d));
    }

    // Each curve on p = t / d, giving 0 at p = 0 and 1 at p = 1.
    static Func<float, float> Normalized(GoEaseType easeType)
    {
        const float back = 1.70158f;
        const float pi = (float)Math.PI;
        switch (easeType)
        {
            case GoEaseType.SineInOut: return p => -0.5f * ((float)Math.Cos(pi * p) - 1f);
            case GoEaseType.QuadIn: return p => p * p;
            case GoEaseType.QuadOut: return p => -p * (p - 2f);
            case GoEaseType.QuadInOut: return p => p < 0.5f ? 2f * p * p : -2f * p * p + 4f * p - 1f;
            case GoEaseType.CubicIn: return p => p * p * p;
            case GoEaseType.CubicOut: return p => { var q = p - 1f; return q * q * q + 1f; };
            case GoEaseType.CubicInOut: return p => { if (p < 0.5f) return 4f * p * p * p; var q = 2f * p - 2f; return 0.5f * q * q * q + 1f; };
            case GoEaseType.QuartIn: return p => p * p * p * p;
            case GoEaseType.QuartOut: return p => { var q = p - 1f; return -(q * q * q * q - 1f); };
            case GoEaseType.QuartInOut: return p => { if (p < 0.5f) return 8f * p * p * p * p; var q = 2f * p - 2f; return -0.5f * (q * q * q * q - 2f); };
            case GoEaseType.QuintIn: return p => p * p * p * p * p;
            case GoEaseType.ExpoIn: return p => p <= 0f ? 0f : (float)Math.Pow(2, 10 * (p - 1f));
            case GoEaseType.ExpoOut:
            case GoEaseType.ExpoEaseOut: return p => p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
            case GoEaseType.CircIn: return p => -((float)Math.Sqrt(Math.Max(0f, 1f - p * p)) - 1f);
            case GoEaseType.CircOut: return p => { var q = p - 1f; return (float)Math.Sqrt(Math.Max(0f, 1f - q * q)); };
            case GoEaseType.BackIn: return p => p * p * ((back + 1f) * p - back);
            case GoEaseType.BackOut: return p => { var q = p - 1f; return q * q * ((back + 1f) * q + back) + 1f; };
            // Punch: out to about start + change, back past start a little, and to rest on start.
            case GoEaseType.Punch: return p => p <= 0f || p >= 1f ? 0f : (float)(1.4 * Math.Sin(p * pi * 3.0) * (1.0 - p) * (1.0 - p));
            // ElasticPunch: a quickly decaying spring around start, out to about start + change first.
            case GoEaseType.ElasticPunch: return p => p <= 0f || p >= 1f ? 0f : (float)(1.7 * Math.Pow(2, -8 * p) * Math.Sin(p * pi * 6.0) * (1.0 - p));
            default: return p => p;
        }
    }
}
