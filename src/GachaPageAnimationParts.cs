/*
 * Drives one page of the gacha result sequence. Initialize loads the card texture, picks and
 * places a rarity-specific bookmark sprite and resets the flags. Show starts the page-open
 * animation, and the public receiver methods, which nothing here calls, move the sequence on. A
 * flick is accepted only after OnPlayVoice has marked the page as shown and idle, and it fires
 * onFlick once. Hide plays the bookmark animation; bookmarkParts is given OnBookmarkEnd, which
 * stops the voice and starts the page-hide state, and OnHideAnimEnd resets the flags and reports
 * onHideEnd.
 */
using Product;
using Product.UI;
using Product.View;
using Product.View.Model;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ガチャページのアニメーション系をまとめて見る用クラス
/// </summary>
public class GachaPageAnimationParts : FlickableBaheviour
{
    private static readonly string ShowAnimStateName = "Page_Show";
    private static readonly string HideAnimStateName = "Page_Hide";
    private static readonly string BookmarkEvenAnimStateName = "Gacha_BookMark_Above";
    private static readonly string BookmarkOddAnimStateName = "Gacha_BookMark_Below";
    /// <summary>
    /// Indexed with Rarity - 1, so rarities 1 to 7 select Gacha_Star01 to Gacha_Star07; a rarity of
    /// 0 or above 7 would index outside the array in Hide and OnShowRarity.
    /// </summary>
    private static readonly string[] RarityAnimStateNames = new string[]
    {
        "Gacha_Star01",
        "Gacha_Star02",
        "Gacha_Star03",
        "Gacha_Star04",
        "Gacha_Star05",
        "Gacha_Star06",
        "Gacha_Star07",
    };
    /// <summary>
    /// Anchored position of the first page's bookmark; later pages step down from it in
    /// GetBookmarkPosition.
    /// </summary>
    private static readonly Vector2 BookmarkFirstPosition = new Vector2(258.5F, 315.8F);

    [SerializeField]
    private RawImage cardImage;
    [SerializeField]
    private Product.UI.Component.BasicText cardName;
    [SerializeField]
    private RectTransform bookmarkRoot;
    [SerializeField]
    private Image bookmarkImage;
    [SerializeField]
    private Animator bookmarkController;
    [SerializeField]
    private GachaBookmarkAnimationParts bookmarkParts;
    [SerializeField]
    private Animator pageController;
    [SerializeField]
    private Animator rarityController;
    [SerializeField]
    private Animator swipeController;
    [SerializeField]
    private GameObject sakuraParticle;
    [SerializeField]
    private GameObject[] hideList;

    private GachaAcquiredInfo info;
    private Action onFlick;
    private Action onShowEnd;
    private Action onHideEnd;
    /// <summary>
    /// Set in Initialize for rarity 4 and above; decides whether OnShowParticleIfNeed turns on the
    /// sakura particle and plays the extra sound.
    /// </summary>
    private bool isNeedPlayParticle;
    /// <summary>
    /// True while an animation runs: set by Show and Hide, cleared by OnPlayVoice and
    /// OnHideAnimEnd.
    /// </summary>
    private bool isPlaying;
    /// <summary>
    /// Becomes true only in OnPlayVoice, so flicks and IsAbleToNext wait until that receiver has
    /// been called.
    /// </summary>
    private bool isShowEnd;
    private string VoicePath = string.Empty;

    /// <summary>
    /// index
    /// </summary>
    public int Index { get; private set; }

    /// <summary>
    /// True only after OnPlayVoice and before the next Show or Hide, when the page is shown and
    /// idle.
    /// </summary>
    public bool IsAbleToNext
    {
        get { return !this.isPlaying && this.isShowEnd; }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="pageIndex">ガチャの引き数</param>
    /// <param name="info">表示用情報</param>
    /// <param name="onFlick">フリック時コールバック（nullで動作しないように）</param>
    /// <param name="onShowEnd">表示終了</param>
    /// <param name="onHideEnd">非表示終了</param>
    public void Initialize(
        int pageIndex,
        GachaAcquiredInfo info,
        Action onFlick,
        Action onShowEnd,
        Action onHideEnd)
    {
        this.Index = pageIndex;
        this.info = info;
        this.onFlick = onFlick;
        this.onShowEnd = onShowEnd;
        this.onHideEnd = onHideEnd;
        this.isPlaying = false;
        this.isShowEnd = false;
        // Example: rarity 4 or 5 gives true, rarity 3 gives false.
        this.isNeedPlayParticle = 4 <= info.Card.Rarity;
        // トレカ本体のテクスチャ差し替え
        this.cardImage.texture = ResourceManager.GetSync<Texture>(
            this.info.Card.LargeAssetPath,
            ScreenManager.CurrentScreen.CacheKey);
        // ブックマークの画像差し替えだおー
        this.bookmarkImage.sprite = ResourceManager.GetSync<Sprite>(
            GetBookmarkPath(info, this.Index == 0),
            ScreenManager.CurrentScreen.CacheKey);
        // Sizes the bookmark image to the loaded sprite's rect so each bookmark variant keeps its
        // own size.
        this.bookmarkImage.rectTransform.sizeDelta = new Vector2(
            this.bookmarkImage.sprite.rect.width,
            this.bookmarkImage.sprite.rect.height);
        // Example: pageIndex 2 puts the bookmark at y = 315.8 - 73.8 - 68 = 174.0.
        this.bookmarkRoot.anchoredPosition = GetBookmarkPosition(pageIndex);
        this.cardName.DicKey = info.Card.Name;
        this.VoicePath = info.VoicePath;

        // ブックマーク演出終了時の処理を設定
        this.bookmarkParts.Initialize(this.OnBookmarkEnd);
        this.hideList.ForEach(g => g.SetActive(false));
    }

    /// <summary>
    /// 表示開始
    /// </summary>
    public void Show()
    {
        // Restarts the page-open state from time 0 on layer 0; isPlaying blocks flicks until
        // OnPlayVoice clears it.
        this.pageController.Play(ShowAnimStateName, 0, 0F);
        this.isPlaying = true;
    }

    public void Hide()
    {
        // Rewinds the swipe state to its start and then stops the swipe animator.
        this.swipeController.Play("Gacha_Swipe", 0, 0F);
        this.swipeController.Stop();
        // Jumps the rarity animation to 99 percent of its length, so the stars appear already
        // shown instead of animating in.
        this.rarityController.Play(RarityAnimStateNames[this.info.Card.Rarity - 1], 0, 0.99F);
        // Even indices (0, 2, ...) use the above bookmark state and odd ones the below state.
        this.bookmarkController.Play((this.Index % 2 == 0) ? BookmarkEvenAnimStateName : BookmarkOddAnimStateName, 0, 0F);
        // With onFlick cleared, OnShowRarity skips its animation for the rest of this page.
        this.onFlick = null;
        this.isPlaying = true;
    }

    /// <summary>
    /// Yokai cards use the _m assets split three ways (rarity below 3 normal, exactly 3 rare, above
    /// 3 s_rare); other cards use the _s assets split at rarity 4; the first page adds _fst.
    /// Example: a non-yokai rarity 4 card on page 0 gets s_rare_s_fst.
    /// </summary>
    private static string GetBookmarkPath(GachaAcquiredInfo info, bool isFirst)
    {
        if (info.Card.IsYokai)
        {
            if (info.Card.Rarity < 3)
            {
                return ViewConst.GetAssetBundlePath("anim_gacha", isFirst ? "normal_m_fst" : "normal_m");
            }
            else if (info.Card.Rarity == 3)
            {
                return ViewConst.GetAssetBundlePath("anim_gacha", isFirst ? "rare_m_fst" : "rare_m");
            }
            else
            {
                return ViewConst.GetAssetBundlePath("anim_gacha", isFirst ? "s_rare_m_fst" : "s_rare_m");
            }
        }
        else
        {
            if (info.Card.Rarity < 4)
            {
                return ViewConst.GetAssetBundlePath("anim_gacha", isFirst ? "rare_s_fst" : "rare_s");
            }
            else
            {
                return ViewConst.GetAssetBundlePath("anim_gacha", isFirst ? "s_rare_s_fst" : "s_rare_s");
            }
        }
    }

    /// <summary>
    /// The second bookmark sits 73.8 below the first and each later one 68 further down: index 1
    /// gives y 242.0, index 3 gives 106.0.
    /// </summary>
    private static Vector2 GetBookmarkPosition(int index)
    {
        if (index == 0)
        {
            return BookmarkFirstPosition;
        }
        else
        {
            return new Vector2(
                BookmarkFirstPosition.x,
                BookmarkFirstPosition.y - 73.8F - (index - 1) * 68F);
        }
    }

    protected override void OnFlick(FlickableBaheviour.InputInfo info)
    {
        // Ignores flicks while an animation runs or before OnPlayVoice has marked the page as
        // shown.
        if (this.isPlaying || !this.isShowEnd)
        {
            // 各種演出中は入らせぬ
            return;
        }
        this.onFlick.SafeInvoke();
        // Clearing the callback makes the flick fire at most once per Initialize.
        this.onFlick = null;
    }

    #region event receiver

    /// <summary>
    /// Only forwards the end of the open animation; the flags are untouched, so flicks stay blocked
    /// until OnPlayVoice.
    /// </summary>
    public void OnOpenAnimEnd()
    {
        this.onShowEnd.SafeInvoke();
    }

    public void OnHideAnimEnd()
    {
        // Both flags are reset before the caller is told the hide finished, so the page is idle
        // and not shown at that point.
        this.isShowEnd = false;
        this.isPlaying = false;
        this.onHideEnd.SafeInvoke();
    }

    public void OnPlayVoice()
    {
        // Marks the page as shown and idle, which opens it to flicks, then plays the voice path
        // stored in Initialize.
        this.isShowEnd = true;
        this.isPlaying = false;
        SoundManager.PlayVoice(this.VoicePath, ScreenManager.CurrentScreen.CacheKey);
    }

    public void OnShowRarity()
    {
        // onFlick is null after a flick or Hide, so the rarity animation is skipped once the page
        // has been swiped.
        if (this.onFlick == null)
        {
            // スワイプ済みならいらない
            return;
        }
        this.rarityController.Play(RarityAnimStateNames[this.info.Card.Rarity - 1], 0, 0F);
    }

    public void OnShowParticleIfNeed()
    {
        // The particle object is also switched off for lower rarities, so its state always matches
        // the current card.
        this.sakuraParticle.SetActive(this.isNeedPlayParticle);

        if (this.isNeedPlayParticle)
        {
            SoundManager.PlayVoice(ViewConst.GetAssetBundlePath("gacha_sound", "se_gacha_005"), ScreenManager.CurrentScreen.CacheKey);
        }
        // se_gacha_003 plays for every card; for rarity 4 and above se_gacha_005 is started just
        // before it.
        SoundManager.PlayVoice(ViewConst.GetAssetBundlePath("gacha_sound", "se_gacha_003"), ScreenManager.CurrentScreen.CacheKey);
    }

    private void OnBookmarkEnd()
    {
        // ブックマーク終了を検知してページ非表示演出開始
        SoundManager.StopVoice(this.VoicePath, false);
        // Stops this card's voice first, then plays the page-hide state from layer 0.
        this.pageController.Play(HideAnimStateName, 0);
    }

    public void PlaySe(string path)
    {
        // Plays the sound effect the caller names under the current screen's cache key.
        SoundManager.PlaySe(path, ScreenManager.CurrentScreen.CacheKey, false);
    }

    #endregion
}
