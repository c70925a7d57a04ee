/*
 * Reads the card-limit increase and its consumption amount from AppParameter once, at
 * construction; private setters keep them fixed afterwards.
 */
using Product.DM.Private;

namespace Product.DM {
  // カード所持上限拡張をする際に必要な情報
  public class CardLimitExpandProductVO {
	
    // コンストラクタ
    public CardLimitExpandProductVO() {
      AddCardLimit = AppParameter.AddCardLimit;
      ConsumeAmount = AppParameter.AddCardLimitConsumeAmount;
    }

    // カード所持上限拡張で増加する上限値
    public int AddCardLimit { get; private set; }

    // カード所持上限拡張で消費するコスト
    public int ConsumeAmount { get; private set; }
  }
}
