using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 列挙の拡張
/// </summary>
/// <remarks>
/// ForEach covers arrays, IList and the other sequences that have no ForEach of their own
/// (List keeps its own). Shuffle returns the elements in a random order as a new list and leaves
/// the source as it was. Distinct with a selector gives the distinct selected values; LINQ's
/// Distinct takes no selector, so the two never compete. Where and ToArray are plain static forms
/// of the LINQ calls, for code that names this class; they are not extension methods.
/// </remarks>
public static class IEnumerableExtensions
{
    /// <summary>
    /// 全要素に処理を行う
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> self, Action<T> action)
    {
        if (self == null || action == null)
        {
            return;
        }
        foreach (var item in self)
        {
            action(item);
        }
    }

    /// <summary>
    /// 要素をランダムに並べ替えた新しい列を返す
    /// </summary>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> self)
    {
        var list = new List<T>(self);
        // Fisher-Yates: each position takes a random element from those not yet placed.
        for (int i = list.Count - 1; i > 0; --i)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            var tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
        return list;
    }

    /// <summary>
    /// 要素をランダムに並べ替えてから変換した列を返す
    /// </summary>
    public static IEnumerable<TResult> Shuffle<T, TResult>(this IEnumerable<T> self, Func<T, TResult> selector)
    {
        return self.Shuffle().Select(selector).ToList();
    }

    /// <summary>
    /// 要素を変換し、重複を除いた値の列を返す（最初に現れた順）
    /// </summary>
    /// <remarks>
    /// For example cards of characters 3, 5, 3 with the selector c => c.CharacterMId give 3, 5.
    /// </remarks>
    public static IEnumerable<TResult> Distinct<T, TResult>(this IEnumerable<T> self, Func<T, TResult> selector)
    {
        return Enumerable.Distinct(Enumerable.Select(self, selector));
    }

    /// <summary>
    /// 要素数が指定数に満たない場合、既定値（参照型ならnull）を足して指定数にする
    /// </summary>
    /// <remarks>
    /// A sequence already that long or longer is returned whole; nothing is cut off.
    /// </remarks>
    public static IEnumerable<T> ExtendsByDefaultIfNeed<T>(this IEnumerable<T> self, int count)
    {
        var list = new List<T>(self);
        while (list.Count < count)
        {
            list.Add(default(T));
        }
        return list;
    }

    /// <summary>
    /// 条件に合う要素の列（Enumerable.Whereと同じ）
    /// </summary>
    public static IEnumerable<T> Where<T>(IEnumerable<T> self, Func<T, bool> predicate)
    {
        return Enumerable.Where(self, predicate);
    }

    /// <summary>
    /// 配列化（Enumerable.ToArrayと同じ）
    /// </summary>
    public static T[] ToArray<T>(IEnumerable<T> self)
    {
        return Enumerable.ToArray(self);
    }
}
