namespace Product.View.Model
{
	/// <summary>
	/// チャットメッセージの種類.
	/// A message is either text or a stamp; a chat message with no stamp type is text.
	/// </summary>
	public enum MessageType
	{
		/// <summary>
		/// テキスト.
		/// </summary>
		Text,
		/// <summary>
		/// スタンプ.
		/// </summary>
		Stamp,
	}
}
