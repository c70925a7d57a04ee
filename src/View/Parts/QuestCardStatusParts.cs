/*
 * Shows one card's status panel from an IQuestCardInfo. Initialize starts an asynchronous load of
 * the card texture into the UnitCard cache, then sets the rarity marks, name, level, attack and
 * defence, and shows the evolution icon when the card has one. HP, intimacy and the intimacy
 * attention object appear only when the info is a StudentCardInfo. Clear unloads the UnitCard
 * cache the texture was loaded into.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// パートナーカード表示パーツ.
	/// </summary>
	public class QuestCardStatusParts : MonoBehaviour
	{
		/// <summary>
		/// カード画像.
		/// </summary>
		[SerializeField]
		RawImage cardImage;

		/// <summary>
		/// レア度.
		/// </summary>
		[SerializeField]
		GameObject[] rarities;
		
		/// <summary>
		/// 進化アイコン.
		/// </summary>
		[SerializeField]
		Image evolutionIcon;

		/// <summary>
		/// カード名.
		/// </summary>
		[SerializeField]
		BasicText cardName;

		/// <summary>
		/// カードのLv.
		/// </summary>
		[SerializeField]
		BasicText cardLevel;
		
		/// <summary>
		/// カードのHP.
		/// </summary>
		[SerializeField]
		BasicText cardHp;
		
		/// <summary>
		/// カードの攻撃力.
		/// </summary>
		[SerializeField]
		BasicText cardAttack;

		/// <summary>
		/// カードの防御力.
		/// </summary>
		[SerializeField]
		BasicText cardDefence;

		/// <summary>
		/// 親密度.
		/// </summary>
		[SerializeField]
		BasicText intimacy;

		/// <summary>
		/// 親密度(Layer+1).
		/// </summary>
		[SerializeField]
		BasicText additionalIntimacy;
		
		[SerializeField]
		GameObject intimacyAttention;

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Initialize(IQuestCardInfo info)
		{
			// With an empty path, the card image keeps whatever texture it already had.
			if (!string.IsNullOrEmpty(info.CardStatusAssetPath))
			{
				ResourceManager.LoadAsync<Texture2D>(info.CardStatusAssetPath, ResourceCacheKey.UnitCard,
					(string path) =>
					{
						// Once the load completes, the texture is read back from the cache with
						// the same path.
						this.cardImage.texture =
							ResourceManager.GetSync<Texture2D>(info.CardStatusAssetPath, ResourceCacheKey.UnitCard);
					});
			}

			this.SetRarity(info.Rarity);
			this.cardName.text = info.Name;
			this.cardLevel.text = info.Level.ToString();
			this.cardAttack.text = info.Offense.ToString();
			this.cardDefence.text = info.Defence.ToString();

			// Only a StudentCardInfo shows HP and intimacy. For other card types, the parent
			// objects of those texts are turned off.
			StudentCardInfo student = info as StudentCardInfo;
			this.SetEvolutionIcon(info, student != null);
			
			this.cardHp.transform.parent.gameObject.SetActive(student != null);
			this.intimacy.transform.parent.gameObject.SetActive(student != null);
			this.intimacyAttention.SetActive(student != null);

			if (student != null)
			{
				this.cardHp.text = student.Hp.ToString();
				this.intimacy.text = student.Intimacy.ToString();
				// The bonus appears only for a positive AdditionalIntimacy, so 5 becomes "+5", and
				// zero or less hides it.
				this.additionalIntimacy.gameObject.SetActive((0 < student.AdditionalIntimacy));
				if (this.additionalIntimacy.gameObject.activeSelf)
				{
					this.additionalIntimacy.text = string.Format("+{0}", student.AdditionalIntimacy);
				}
			}
		}
		
		/// <summary>
		/// クリア.
		/// </summary>
		public void Clear()
		{
			ResourceManager.UnloadCache(ResourceCacheKey.UnitCard);
		}

		private void SetEvolutionIcon(IQuestCardInfo info, bool isStudent)
		{
			this.evolutionIcon.gameObject.SetActive(info.IsEvolution);
		
			if (info.IsEvolution)
			{
				// The icon path depends on rarity and on whether the card is a student card.
				string path = PathUtil.GetMediumEvolutionIconPath(info.Rarity, isStudent);
				ResourceManager.GetAsync<Sprite>(path, ResourceCacheKey.Common, (res) => 
				{
					this.evolutionIcon.sprite = res;
				});
			}
		}
		
		private void SetRarity(int rarity)
		{
			// With no rarity objects assigned, nothing changes.
			if (this.rarities == null)
			{
				return;
			}
			
			for (int i = 0; i < this.rarities.Length; i++)
			{
				// Turns on the first rarity objects. For example, rarity 3 with five objects shows
				// indexes 0-2 and hides 3-4, and a rarity above the count shows all of them.
				this.rarities[i].SetActive(i < rarity);
			}
		}
	}
}
