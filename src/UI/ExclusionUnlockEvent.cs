using UnityEngine;
using UnityEngine.Events;

namespace Product.UI
{
    /// <summary>
    /// UI排他によりアンロックされた際に呼ばれるイベントを定義するクラス
    /// </summary>
    [System.Serializable]
    public class ExclusionUnlockEvent : UnityEvent { }
}
