using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット一覧の情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitListInfo : CardStatusInfo
    {
        /// <summary>
        /// カードID
        /// </summary>
        public long Id { get; private set; }
        /// <summary>
        /// ベストメンバーに含む
        /// </summary>
        public bool IsInDeck { get; private set; }
        /// <summary>
        /// コスト超過
        /// </summary>
        public bool IsCostOver { get; private set; }
        /// <summary>
        /// 同一カード
        /// </summary>
        public bool IsSameCard { get; private set; }
        /// <summary>
        /// 妖怪かつ同一カード状態ではない
        /// </summary>
        public bool IsValid { get; private set; }
        /// <summary>
        /// 入れ替え中
        /// </summary>
        public bool IsSwitch { get; private set; }
        /// <summary>
        /// 戦闘パーティ番号(ベストメンバーにいるかどうか)
        /// </summary>
        public BindableObject<int> Index { get; private set; }
        /// <summary>
        /// 最大レベルかどうか
        /// </summary>
        public bool IsLvMax { get; private set; }
        /// <summary>
        /// 最大レベル
        /// </summary>
        public int MaxLv { get; private set; }

        /// <summary>
        /// ユニット一覧の情報クラスのコンストラクタ
        /// </summary>
        /// <param name="vo">生徒カード情報</param>
        /// <param name="index">インデックス番号</param>
        public UnitListInfo(MyStudentCardVO vo, int index) : base(vo)
        {
            Id = vo.Id;
            IsInDeck = vo.IsInDeck;
            // Index is bindable so the party slot can change after creation and notify handlers
            // set through SetIndexUpdateHandler.
            Index = new BindableObject<int>(index);
            IsLvMax = vo.IsLvMax;
            MaxLv = vo.MaxLv;
        }

        /// <summary>
        /// ユニット一覧の情報クラスのコンストラクタ
        /// </summary>
        /// <param name="vo">生徒カード情報</param>
        /// <param name="isCostOver">コスト超過</param>
        /// <param name="isSameCard">同一カードな状態か</param>
        /// <param name="isSwitch">入れ替わったか</param>
        public UnitListInfo(MyStudentCardVO vo, bool isCostOver, bool isSameCard, bool isSwitch)
            : this(vo, 0)
        {
            // These overloads always report the card as outside the deck with index 0, whatever
            // the VO says.
            IsInDeck = false;
            IsSwitch = isSwitch;
            IsCostOver = isCostOver;
            IsSameCard = isSameCard;
            // IsValid is true only when the card is neither over cost nor a duplicate; the
            // index-based constructors leave all three flags false.
            IsValid = !IsCostOver && !IsSameCard;
        }

        /// <summary>
        /// ユニット一覧の情報クラスのコンストラクタ
        /// </summary>
        /// <param name="vo">妖怪カード情報</param>
        /// <param name="index">インデックス番号</param>
        public UnitListInfo(MyYokaiCardVO vo, int index) : base(vo)
        {
            Id = vo.Id;
            IsInDeck = vo.IsInDeck;
            Index = new BindableObject<int>(index);
            IsLvMax = vo.IsLvMax;
            MaxLv = vo.MaxLv;
        }

        /// <summary>
        /// ユニット一覧の情報クラスのコンストラクタ
        /// </summary>
        /// <param name="vo">妖怪カード情報</param>
        /// <param name="isCostOver">コスト超過</param>
        /// <param name="isSameCard">同一カードな状態か</param>
        /// <param name="isSwitch">入れ替わったか</param>
        public UnitListInfo(MyYokaiCardVO vo, bool isCostOver, bool isSameCard, bool isSwitch)
            : this(vo, 0)
        {
            IsInDeck = false;
            IsSwitch = isSwitch;
            IsCostOver = isCostOver;
            IsSameCard = isSameCard;
            // Same rule as the student overload: a card is valid only when it is neither over cost
            // nor a duplicate.
            IsValid = !IsCostOver && !IsSameCard;
        }

        /// <summary>
        /// 外部から送られてきたベストメンバーインデックスを監視する
        /// </summary>
        /// <param name="onUpdateIndex">カードのベストメンバーインデックス番号が変更された際に実施させる処理</param>
        public void SetIndexUpdateHandler(System.Action<int> onUpdateIndex)
        {
            Index.AddHandler(onUpdateIndex);
        }

        /// <summary>
        /// ベストメンバーインデックスの監視を解除
        /// </summary>
        public void RemoveIndexUpdateHander()
        {
            // This removes every index handler, not just the one this caller added.
            Index.RemoveAllHandler();
        }
    }
}
