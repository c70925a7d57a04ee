/*
 * Exposes one PlaySe entry point that plays the given sound effect under the current screen's
 * cache key.
 */
using Product.View;
using UnityEngine;

/// <summary>
/// レアリティのアニメーションクラス
/// </summary>
public class GachaRarityAnimationParts : MonoBehaviour
{
    public void PlaySe(string path)
    {
        SoundManager.PlaySe(path, ScreenManager.CurrentScreen.CacheKey, false);
    }
}
