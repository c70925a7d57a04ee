using System;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのコマンドを実行するパーツ
    /// </summary>
    public interface IStoryCommandParts
    {
        /// <summary>
        /// コマンドを実行するトゥイーンを作る。再生はまだしない。
        /// </summary>
        /// <param name="command">実行するコマンド</param>
        /// <param name="isInSkip">スキップ中か</param>
        /// <param name="callback">コマンドが終わった時に呼ぶ</param>
        AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, Action callback);
    }
}
