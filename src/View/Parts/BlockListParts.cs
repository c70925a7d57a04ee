/*
 * Shows the block list: the number of blocked users against the maximum, an empty-state text when
 * there are none, and otherwise a fixed-size list fed by the nested CellProvider. Each cell is a
 * BlockUserListParts prefab set up with one user and the release callback, and its release button
 * reports that user back through removeBlockAction.
 */
using System;
using Product.UI;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ブロックリストパーツ
    /// </summary>
    public class BlockListParts : MonoBehaviour
    {
        /// <summary>
        /// リスト
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicFixedSizeList list;

        /// <summary>
        /// 存在しないテキスト
        /// </summary>
        [SerializeField]
        private GameObject notExistText;

        /// <summary>
        /// ブロック数
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText countText;

        /// <summary>
        /// ブロック解除時アクション
        /// </summary>
        private Action<GuildUserInfo> removeBlockAction;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="blockUsers">ブロックしているユーザー一覧</param>
        /// <param name="maxBlockCount">最大ブロック数</param>
        /// <param name="removeBlockAction">ブロック解除時アクション</param>
        public void Initialize(GuildUserInfo[] blockUsers, int maxBlockCount, Action<GuildUserInfo> removeBlockAction)
        {
            this.removeBlockAction = removeBlockAction;

            // A null array is treated the same as an empty one.
            var len = blockUsers == null ? 0 : blockUsers.Length;
            var empty = len == 0;

            // 存在チェック
            this.list.gameObject.SetActive(!empty);
            this.notExistText.SetActive(empty);

            // Example: 3 blocked users with a maximum of 50 shows 3/50; null input shows 0/50.
            this.countText.text = string.Format("{0}/{1}", len, maxBlockCount);

            if (empty)
            {
                // With no users no provider is set and the list is not populated.
                return;
            }

            // The provider gets BlockRelease rather than the caller's action, so removeBlockAction
            // is read when a release is clicked.
            this.list.Provider = new CellProvider(blockUsers, this.BlockRelease);
            this.list.Populate(0);
        }

        /// <summary>
        /// ブロック解除時
        /// </summary>
        /// <param name="userInfo">選択したユーザー情報</param>
        private void BlockRelease(GuildUserInfo userInfo)
        {
            this.removeBlockAction.SafeInvoke(userInfo);
        }

        /// <summary>
        /// リストプロバイダ
        /// </summary>
        private class CellProvider : Product.UI.Component.ICellProvider
        {
            /// <summary>
            /// セルサイズ
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(540F, 272F);

            /// <summary>
            /// ブロックユーザー一覧
            /// </summary>
            private readonly GuildUserInfo[] blockUsers;

            /// <summary>
            /// ブロック解除時アクション
            /// </summary>
            private readonly Action<GuildUserInfo> blockReleaseAction;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="blockUsers">ブロックユーザー一覧</param>
            /// <param name="blockReleaseAction">ブロック解除時アクション</param>
            public CellProvider(GuildUserInfo[] blockUsers, Action<GuildUserInfo> blockReleaseAction)
            {
                this.blockUsers = blockUsers;
                this.blockReleaseAction = blockReleaseAction;
            }

            /// <summary>
            /// リスト項目数
            /// </summary>
            public int Len
            {
                // Assumes a non-null array; Initialize creates the provider only after finding at
                // least one user.
                get { return this.blockUsers.Length; }
            }

            /// <summary>
            /// セルのサイズ
            /// </summary>
            public Vector2 Size
            {
                get { return CellSize; }
            }

            /// <summary>
            /// セルを取得
            /// </summary>
            /// <param name="index">インデックス</param>
            /// <returns>セルのRectTransform</returns>
            public RectTransform GetCell(int index)
            {
                // Out-of-range indices return null instead of a cell.
                if (index < 0 || this.Len <= index)
                {
                    return null;
                }

                // Each call takes a BlockUserListParts instance from the resource manager;
                // ReturnCell gives it back to the recycle pool.
                var go = ResourceManager.GetSync<GameObject>(
                    "Parts/Guild/BlockUserListParts",
                    ScreenManager.CurrentScreen.CacheKey);
                var animalAreaParts = go.GetComponent<BlockUserListParts>();

                // The last index passes true so that cell hides its separator line.
                animalAreaParts.ResetView(
                    this.blockUsers[index],
                    this.blockReleaseAction,
                    index == this.Len - 1);

                return animalAreaParts.CachedRectTransform;
            }

            /// <summary>
            /// セルを返還
            /// </summary>
            /// <param name="cell">セル</param>
            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
