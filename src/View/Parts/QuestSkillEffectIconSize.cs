namespace Product.View.Parts
{
    /// <summary>
    /// クエストのスキル効果アイコンの表示サイズ
    /// </summary>
    public enum QuestSkillEffectIconSize
    {
        /// <summary>HUD（生徒カード）上のアイコン</summary>
        Hud,
        /// <summary>ミニキャラ上のアイコン</summary>
        MiniChara,
    }
}
