using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエストのミニキャラ（生徒・敵）として表示するキャラクターの情報
    /// </summary>
    public interface IMiniCharacterInfo
    {
        /// <summary>HP</summary>
        int Hp { get; }

        /// <summary>最大HP</summary>
        int MaxHp { get; }

        /// <summary>掛かっているバフ・デバフ（種別ごとに一つ）</summary>
        Dictionary<BattleBuffType, BuffInfo> BuffTypes { get; }

        /// <summary>死亡</summary>
        bool IsDead { get; }

        /// <summary>
        /// 表情に応じたミニキャラ画像のアセットパス
        /// </summary>
        string GetMiniAssetPath(CharacterExpressionType expressionType = CharacterExpressionType.Normal);
    }
}
