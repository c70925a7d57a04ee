namespace Product.DM
{
	/// <summary>
	/// ガチャの消費リソース種別（m_gacha.resource_type の値）
	/// </summary>
	/// <remarks>
	/// The column holds ResourceType values (GachaMaster reads it as ResourceType), so each member
	/// carries the value of the resource it names. GachaDM uses these to pick the gachas of a tab:
	/// Money for the money tab, the seven bookmarks for the ticket tab, StarGrail (gacha points)
	/// for the point tab.
	/// </remarks>
	public enum GachaResourceType
	{
		/// <summary>硬貨</summary>
		Money = (int)ResourceType.Money,
		/// <summary>ガチャポイント</summary>
		StarGrail = (int)ResourceType.GachaPoint,
		/// <summary>銅しおり</summary>
		Star = (int)ResourceType.CopperBookmark,
		/// <summary>銀しおり</summary>
		Coin = (int)ResourceType.SilverBookmark,
		/// <summary>金しおり</summary>
		StarCoin = (int)ResourceType.GoldBookmark,
		/// <summary>虹しおり</summary>
		GuildPoint = (int)ResourceType.RainbowBookmark,
		/// <summary>イベント1しおり</summary>
		PlayPoint = (int)ResourceType.Event1Bookmark,
		/// <summary>イベント2しおり</summary>
		TrialPoint = (int)ResourceType.Event2Bookmark,
		/// <summary>イベント3しおり</summary>
		StarNeo = (int)ResourceType.Event3Bookmark,
	}
}
