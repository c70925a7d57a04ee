using UnityEngine;

/// <summary>
/// 数値計算の拡張
/// </summary>
public static class MathExtensions
{
    /// <summary>
    /// 値を[min, max)の範囲に循環させたインデックスを返す
    /// </summary>
    /// <remarks>
    /// For example LoopIndex(5, 0, 4) is 1 and LoopIndex(-1, 0, 4) is 3. An empty range
    /// (max not above min) gives min.
    /// </remarks>
    public static int LoopIndex(this int value, int min, int max)
    {
        int range = max - min;
        if (range <= 0)
        {
            return min;
        }
        int offset = (value - min) % range;
        if (offset < 0)
        {
            offset += range;
        }
        return min + offset;
    }

    /// <summary>
    /// 値を[min, max)の範囲に循環させた値を返す
    /// </summary>
    /// <remarks>
    /// The float form of LoopIndex: LoopValue(130f, 0f, 100f) is 30 and LoopValue(-130f, -100f, 0f)
    /// is -30. An empty range gives min.
    /// </remarks>
    public static float LoopValue(this float value, float min, float max)
    {
        float range = max - min;
        if (range <= 0f)
        {
            return min;
        }
        float offset = (value - min) % range;
        if (offset < 0f)
        {
            offset += range;
        }
        return min + offset;
    }

    /// <summary>
    /// 2次元ベクトルの外積（z成分）
    /// </summary>
    /// <remarks>
    /// Positive when b lies counter-clockwise from a, negative when clockwise, 0 when parallel.
    /// </remarks>
    public static float Vector2Cross(Vector2 a, Vector2 b)
    {
        return a.x * b.y - a.y * b.x;
    }
}
