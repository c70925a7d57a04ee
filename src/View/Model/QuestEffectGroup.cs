namespace Product.View.Model
{
    /// <summary>
    /// クエスト演出のグループ
    /// 同じグループの演出は続けて再生され、グループが変わる時は前のグループの演出の終了を待つ
    /// </summary>
    public enum QuestEffectGroup
    {
        /// <summary>その他（単独で再生する演出）</summary>
        Other,
        /// <summary>プレイヤーの攻撃～バフデバフ</summary>
        PlayerAttack,
        /// <summary>敵の行動</summary>
        EnemyAttack,
        /// <summary>敵の死亡</summary>
        EnemyDead,
        /// <summary>生徒の死亡</summary>
        StudentDead,
    }
}
