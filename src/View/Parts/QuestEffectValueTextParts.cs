/*
 * Shows a floating damage or recovery number above a quest mini character. Initialize sets the
 * type, colour and labels and leaves the view transparent. CreateTextAnimation then builds a flow
 * that fades in while rising, waits, fades out, and finally returns the object to the recycle
 * pool. The object is reused from the pool, so Initialize must set every label and the alpha again
 * each time. It must also run before CreateTextAnimation, because the type decides how far the
 * text rises.
 */
using Product.UI.Component;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// クエストのミニキャラ上に出すダメージ・回復量の数値
	/// 浮き上がって少し留まり、消えたらリサイクルプールに戻る
	/// </summary>
	public class QuestEffectValueTextParts : MonoBehaviour
	{
		/// <summary>
		/// 表示する数値の種類
		/// </summary>
		public enum EffectType
		{
			/// <summary>ダメージ</summary>
			Damage,
			/// <summary>クリティカルダメージ（CRITICAL表示付き）</summary>
			CriticalDamage,
			/// <summary>攻撃が外れた（MISS表示のみ）</summary>
			Miss,
			/// <summary>HP回復</summary>
			RepairHp,
			/// <summary>TP（SP）回復</summary>
			RepairTp,
		}

		/// <summary>
		/// Used as the id of every flow this class creates.
		/// </summary>
		private const int TweenId = 1;
		/// <summary>
		/// The length of both the fade-in and the fade-out, in seconds.
		/// </summary>
		private const float FadeDuration = 0.15f;

		private static readonly Color DamageColor = new Color(1f, 1f, 1f, 1f);
		private static readonly Color CriticalDamageColor = new Color(1f, 0.85f, 0.2f, 1f);
		private static readonly Color RepairHpColor = new Color(0.45f, 0.95f, 0.45f, 1f);
		private static readonly Color RepairTpColor = new Color(0.45f, 0.8f, 1f, 1f);

		/// <summary>全体（フェード用）</summary>
		[SerializeField]
		private CanvasGroup root;

		/// <summary>数値</summary>
		[SerializeField]
		private BasicText valueText;

		/// <summary>CRITICAL の表示</summary>
		[SerializeField]
		private GameObject criticalLabel;

		/// <summary>MISS の表示</summary>
		[SerializeField]
		private GameObject missLabel;

		/// <summary>
		/// Stored by Initialize and read when building the animation.
		/// </summary>
		private EffectType effectType;

		private RectTransform cachedRectTransform;

		private RectTransform CachedRectTransform
		{
			// Looked up on first use and then reused.
			get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
		}

		/// <summary>
		/// 種類と数値を設定する（アニメーション開始までは透明）
		/// </summary>
		public void Initialize(EffectType effectType, int effectValue)
		{
			this.effectType = effectType;
			// The text stays hidden until the fade-in of the animation starts.
			root.alpha = 0f;

			// Each label's visibility is set on every call, so a pooled object does not keep the
			// label from its last use.
			criticalLabel.SetActive(effectType == EffectType.CriticalDamage);
			missLabel.SetActive(effectType == EffectType.Miss);
			// A miss shows only its label.
			valueText.gameObject.SetActive(effectType != EffectType.Miss);
			// Set even for a miss, but hidden there.
			valueText.text = effectValue.ToString();
			valueText.color = GetColor(effectType);
		}

		/// <summary>
		/// 浮き上がり → 待機 → フェードアウトのアニメーションを作る
		/// 終わると自身をリサイクルプールに戻す
		/// </summary>
		public AbstractGoTween CreateTextAnimation()
		{
			// Text with a label (CRITICAL / MISS) rises a little higher to make room for it.
			var hasLabel = effectType == EffectType.CriticalDamage || effectType == EffectType.Miss;
			// The rise height comes from ViewConst, with one value for labelled text and one for
			// plain text.
			var moveY = hasLabel ? ViewConst.QuestCharacterAnimation.DamageTextWithTextMoveY : ViewConst.QuestCharacterAnimation.DamageTextMoveY;
			// Starts from the current position, so place the object before building the animation.
			var start = CachedRectTransform.anchoredPosition;
			var end = start + new Vector2(0f, moveY);
			// Example: with DamageTextToWait 0.3 and DamageTextWait 0.5, the fade-out starts at
			// 0.8s and ends at 0.95s.
			var fadeOutAt = ViewConst.QuestCharacterAnimation.DamageTextToWait + ViewConst.QuestCharacterAnimation.DamageTextWait;

			var config = new GoTweenCollectionConfig()
				.setId(TweenId)
				.onComplete(tw =>
				{
					// Alpha is reset before pooling so a reused object starts hidden.
					root.alpha = 0f;
					ResourceManager.ReturnRecyclePool(gameObject);
				});

			return new GoTweenFlow(config)
				.insert(0f, root.FadeFromTo(0f, 1f, FadeDuration, GoEaseType.Linear))
				.insert(0f, CachedRectTransform.AnchoredMoveFromTo(start, end, ViewConst.QuestCharacterAnimation.DamageTextToWait, 0f, GoEaseType.CubicOut))
				.insert(fadeOutAt, root.FadeFromTo(1f, 0f, FadeDuration, GoEaseType.Linear));
		}

		/// <summary>
		/// Damage, Miss and any other type use DamageColor.
		/// </summary>
		private static Color GetColor(EffectType effectType)
		{
			switch (effectType)
			{
				case EffectType.CriticalDamage: return CriticalDamageColor;
				case EffectType.RepairHp: return RepairHpColor;
				case EffectType.RepairTp: return RepairTpColor;
				default: return DamageColor;
			}
		}
	}
}
