/*
 * Base for member cards in both the carousel and the list. It holds the card, background, leader
 * badge and myself marker set in the editor, plus the shared colors, and each subclass fills them
 * in ResetCardView.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ギルドメンバーの情報をリスト表示する部品
	/// </summary>
	public abstract class GuildMemberParts : MonoBehaviour
	{
		protected static readonly Color SelectedColor = new Color(0.2431372549f, 0.6274509804f, 0.8117647059f);
		/// <summary>
		/// SelectedColor is opaque because Color defaults alpha to 1. UnselectedColor is half
		/// transparent, and the leader colors use alpha 0.9.
		/// </summary>
		protected static readonly Color UnselectedColor = new Color(0.5058823529f, 0.8274509804f, 0.9215686275f, 0.5f);
		protected static readonly Color LeaderColor = new Color(0.9411764706f, 0.3254901961f, 0.3137254902f, 0.9f);
		protected static readonly Color SubLeaderColor = new Color(0.9294117647f, 0.5490196078f, 0.6862745098f, 0.9f);

		[SerializeField] protected CardThumbnailParts cardParts;
		[SerializeField] protected Image cardBackground;
		[SerializeField] protected Image leaderOrSubLeaderRoot;
		[SerializeField] protected BasicText leaderOrSubLeaderText;
		[SerializeField] protected GameObject mySelf;

		protected abstract void ResetCardView(GuildUserInfo info);
	}
}
