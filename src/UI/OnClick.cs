using UnityEngine;
using UnityEngine.Events;

namespace Product.UI
{
    /// <summary>
    /// クリック時に呼ばれるイベントを定義するクラス
    /// クリック時にタッチ判定やポインタ座標の判定を行う場合にこちらのクラスを利用する
    /// </summary>
    [System.Serializable]
    public class OnClick : UnityEvent { }
}
