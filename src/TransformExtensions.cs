using UnityEngine;

/// <summary>
/// Transformの拡張
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// 親の下に置き、親の領域いっぱいに広げる
    /// </summary>
    /// <remarks>
    /// The anchors are stretched to the parent's corners and the offsets cleared, so the object
    /// follows the parent's size from then on. Scale and rotation are reset; an object that is not
    /// a RectTransform is only reparented.
    /// </remarks>
    public static void FitParentRectAnchor(this Transform self, Transform parent)
    {
        if (self.parent != parent)
        {
            self.SetParent(parent, false);
        }
        self.localScale = Vector3.one;
        self.localRotation = Quaternion.identity;

        var rt = self as RectTransform;
        if (rt == null)
        {
            self.localPosition = Vector3.zero;
            return;
        }
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
    }

    /// <summary>
    /// 親を変えて先頭（最背面）に置く。ローカルの位置、回転、拡縮はそのまま保つ
    /// </summary>
    public static void SetParentSimplyFirstSib(this Transform self, Transform parent)
    {
        self.SetParent(parent, false);
        self.SetAsFirstSibling();
    }
}
