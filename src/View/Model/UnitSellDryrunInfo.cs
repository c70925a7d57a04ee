/*
 * Previews a sale of selected units. The static factories look up each selected unit by id as a
 * student or yokai card. The private constructors pass that list to CardDM.SellDryrun and keep the
 * coin gain and status flags. The public constructor gives an Ok status with Coin 0.
 */
using Product.DM;
using System.Collections.Generic;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット売却ドライラン結果情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitSellDryrunInfo
    {
        /// <summary>
        /// ドライランステータス
        /// </summary>
        private readonly SellCardStatusType dryrunStatus;

        /// <summary>
        /// 売却による増加コインを取得
        /// </summary>
        public int Coin { get; private set; }
        /// <summary>
        /// 売却可能数超過状態
        /// </summary>
        public bool IsMaxSelectCountOver { get { return (dryrunStatus & SellCardStatusType.MaxSelectCountOver) != 0; } }
        /// <summary>
        /// レア度５キャラクターが含まれているかどうか
        /// </summary>
        public bool IsIncludeHighRare { get { return (dryrunStatus & SellCardStatusType.IncludeHighRare) != 0; } }

        /// <summary>
        /// 素体ドライラン結果情報を生成
        /// </summary>
        /// <param name="selectedUnits">選択カード</param>
        /// <returns>ドライラン結果情報</returns>
        public static UnitSellDryrunInfo CreateDryrunInfoForStudent(IList<UnitListInfo> selectedUnits)
        {
            // Every selected unit is resolved through CardDM.GetStudent by its Id, in selection
            // order.
            return new UnitSellDryrunInfo(selectedUnits.Select(u => CardDM.GetStudent(u.Id)).ToList());
        }

        /// <summary>
        /// 妖怪ドライラン結果情報を生成
        /// </summary>
        /// <param name="selectedUnits">選択カード</param>
        /// <returns>ドライラン結果情報</returns>
        public static UnitSellDryrunInfo CreateDryrunInfoForYokai(IList<UnitListInfo> selectedUnits)
        {
            // Yokai counterpart of the student factory, resolving ids through CardDM.GetYokai.
            return new UnitSellDryrunInfo(selectedUnits.Select(u => CardDM.GetYokai(u.Id)).ToList());
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnitSellDryrunInfo()
        {
            // Coin stays 0, and the flag properties read from the Ok status alone.
            dryrunStatus = SellCardStatusType.Ok;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="selectedStudents">選択学生</param>
        private UnitSellDryrunInfo(List<MyStudentCardVO> selectedStudents)
        {
            // The whole list is sent in one call, so coin and flags describe the full selection,
            // not single cards.
            var result = CardDM.SellDryrun(selectedStudents);
            Coin = result.Coin;
            dryrunStatus = result.Status;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="selectedYokais">選択妖怪</param>
        private UnitSellDryrunInfo(List<MyYokaiCardVO> selectedYokais)
        {
            var result = CardDM.SellDryrun(selectedYokais);
            Coin = result.Coin;
            dryrunStatus = result.Status;
        }
    }
}
