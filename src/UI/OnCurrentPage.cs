using UnityEngine;
using UnityEngine.Events;

namespace Product.UI
{
    /// <summary>
    /// PageFlickerクラスが持つ引数なしのコールバック登録用クラス
    /// </summary>
    [System.Serializable]
    public class OnCurrentPage : UnityEvent { }
}
