using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのコマンド。マスタのアクション1行から作られ、パーツが実行する。
    /// </summary>
    public interface IStoryCommand
    {
        /// <summary>
        /// 元になったアクションの種類
        /// </summary>
        StoryActionType ActionType { get; }

        /// <summary>
        /// シーケンス内で実行されるターン（1から）
        /// </summary>
        int Turn { get; }

        /// <summary>
        /// 実行するパーツの種類
        /// </summary>
        StoryCommandType CommandType { get; }
    }
}
