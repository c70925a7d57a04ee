/*
 * Configures a block-list popup and passes its data to the BlockListParts component on the created
 * content object. Initialize must run before UpdateList, because UpdateList calls the component
 * that Initialize stores.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	ブロックリストポップアップ内部のコンテンツを定義するクラス
	/// [Summary]		特に他とかぶった処理がなかったので作りました
	/// [CreateDate]	2017/07/12
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class BlockListContent : PopupContentBase
	{
		public override string TitleKey
		{
			get
			{
				return "UI_TITLE_BLOCK_LIST";
			}
		}

		public override string ContentPath
		{
			get
			{
				return "Parts/Guild/BlockListParts";
			}
		}

		public override Vector2 Size
		{
			get
			{
				return new Vector2(544f, 660f);
			}
		}

		/// <summary>
		/// This field is not readonly, unlike the limit and the callback, because UpdateList
		/// replaces it. Whatever array it holds is what the next re-initialization passes on.
		/// </summary>
		private GuildUserInfo[] blockUsers;
		private readonly int maxBlockCount;
		private readonly Action<GuildUserInfo> removeBlockAction;

		private BlockListParts content;

		public BlockListContent(GuildUserInfo[] blockUsers, int maxBlockCount, Action<GuildUserInfo> removeBlockAction)
		{
			this.blockUsers = blockUsers;
			this.maxBlockCount = maxBlockCount;
			this.removeBlockAction = removeBlockAction;
		}

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			this.content = this.contentObj.GetComponent<BlockListParts>();
			this.content.Initialize(this.blockUsers, this.maxBlockCount, this.removeBlockAction);
		}

		public void UpdateList(GuildUserInfo[] blockUsers)
		{
			this.blockUsers = blockUsers;
			// Runs the parts' full Initialize again with the new array and the stored limit and
			// callback, rather than patching rows in the existing list.
			this.content.Initialize(this.blockUsers, this.maxBlockCount, this.removeBlockAction);
		}
	}
}
