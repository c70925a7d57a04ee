/*
 * Builds the album screen's data for one character, from either the yokai or the student
 * collection as chosen by the constructor flag. It also tracks which card is selected and which
 * card is the profile icon. Construction loads everything once from DormitoryDM into a status
 * list, a paged card grid and a deduplicated set of bundle paths. The view then calls SelectCard
 * as the user taps cards, UpdateIconCard to make the current selection the icon, and
 * DecideIconCard to send that icon choice to the server.
 */
using System;
using System.Collections.Generic;
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
    public class AlbumModel : InformationModel
    {
        /// <summary>
        /// 図鑑のカードグリッド情報のため、敢えて定数にしています。
        /// UIの仕様が変更される場合は要動的取得にしてください。
        /// </summary>
        private const int GridPageCount = 12;
        /// <summary>
        /// Master id of the character whose album is shown; it is passed straight to DormitoryDM
        /// when the album is loaded.
        /// </summary>
        private readonly int selectedCharacterMId;
        private readonly bool isYokai;

        /// <summary>
        /// パラメータ格納リスト
        /// </summary>
        private List<CardStatusInfo> cardStatusList;

        /// <summary>
        /// 選択中のカード
        /// </summary>
        private AlbumListCardInfo currentSelectedCard;

        /// <summary>
        /// 生徒図鑑情報
        /// </summary>
        private StudentAlbumInfo studentAlbumInfo;

        /// <summary>
        /// 選択中のアイコンカード
        /// Modelからも保持しているのは_欄化defaultアイコンの場合にViewからはアイコン情報を取得できないため
        /// </summary>
        private AlbumListCardInfo iconCard;

        public AlbumModel(
            int characterMId,
            bool isYokai)
        {
            this.selectedCharacterMId = characterMId;
            this.isYokai = isYokai;

            // Loading runs last, after both fields are set, because InitializeAlbum branches on
            // isYokai and queries by selectedCharacterMId.
            this.InitializeAlbum();
        }

        /// <summary>
        /// Rows are pages and columns are the 12 grid slots; slots after the last card on the final
        /// page hold null.
        /// </summary>
        public AlbumListCardInfo[,] AlbumCardList { get; private set; }

        public string[] BundlePaths { get; private set; }

        protected override InformationType InformationType
        {
            get { return InformationType.Album; }
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <param name="info"></param>
        public void SelectCard(AlbumListCardInfo info)
        {
            // Only the previously selected card is told it is no longer selected; the new card's
            // own selected state is left to the caller.
            if (this.currentSelectedCard != null)
            {
                this.currentSelectedCard.UpdateSelected(false);
            }
            this.currentSelectedCard = info;
        }

        /// <summary>
        /// クライアントが選択中のカードを、アイコンカードとして登録する
        /// </summary>
        public void UpdateIconCard()
        {
            // 前選択状態を解除
            if (this.iconCard != null)
            {
                this.iconCard.UpdateIconCard(false);
            }
            // The icon becomes whatever SelectCard last stored, so SelectCard must have been
            // called before this.
            this.iconCard = this.currentSelectedCard;
            this.iconCard.UpdateIconCard(true);
        }

        /// <summary>
        /// アイコンカードを確定してサーバ通信を行わせる
        /// </summary>
        /// <param name="callback">通信完了時の処理</param>
        public void DecideIconCard(Action callback)
        {
            // When no icon card exists, the callback runs at once and no server call is made.
            if (this.iconCard == null)
            {
                ActionExtensions.SafeInvoke(callback);
                return;
            }
            // 通信を行い確定
            UserDM.UpdateProfileIcon(this.iconCard.CharacterType, this.iconCard.CardMId, callback);
        }

        /// <summary>
        /// カード情報からIDが一致するものを返す。
        /// </summary>
        /// <param name="cardMId">カードID</param>
        /// <returns>ステータス情報</returns>
        public CardStatusInfo GetStatusInfo(int cardMId)
        {
            // Returns null when no status entry carries that card id.
            return this.cardStatusList.FirstOrDefault(c => c.CardMId == cardMId);
        }

        /// <summary>
        /// 生徒用図鑑に対しての絆ポイントを描画文字列で返却
        /// </summary>
        /// <returns>絆ポイント</returns>
        public string GetIntimacyText()
        {
            // Only the student branch of InitializeAlbum sets studentAlbumInfo, so yokai albums
            // get an empty string here.
            if (this.studentAlbumInfo == null)
            {
                return string.Empty;
            }
            return this.studentAlbumInfo.IntimacyPoint.ToString();
        }

        private void InitializeAlbum()
        {
            List<AlbumListCardInfo> albumInfoList;

            // Status entries and grid cards are built from the same VO list in the same order, so
            // each grid card has a CardStatusInfo with its card id.
            if (this.isYokai)
            {
                // DMから妖怪用コレクション情報を取得
                var yokaiAlbumVO = DormitoryDM.GetYokaiAlbum(this.selectedCharacterMId);

                // 妖怪用パラメータリストを作る
                this.cardStatusList = yokaiAlbumVO.Yokais.Select(vo => new CardStatusInfo(vo)).ToList();

                // 妖怪コレクション情報を取得
                albumInfoList = yokaiAlbumVO.Yokais.Select(vo => new AlbumListCardInfo(vo)).ToList();
            }
            else
            {
                // DMから生徒用コレクション情報を取得
                var studentAlbumVO = DormitoryDM.GetStudentAlbum(this.selectedCharacterMId);

                // 生徒用パラメータリストを作る
                this.cardStatusList = studentAlbumVO.Students.Select(vo => new CardStatusInfo(vo)).ToList();

                // 絆ポイント情報を生成
                this.studentAlbumInfo = new StudentAlbumInfo(studentAlbumVO);

                // 生徒コレクション情報を取得
                albumInfoList = studentAlbumVO.Students.Select(vo => new AlbumListCardInfo(vo)).ToList();
            }
            // アイコンカードを検索
            this.iconCard = albumInfoList.FirstOrDefault(c => c.IsIconCard);

            /// 図鑑のカードグリッド情報を配列に格納
            // それぞれのページ数を計算
            int page = albumInfoList.Count / GridPageCount;

            // アイテムの数がGridで割り切れない場合はページを増やす
            if (albumInfoList.Count % GridPageCount != 0)
            {
                // Page count is the ceiling of count / 12: 25 cards give 25 / 12 = 2 with
                // remainder 1, so 3 pages of 36 slots; 24 cards give exactly 2; no cards give 0
                // pages and an empty grid.
                page++;
            }

            // 配列を初期化
            this.AlbumCardList = new AlbumListCardInfo[page, GridPageCount];

            // 配列に格納して作る
            // 格納用カウント
            int count = 0;

            for (int i = 0; i < page; i++)
            {
                for (int j = 0; j < GridPageCount; j++)
                {
                    // count walks the flat list in order, so card n lands on page n / 12 in slot n
                    // % 12; every slot past the last card gets null.
                    this.AlbumCardList[i, j] = count < albumInfoList.Count ? albumInfoList[count] : null;
                    count++;
                }
            }

            // カードリストからアセットパスリストを生成
            var pathList = new HashSet<string>();

            albumInfoList.ForEach(c =>
            {
                // The HashSet collapses cards that share one bundle into a single path, so
                // BundlePaths lists each bundle once.
                pathList.Add(ResourceManager.GetBundlePath(c.AssetPath));
            });

            this.BundlePaths = pathList.ToArray();
        }
    }
}
