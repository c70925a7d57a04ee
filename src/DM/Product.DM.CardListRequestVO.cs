/*
 * Describes a card-list query: the request type, sort field and order, filter flags, excluded card
 * ids and an optional card id. Setting CardMId also looks up the card's evolved and pre-evolution
 * ids in the card masters, so CardBaseVO.IsMatch can accept those related cards. RequestType
 * decides whether the student or yokai masters are queried, so it must be set before CardMId. The
 * constructor assigns the card id field directly and skips that lookup.
 */
using Product.DM.Private;
using System.Collections.Generic;

namespace Product.DM {
  public class CardListRequestVO {

    // リクエストタイプ
    public CardListRequestType RequestType { get; set; }

    // ソート
    public CardSortType SortType { get; set; }

    // オーダー（昇順ならtrue, デフォルトはfalse）
    public bool IsAsc { get; set; }

    // フィルターのタイプ
    public CardFilterType FilterType { get; set; }

    // カードmId
    public int? CardMId {
      get {
        return cardMId;
      }
      // The setter clears both derived ids first, so values left from an earlier card never
      // remain; assigning null leaves them null.
      set {
        cardMId = value;
        EvolutionCardMId = null;
        EvolutionBeforeCardMId = null;
        if (cardMId != null) {
          EvolutionCardMId = IsStudent ? StudentCardMaster.Get((int)cardMId).StudentCardMIdAfterEvolution :
              YokaiCardMaster.Get((int)cardMId).YokaiCardMIdAfterEvolution;

          // The reverse search runs only when the card has no evolved form, so
          // EvolutionBeforeCardMId is set only for cards that other cards evolve into.
          if (EvolutionCardMId == null) {
            if (IsStudent) {
              // LIMIT 1 means that only the first master row naming this card as its evolution
              // target is used.
              var studentCardMasters = StudentCardMaster.GetList($"WHERE student_card_m_id_after_evolution = {(int)cardMId} LIMIT 1");
              if (studentCardMasters.Count > 0) {
                EvolutionBeforeCardMId = studentCardMasters[0].Id;
              }
            }
            else {
              var yokaiCardMasters = YokaiCardMaster.GetList($"WHERE yokai_card_m_id_after_evolution = {(int)cardMId} LIMIT 1");
              if (yokaiCardMasters.Count > 0) {
                EvolutionBeforeCardMId = yokaiCardMasters[0].Id;
              }
            }
          }
        }
      }
    }
    private int? cardMId;


    // 進化後のカードmId, cardMIdがセットされていないときはnull
    public int? EvolutionCardMId { get; private set; }


    // 進化前のカードmId, 進化後のカードがないときにセットされる
    public int? EvolutionBeforeCardMId { get; private set; }


    // 無視するカードのリスト
    public List<long> ExcludeCardIds { get; set; }

    // キャラクターの判定
    private bool IsStudent {
      // Any request type outside these six is treated as a yokai request.
      get {
        return RequestType == CardListRequestType.StudentList || RequestType == CardListRequestType.StudentDeck
        || RequestType == CardListRequestType.StudentStrengthen || RequestType == CardListRequestType.StudentLimitBreak
        || RequestType == CardListRequestType.StudentEvolution || RequestType == CardListRequestType.StudentSell;
      }
    }

    // コンストラクタ
    public CardListRequestVO(CardListRequestType requestType) {
      this.RequestType = requestType;
      SortType = CardSortType.CreatedAt;
      this.IsAsc = false;
      // By default, all five rarities and evolved cards pass, and OnlyLv1 is off.
      FilterType = CardFilterType.Rare1 | CardFilterType.Rare2 | CardFilterType.Rare3 | CardFilterType.Rare4 | CardFilterType.Rare5 | CardFilterType.Evolution;
      cardMId = null;
      ExcludeCardIds = new List<long>();
    }
  }
}
