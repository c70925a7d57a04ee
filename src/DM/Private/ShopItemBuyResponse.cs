/*
 * Response for the shop item purchase, carrying a result status plus everything the purchase
 * changed. That covers user status, items, student and yokai cards with their album entries, and
 * the shop item summary. Single-object getters return null when the object's presence flag is
 * false. Array getters replace absent entries with null inside the stored arrays. Each array
 * getter indexes its field directly, so the arrays must be non-null when read.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class ShopItemBuyResponse : ApiResponseData
	{
		[SerializeField] private ItemProductResultType result_status;
		[SerializeField] private UserStatus updated_user_status;
		[SerializeField] private UserItem[] updated_items;
		[SerializeField] private StudentCard[] updated_students;
		[SerializeField] private StudentCardAlbum[] updated_student_albums;
		[SerializeField] private YokaiCard[] updated_yokais;
		[SerializeField] private YokaiCardAlbum[] updated_yokai_albums;
		[SerializeField] private UserShopItemSummary updated_shop_item_summary;

		public ShopItemBuyResponse(ItemProductResultType result_status, UserStatus updated_user_status,
			UserItem[] updated_items, StudentCard[] updated_students, StudentCardAlbum[] updated_student_albums,
			YokaiCard[] updated_yokais, YokaiCardAlbum[] updated_yokai_albums,
			UserShopItemSummary updated_shop_item_summary)
		{
			n = true;
			this.result_status = result_status;
			this.updated_user_status = updated_user_status;
			this.updated_items = updated_items;
			this.updated_students = updated_students;
			this.updated_student_albums = updated_student_albums;
			this.updated_yokais = updated_yokais;
			this.updated_yokai_albums = updated_yokai_albums;
			this.updated_shop_item_summary = updated_shop_item_summary;
		}

		#region Response

		/// <summary>購入結果　0:成功、1:アイテム不足、2:カード上限、99:不明なエラー</summary>
		public ItemProductResultType ResultStatus
		{
			get => result_status;
			set => result_status = value;
		}

		/// <summary>更新後のユーザーステータス</summary>
		public UserStatus UpdatedUserStatus
		{
			// Null when the status's flag is false; updated_user_status itself must be set.
			get => updated_user_status.ThisIsNotNull ? updated_user_status : null;
			set => updated_user_status = value;
		}

		/// <summary>更新後の所持アイテム情報（購入結果が「0」以外の場合は存在しない）</summary>
		public UserItem[] UpdatedItems
		{
			get
			{
				// Works in place: for [item, absent, item] the stored array becomes [item, null,
				// item], so callers should skip null entries.
				for (var i = 0; i < updated_items.Length; i++)
				{
					if (updated_items[i] == null || !updated_items[i].ThisIsNotNull)
						updated_items[i] = null;
				}

				return updated_items;
			}
			set => updated_items = value;
		}

		/// <summary>更新後の生徒カード所持情報（購入結果が「0」以外の場合は存在しない）</summary>
		public StudentCard[] UpdatedStudents
		{
			get
			{
				// Same in-place clearing as UpdatedItems, applied to the student cards.
				for (var i = 0; i < updated_students.Length; i++)
				{
					if (updated_students[i] == null || !updated_students[i].ThisIsNotNull)
						updated_students[i] = null;
				}

				return updated_students;
			}
			set => updated_students = value;
		}

		/// <summary>更新後の生徒カード図鑑情報　初めて所持した生徒カードのIDのみ含む（購入結果が「0」以外の場合は存在しない）</summary>
		public StudentCardAlbum[] UpdatedStudentAlbums
		{
			get
			{
				// Same in-place clearing, applied to the student album entries.
				for (var i = 0; i < updated_student_albums.Length; i++)
				{
					if (updated_student_albums[i] == null || !updated_student_albums[i].ThisIsNotNull)
						updated_student_albums[i] = null;
				}

				return updated_student_albums;
			}
			set => updated_student_albums = value;
		}

		/// <summary>更新後の妖怪カード所持情報（購入結果が「0」以外の場合は存在しない）</summary>
		public YokaiCard[] UpdatedYokais
		{
			get
			{
				// Same in-place clearing, applied to the yokai cards.
				for (var i = 0; i < updated_yokais.Length; i++)
				{
					if (updated_yokais[i] == null || !updated_yokais[i].ThisIsNotNull)
						updated_yokais[i] = null;
				}

				return updated_yokais;
			}
			set => updated_yokais = value;
		}

		/// <summary>更新後の妖怪カード図鑑情報　初めて所持した百物語カードのIDのみ含む（購入結果が「0」以外の場合は存在しない）</summary>
		public YokaiCardAlbum[] UpdatedYokaiAlbums
		{
			get
			{
				// Same in-place clearing, applied to the yokai album entries.
				for (var i = 0; i < updated_yokai_albums.Length; i++)
				{
					if (updated_yokai_albums[i] == null || !updated_yokai_albums[i].ThisIsNotNull)
						updated_yokai_albums[i] = null;
				}

				return updated_yokai_albums;
			}
			set => updated_yokai_albums = value;
		}

		/// <summary>更新後の品物買い物ログ情報</summary>
		public UserShopItemSummary UpdatedShopItemSummary
		{
			// Returns null for a summary whose flag is false, like UpdatedUserStatus.
			get => updated_shop_item_summary.ThisIsNotNull ? updated_shop_item_summary : null;
			set => updated_shop_item_summary = value;
		}

		#endregion
	}
}
