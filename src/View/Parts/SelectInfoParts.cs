/*
 * Lists a SelectInfo's values as pooled ValueInfoParts cells in a fixed-size list. A cell tap asks
 * the SelectInfo to select that value through TrySelect. SelectedValue reports the value of the
 * first entry marked selected.
 */
using UnityEngine;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{    
    /// <summary>値の選択を行い選択値を保持するパーツ</summary>
    public class SelectInfoParts : MonoBehaviour
    {
        [SerializeField]
        private BasicFixedSizeList list;

        private SelectInfo info;

        /// <summary>選択中値を表すオブジェクト</summary>
        public object SelectedValue
        {
            get
            {
                // Returns null when no entry is selected. A selected entry's own Value can also be
                // null.
                var value = info.Values.FirstOrDefault(v => v.IsSelected.Value);
                return value == null ? null : value.Value;
            }
        }

        /// <summary>リスト再設定</summary>
        public void ResetView(SelectInfo info)
        {
            this.info = info;
            list.Provider = new CellProvider(info);
            list.Populate();
        }

        /// <summary>セルプロバイダー</summary>
        private class CellProvider : ICellProvider
        {
            private static readonly Vector2 CellSize = new Vector2(400, 52);

            private static readonly string CellPath = "Parts/Common/ValueInfoParts";

            private readonly SelectInfo info;

            public CellProvider(SelectInfo info)
            {
                this.info = info;
            }

            public int Len
            {
                // Len reads the current length of Values each time it is asked.
                get { return info.Values.Length; }
            }

            public Vector2 Size
            {
                get { return CellSize; }
            }

            public RectTransform GetCell(int index)
            {
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                var cell = ResourceManager.GetSync<GameObject>(CellPath, ScreenManager.CurrentScreen.CacheKey);
                var cellComponent = cell.GetComponent<ValueInfoParts>();

                // Each cell is rebound to the value at index, with the provider's OnClick as its
                // tap handler.
                cellComponent.ResetView(info.Values[index], OnClick);

                return cellComponent.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // Cells are pooled without being unbound first.
                ResourceManager.ReturnRecyclePool(cell);
            }

            private void OnClick(ValueInfo val)
            {
                // Selection is left to SelectInfo; the provider changes no cell state itself.
                info.TrySelect(val);
            }
        }
    }
}
