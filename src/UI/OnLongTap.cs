using UnityEngine;
using UnityEngine.Events;

namespace Product.UI
{
    /// <summary>
    /// 長押し時に呼ばれるイベントを定義するクラス
    /// 長押し時にタッチ判定やポインタ座標の判定を行う場合にこちらのクラスを利用する
    /// </summary>
    [System.Serializable]
    public class OnLongTap : UnityEvent { }
}
