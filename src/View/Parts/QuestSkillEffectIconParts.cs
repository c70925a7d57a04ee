/*
 * Shows one status-effect icon with its remaining-turn count. Create takes a pooled instance,
 * parents it, resets its local transform, clears Hidding and fills it through the sized
 * UpdateView. UpdateView swaps the sprite, turns the icon upside down for debuff types and writes
 * the turn text. Show and Hide fade only the icon's alpha over 0.2 seconds, and Hide also sets
 * Hidding. Clear restores opaque white before pooling, because Hide leaves the alpha at 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// QuestSkillEffect表示処理
	/// </summary>
	public class QuestSkillEffectIconParts : MonoBehaviour
	{
		/// <summary>
		/// Bit mask of the four debuff flags. Any icon type that shares a bit with it is drawn
		/// rotated 180 degrees in UpdateView.
		/// </summary>
		private static readonly QuestSkillEffectIcon InvertedType = QuestSkillEffectIcon.OffenseDebuff | QuestSkillEffectIcon.DefenceDebuff | QuestSkillEffectIcon.CriticalPowerDebuff | QuestSkillEffectIcon.CriticalRateDebuff;
		private static readonly Quaternion InvertedRotate = Quaternion.Euler(0f, 0f, 180f);

		private static readonly Vector2 HudSize = new Vector2(30f, 30f);
		private static readonly Vector2 MiniSize = new Vector2(24f, 24f);
		private static readonly Color White = new Color(1f, 1f, 1f, 1f);
		private static readonly Color ClearWhite = new Color(1f, 1f, 1f, 0f);

		/// <summary>アイコン</summary>	
		[SerializeField]
		private Image icon;

		/// <summary>ターン数</summary>	
		[SerializeField]
		private Product.UI.Component.BasicText remainTurn;

		/// <summary>キャッシュしたRectTransform</summary>
		private RectTransform cachedRectTransform;

		/// <summary>アイコンタイプ</summary>
		private QuestSkillEffectIcon iconType;

		/// <summary>自身のRectTransform</summary>
		public RectTransform CachedRectTransform
		{
			get
			{
				// The cast runs once and is cached. If transform is not a RectTransform the cast
				// yields null, so the cast is tried again on every access.
				return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform);
			}
		}

		/// <summary>
		/// 生成
		/// </summary>
		/// <returns>The create.</returns>
		/// <param name="parent">Parent.</param>
		/// <param name="iconType">Icon type.</param>
		/// <param name="sizeType">Size type.</param>
		public static QuestSkillEffectIconParts Create(Transform parent, QuestSkillEffectIcon iconType, QuestSkillEffectIconSize sizeType, int remainTurn)
		{
			// Loads or reuses the prefab instance under the current screen's cache key. Clear
			// hands it back with ReturnRecyclePool.
			var iconObject = ResourceManager.GetSync<GameObject>("Parts/QuestSkillEffectIconParts", ScreenManager.CurrentScreen.CacheKey);
			// The local scale, rotation and position are reset after parenting, so the icon sits
			// at the parent's origin at unit scale.
			iconObject.transform.SetParent(parent);
			iconObject.transform.SetAsLastSibling();
			iconObject.transform.localScale = Vector3.one;
			iconObject.transform.localRotation = Quaternion.identity;
			iconObject.transform.localPosition = Vector3.zero;
			var iconParts = iconObject.GetComponent<QuestSkillEffectIconParts>();
			// This reset is needed because Hide sets Hidding to true and Clear leaves it set.
			iconParts.Hidding = false;
			iconParts.UpdateView(iconType, sizeType, remainTurn);

			return iconParts;
		}

		/// <summary>
		/// 指定したアイコンタイプかどうか
		/// </summary>
		/// <returns><c>true</c>, if icon type was ised, <c>false</c> otherwise.</returns>
		/// <param name="iconType">Icon type.</param>
		public bool IsIconType(QuestSkillEffectIcon iconType)
		{
			// This is a bitwise overlap test. Passing a combined mask asks whether this icon is
			// any of those types, and passing 0 always gives false.
			return (this.iconType & iconType) != 0;
		}

		public bool Hidding { get; private set; }

		/// <summary>
		/// View更新
		/// </summary>
		/// <param name="iconType">Icon type.</param>
		public void UpdateView(QuestSkillEffectIcon iconType, int remainTurn)
		{
			this.iconType = iconType;
			icon.sprite = ResourceManager.GetSync<Sprite>(iconType.ToAssetPath(), ScreenManager.CurrentScreen.CacheKey);
			// For example, OffenseDebuff overlaps InvertedType and gets InvertedRotate, while a
			// type outside the mask stays upright.
			icon.transform.localRotation = (iconType & InvertedType) == 0 ? Quaternion.identity : InvertedRotate;
			this.remainTurn.text = remainTurn.ToString();
		}

		/// <summary>
		/// サイズ変更して更新
		/// </summary>
		/// <param name="iconType">Icon type.</param>
		/// <param name="sizeType">Size type.</param>
		public void UpdateView(QuestSkillEffectIcon iconType, QuestSkillEffectIconSize sizeType, int remainTurn)
		{
			UpdateView(iconType, remainTurn);
			// The size is applied after the base update. An unknown size type throws in GetSize
			// after the sprite and text have already changed.
			icon.rectTransform.sizeDelta = GetSize(sizeType);
		}

		/// <summary>
		/// 表示開始
		/// </summary>
		/// <param name="callback">Callback.</param>
		public AbstractGoTween Show(Action callback = null)
		{
			// The icon starts at alpha 0, so the fade always runs from transparent to opaque
			// whatever the icon's current state.
			icon.color = ClearWhite;
			return icon.FadeTo(1, 0.2f, GoEaseType.CubicOut, tw => callback.SafeInvoke());
		}

		/// <summary>
		/// 表示終了
		/// </summary>
		/// <param name="callback">Callback.</param>
		public AbstractGoTween Hide(Action callback)
		{
			// Set before the fade starts, so Hidding is already true during the whole 0.2-second
			// fade and afterwards.
			Hidding = true;
			return icon.FadeTo(0, 0.2f, GoEaseType.CubicOut, tw => callback.SafeInvoke());
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public void Clear()
		{
			// Hide leaves the icon at alpha 0, so it is reset to opaque white before going back to
			// the pool.
			icon.color = White;
			ResourceManager.ReturnRecyclePool(gameObject);
		}

		/// <summary>
		/// サイズを取得
		/// </summary>
		/// <returns>The size.</returns>
		/// <param name="sizeType">Size type.</param>
		private static Vector2 GetSize(QuestSkillEffectIconSize sizeType)
		{
			switch (sizeType)
			{
				case QuestSkillEffectIconSize.MiniChara: return MiniSize;
				case QuestSkillEffectIconSize.Hud: return HudSize;
				// Only MiniChara (24×24) and Hud (30×30) are handled. Any other size type throws
				// NotImplementedException.
				default: throw new NotImplementedException(string.Format("effect icon size type {0} is not implement.", sizeType));
			}
		}
	}
}
