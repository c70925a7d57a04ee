/*
 * Holds the outcome of a card-limit expansion: a status plus the limit before and after. All three
 * values are set only by the constructor.
 */
using Product.DM.Private;

namespace Product.DM {
  // カード所持上限拡張をした際に受け取る情報
  public class CardLimitExpandResultVO {

    // ステータス
    public CardLimitExpandResultStatus Status { get; private set; }
	
    // 拡張前の上限値
    public int BeforeCardLimit { get; private set; }
	
    // 拡張後の上限値
    public int AfterCardLimit { get; private set; }

    // コンストラクタ
    public CardLimitExpandResultVO(CardLimitExpandResultStatus status, int beforeCardLimit, int afterCardLimit) {
      Status = status;
      BeforeCardLimit = beforeCardLimit;
      AfterCardLimit = afterCardLimit;
    }
  }
}
