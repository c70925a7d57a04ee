using UnityEngine;
using UnityEngine.Events;

namespace Product.UI
{
    /// <summary>
    /// スクロール中央で呼ばれるイベントを定義するクラス
    /// </summary>
    [System.Serializable]
    public class OnCenter : UnityEvent<int> { }
}
