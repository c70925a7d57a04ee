using UnityEngine;
using UnityEngine.Events;

namespace Product.UI
{
    /// <summary>
    /// PageFlickerクラスが持つ1以上の引数を持つコールバック登録用クラス
    /// </summary>
    [System.Serializable]
    public class OnChangePage : UnityEvent<int> { }
}
