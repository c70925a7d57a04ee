using UnityEngine;
using Product.DM;
using Product.UI;

namespace Product.View.Model
{
    /// <summary>
    /// 選択回数アイテム.
    /// </summary>
    public class CountSelectInfo
    {
        /// <summary>
        /// The is selected.
        /// </summary>
        private readonly BindableObject<bool> isSelected;

        /// <summary>
        /// 指定個数用アイテム初期化.
        /// </summary>
        public CountSelectInfo(int count, string countFormat)
        {
            Count = count;
            // countFormat must hold a {0} placeholder for the count, e.g. "{0}回" with 10 gives
            // "10回".
            CountText = string.Format(countFormat, count);
            isSelected = new BindableObject<bool>(false);
        }

        /// <summary>
        /// カウント.
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// カウント名.
        /// </summary>
        public string CountText { get; private set; }

        /// <summary>
        /// 選択中かどうか.
        /// </summary>
        public bool IsSelected { get { return isSelected.Value; } set { isSelected.Value = value; } }

        /// <summary>
        /// 選択状態変更ハンドラーの設定.
        /// </summary>
        /// <param name="onChangeSelected">On change selected.</param>
        public void AddChangeSelectedHandler(System.Action<bool> onChangeSelected)
        {
            isSelected.AddHandler(onChangeSelected);
        }

        /// <summary>
        /// ハンドラーの削除.
        /// </summary>
        public void RemoveHander()
        {
            // Removes every handler, including ones added by other listeners.
            isSelected.RemoveAllHandler();
        }
    }
}
