/*
 * Reads pages of the simple tutorial from m_easy_tutorial in the SqliteDB database named default.
 * Each page is identified by a tutorial type and a page index, and it carries a title, an image
 * asset path and body text. Get fetches one page for a given type and index, and returns null when
 * the page is missing. GetList fetches all pages, or those filtered by a raw trailing clause. The
 * title and body are stored raw and localized only when Title or Text is read.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>ゲーム内容からチュートリアル</para>
	///     <para>ゲーム内容を簡易表示するのに使われるマスタ</para>
	/// </summary>
	public class EasyTutorialMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="easyTutorialType">簡易チュートリアルタイプ〈PK〉</param>
		/// <param name="title">タイトル</param>
		/// <param name="pageIndex">ページ位置</param>
		/// <param name="assetPath">画像アセットパス</param>
		/// <param name="text">文章</param>
		public EasyTutorialMaster(
			EasyTutorialType easyTutorialType,
			string title,
			int pageIndex,
			string assetPath,
			string text)
		{
			this.EasyTutorialType = easyTutorialType;
			this.title = title;
			this.PageIndex = pageIndex;
			this.AssetPath = assetPath;
			this.text = text;
		}

		/// <summary>
		/// <para>EasyTutorialMasterを取得します</para>
		/// </summary>
		/// <param name="easyTutorialType">簡易チュートリアルタイプ〈PK〉</param>
		/// <returns>EasyTutorialMaster</returns>
		public static EasyTutorialMaster Get(EasyTutorialType easyTutorialType, int pageIndex)
		{
			// The key is the pair of tutorial type and page index, so one type can span several
			// rows, one per page.
			string query = @"SELECT * FROM m_easy_tutorial WHERE easy_tutorial_type = {0} AND page_index = {1}";

			// The enum is cast to int first because string.Format on an enum usually writes its
			// member name, which would not match the numeric easy_tutorial_type column.
			query = string.Format(
				query,
				(int)easyTutorialType, pageIndex);

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			if (resultList.Count == 0)
			{
				return null;
			}

			var result = resultList[0];

			return new EasyTutorialMaster(
				(EasyTutorialType)(int)(long)result["easy_tutorial_type"],
				(string)result["title"],
				(int)(long)result["page_index"],
				(string)result["asset_path"],
				(string)result["text"]
			);
		}

		/// <summary>
		/// <para>EasyTutorialMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>EasyTutorialMasterのList</returns>
		public static System.Collections.Generic.List<EasyTutorialMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_easy_tutorial";
			}
			else
			{
				// A condition such as WHERE easy_tutorial_type = 2 ORDER BY page_index selects one
				// tutorial's pages and sorts them. Without ORDER BY, this method imposes no row
				// order.
				query = string.Format(@"SELECT * FROM m_easy_tutorial {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			var returnList = new System.Collections.Generic.List<EasyTutorialMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				returnList.Add(
					new EasyTutorialMaster(
						(EasyTutorialType)(int)(long)result["easy_tutorial_type"],
						(string)result["title"],
						(int)(long)result["page_index"],
						(string)result["asset_path"],
						(string)result["text"]
					)
				);
			}
			
			return returnList;
		}

		/// <summary>簡易チュートリアルタイプ〈PK〉</summary>
		public EasyTutorialType EasyTutorialType {
			get;
			private set;
		}

		/// <summary>タイトル</summary>
		public string title {
			get;
			private set;
		}

		/// <summary>タイトル</summary>
		public string Title {
			get
			{
				// The title is localized anew from the raw value on each read.
				return Localizer.Localize(this.title);
			}
		}

		/// <summary>ページ位置</summary>
		public int PageIndex {
			get;
			private set;
		}

		/// <summary>画像アセットパス</summary>
		public string AssetPath {
			get;
			private set;
		}

		/// <summary>文章</summary>
		public string text {
			get;
			private set;
		}

		/// <summary>文章</summary>
		public string Text {
			get
			{
				// The body text is localized anew from the raw value on each read, like Title.
				return Localizer.Localize(this.text);
			}
		}

	}
}
