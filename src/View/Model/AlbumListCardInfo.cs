using Product.DM;
using System;

namespace Product.View.Model
{
    /// <summary>
    /// 図鑑リストのカード情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class AlbumListCardInfo
    {
        /// <summary>
        /// カードのマスタID
        /// </summary>
        public int CardMId { get; private set; }
        /// <summary>
        /// 妖怪か否か
        /// </summary>
        public bool IsYokai { get; private set; }
        /// <summary>
        /// レア度数
        /// </summary>
        public int Rarity { get; private set; }
        /// <summary>
        /// 最大親密度か否か
        /// </summary>
        public bool IsMaxIntimacy { get; private set; }
        /// <summary>
        /// 進化済か否か
        /// </summary>
        public bool IsEvolution { get; private set; }
        /// <summary>
        /// リソースのパス
        /// </summary>
        public string AssetPath { get; private set; }
        /// <summary>
        /// リストの中で選択中
        /// </summary>
        public bool IsSelected { get { return isSelected.Value; } }
        /// <summary>
        /// アイコンとして設定済
        /// </summary>
        public bool IsIconCard { get { return isIconCard.Value; } }
        /// <summary>
        /// キャラクタータイプ
        /// </summary>
        public CharacterType CharacterType { get; private set; }
        /// <summary>
        /// 選択中情報を書き込むインスタンス
        /// </summary>
        private readonly BindableObject<bool> isSelected;
        /// <summary>
        /// アイコンとして設定済情報を書き込むインスタンス
        /// </summary>
        private readonly BindableObject<bool> isIconCard;

        /// <summary>
        /// 図鑑リストのカード情報クラスのコンストラクタ
        /// </summary>
        /// <param name="vo">妖怪カード情報</param>
        public AlbumListCardInfo(YokaiCardVO vo)
            : this(CharacterType.Yokai, vo.CardMId, vo.Rare, vo.IsEvolution, PathUtil.GetCardSmallPath(vo), false)
        {
        }

        /// <summary>
        /// 図鑑リストのカード情報クラスのコンストラクタ
        /// </summary>
        /// <param name="vo">学生カード情報</param>
        public AlbumListCardInfo(StudentCardVO vo)
            : this(CharacterType.Student, vo.CardMId, vo.Rare, vo.IsEvolution, PathUtil.GetCardSmallPath(vo), vo.IsMaxIntimacy)
        {
        }

        /// <summary>
        /// 図鑑リストのカード情報クラスのプライベートコンストラクタ
        /// </summary>
        /// <param name="characterType">キャラクタータイプ</param>
        /// <param name="cardMId">カードマスタID</param>
        /// <param name="rarity">レア度数</param>
        /// <param name="isEvolution">妖怪進化済情報</param>
        /// <param name="assetPath">所持カードの小サムネイル</param>
        /// <param name="isMaxInitimacy">最大親密度になっている</param>
        private AlbumListCardInfo(CharacterType characterType,
            int cardMId, int rarity, bool isEvolution, string assetPath, bool isMaxInitimacy)
        {
            // The yokai and student constructors both funnel into this one, so the two card types
            // are always built the same way.
            CharacterType = characterType;
            IsYokai = characterType == CharacterType.Yokai;
            CardMId = cardMId;
            Rarity = rarity;
            IsEvolution = isEvolution;
            AssetPath = assetPath;
            // Always false for yokai cards, because their public constructor passes false
            // explicitly.
            IsMaxIntimacy = isMaxInitimacy;
            // Every card starts unselected; selection only changes through UpdateSelected.
            isSelected = new BindableObject<bool>(false);
            // 設定中のアイコン
            var isIconCard = UserDM.ProfileCharacterType == characterType &&
                CardMId == UserDM.ProfileCardMId;
            // The icon flag is read once from the user profile at build time; a later profile
            // change is not seen until UpdateIconCard is called.
            this.isIconCard = new BindableObject<bool>(isIconCard);
        }

        /// <summary>
        /// 選択中/ アイコンの変更を監視
        /// </summary>
        /// <param name="onUnSelected">非選択中になったときの処理</param>
        /// <param name="onUpdateIconCard">アイコン設定済が変更された際に実施させる処理</param>
        public void BindHandler(System.Action onUnSelected, System.Action<bool> onUpdateIconCard)
        {
            // Only a change to false fires onUnSelected; becoming selected does nothing here.
            isSelected.AddHandler((newValue) =>
            {
                if (!newValue)
                {
                    onUnSelected.SafeInvoke();
                }
            });
            // onUpdateIconCard receives both true and false changes.
            isIconCard.AddHandler(onUpdateIconCard);
        }

        /// <summary>
        /// 選択中 / アイコンの変更の監視を解除
        /// </summary>
        public void UnBindHandler()
        {
            // This removes every handler, including ones added by other callers, not just the ones
            // BindHandler added.
            isSelected.RemoveAllHandler();
            isIconCard.RemoveAllHandler();

        }

        /// <summary>
        /// 選択中を切り替える
        /// </summary>
        /// <param name="isSelected">選択中</param>
        public void UpdateSelected(bool isSelected)
        {
            this.isSelected.Value = isSelected;
        }

        /// <summary>
        /// アイコン設定済を切り替える
        /// </summary>
        /// <param name="isIconCard">アイコンになっているか</param>
        public void UpdateIconCard(bool isIconCard)
        {
            this.isIconCard.Value = isIconCard;
        }
    }
}
