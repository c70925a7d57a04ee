using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのアクション情報（マスタのアクション1行）
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    /// <remarks>
    /// The meaning of Param1 to Param6 depends on ActionType; each command class reads the ones
    /// it needs.
    /// </remarks>
    public class StoryActionInfo
    {
        public StoryActionType ActionType { get; private set; }
        /// <summary>
        /// シーケンス内のターン（同じターンのアクションは同時に実行される）
        /// </summary>
        public int Turn { get; private set; }
        /// <summary>
        /// ターン内の順番
        /// </summary>
        public int Number { get; private set; }
        public string Param1 { get; private set; }
        public string Param2 { get; private set; }
        public string Param3 { get; private set; }
        public string Param4 { get; private set; }
        public string Param5 { get; private set; }
        public string Param6 { get; private set; }

        public StoryActionInfo(StoryActionVO vo)
        {
            ActionType = vo.ActionType;
            Turn = vo.Turn;
            Number = vo.Number;
            Param1 = vo.Param1;
            Param2 = vo.Param2;
            Param3 = vo.Param3;
            Param4 = vo.Param4;
            Param5 = vo.Param5;
            Param6 = vo.Param6;
        }
    }
}
