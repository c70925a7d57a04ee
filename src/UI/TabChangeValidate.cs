using System;

namespace Product.UI
{
    /// <summary>
    /// タブ切替時にクリック処理後入力不可にしておかないと連打に耐えられないので、
    /// それ用のクラス
    /// </summary>
    [Serializable]
    public class TabChangeValidate : Function<int, bool>
    {
    }
}
