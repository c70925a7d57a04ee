/*
 * Abstract base for a player card, combining stats that derived classes supply with per-rarity
 * formula lists to produce force, level caps, coin and experience amounts, and the list-filter
 * match. Derived classes set level, experience, limit-break count and evolution flags through
 * protected setters. CreatedAt is fixed by the constructor. Rare is used directly as an index into
 * each Func list and into CardDM.RareFilters, so every list must have an entry at each rarity
 * value a card can have.
 */
using Product.DM.Private;
using System;
using System.Collections.Generic;

namespace Product.DM {

  // カードのベース
  public abstract class CardBaseVO {

    // カードが持ってるキャラID
    public abstract int CharacterMId { get; }

    // マテリアルマスターのカードID(レアだけだと分かれないから）
    public abstract int CardMId { get; }
		
    // キャラの名前
    public abstract string Name { get; }

    // レアリティ
    public abstract int Rare { get; }

    // 攻撃力
    public abstract int Offense { get; }

    // 防御力
    public abstract int Defence { get; }

    // コスト
    public abstract int Cost { get; }

    // 総合力
    public int Force { get { return Offense + Defence; } }

    // コストあたりの総合力
    public float ForcePerCost { get { return (float)Force / (float)Cost; } }

    // 最大レベル
    public int MaxLv {
      get {
        var rareMaster = RareMaster.Get(Rare);
        // The cap grows with limit breaks already done: for example, a rarity max of 50,
        // LvPerLimitBreak of 5 and 2 breaks give 60.
        return rareMaster.MaxLv + AppParameter.LvPerLimitBreak * LimitBreakCount;
      }
    }

    // 現在のレベル
    public int Lv { get; protected set; }

    // 最大レベルか?
    public bool IsLvMax { get { return MaxLv <= Lv; } }

    // 現在の経験値
    public int Exp { get; protected set; }

    // 次のレベルに必要な経験値
    public abstract int NextExp { get; }

    // 総経験値
    public int TotalExp { get; protected set; }

    // 強化に必要なコイン
    public int StrengthenCoinAmount {
      // For example, a rarity base of 100, Cost 10 with a cost rate of 5, and Lv 3 with a level
      // rate of 2 give 100 + 50 + 6 = 156.
      get { return StrengthenCoinRareFuncs[Rare]() + Cost * StrengthenCoinCostRate + Lv * StrengthenCoinLvRate; }
    }

    // カードの経験値に変換した際の経験値
    public int StrengthenExp { get { return StrengthenExpRareFuncs[Rare]() * (100 + Cost + Lv) / 100; } }

    // パワーアップに必要なコイン
    public int StrengthenSkillCoinAmount {
      // Unlike StrengthenCoinAmount, the current level does not affect this amount.
      get { return StrengthenSkillCoinRareFuncs[Rare]() + Cost * StrengthenSkillCoinCostRate; }
    }

    // 進化素材にした際のコイン
    public int EvolutionCoin { get { return EvolutionCoinFuncs[Rare](); } }

    // 強化リストで高レアとして扱うか
    public bool IsHighRareForStrengthen { get { return HighRareForStrengthenTarget <= Rare; } }

    // 売却リストで高レアとして扱うか
    public bool IsHighRareForSell { get { return HighRareForSellTarget <= Rare; } }

    // 最大までのレベルに応じて線形補間する
    protected int LerpForLv(int min, int max) {
      // Maps Lv 1 to min and MaxLvAtMaxLimitBreak to max in double arithmetic, then truncates. The
      // scale uses the fully limit-broken cap, not the current MaxLv. For example, min 100, max
      // 200 and a top level of 51 give Lv 26 → 100 + 100/50 × 25 = 150.
      return (int)(min + ((double)max - (double)min) / (MaxLvAtMaxLimitBreak - 1) * (Lv - 1));
    }

    // 限界突破数
    public int LimitBreakCount { get; protected set; }

    // 限界突破できる最大のレベル
    protected int MaxLvAtMaxLimitBreak {
      get {
        var rareMaster = RareMaster.Get(Rare);
        // Unlike MaxLv, this uses MaxLimitBreakCount, so the value does not depend on how many
        // breaks this card has had.
        return rareMaster.MaxLv + AppParameter.LvPerLimitBreak * AppParameter.MaxLimitBreakCount;
      }
    }

    // 限界突破回数が最大に達しているか
    public bool IsLimitBreakMax {
      // Uses <=, so a count at or above the maximum counts as maxed.
      get { return AppParameter.MaxLimitBreakCount <= LimitBreakCount; }
    }

    // 限界突破に必要なコイン
    public abstract int LimitBreakCoinAmount { get; }

    // クエストスキル
    public abstract List<QuestSkillVO> QuestSkills { get; }

    // 強化コイン計算用の関数配列
    protected abstract List<Func<int>> StrengthenCoinRareFuncs { get; }

    // 強化経験値計算用の関数配列
    protected abstract List<Func<int>> StrengthenExpRareFuncs { get; }

    // RareごとのPowerUpのCoin計算用の関数配列
    protected abstract List<Func<int>> StrengthenSkillCoinRareFuncs { get; }

    // 進化素材コイン計算用の関数配列
    protected abstract List<Func<int>> EvolutionCoinFuncs { get; }

    // 強化コイン計算用の乗数
    protected abstract int StrengthenCoinCostRate { get; }

    // 強化コイン計算用のレベル乗数
    protected abstract int StrengthenCoinLvRate { get; }

    // PowerUpのコイン計算用の乗数
    protected abstract int StrengthenSkillCoinCostRate { get; }

    // 強化リストで高レアとして扱うレアリティの下限
    protected abstract int HighRareForStrengthenTarget { get; }

    // 売却リストで高レアとして扱うレアリティの下限
    protected abstract int HighRareForSellTarget { get; }

    // 進化後のカードか
    public bool IsEvolution { get; protected set; }

    // 進化先のカードマスターを設定しているかどうか（対象カードが"ある"場合はtrue,対象カードが"ない"場合はfalse）
    public bool IsSettingEvolutionCardMId { get; protected set; }

    // 進化後のカードID
    public int AfterEvolutionCardMId { get; protected set; }

    // ゲット日時
    public long CreatedAt { get; private set; }

    // コンストラクタ
    protected CardBaseVO(long createdAt) {
      // CreatedAt has a private setter, so this constructor is the only place it is set.
      CreatedAt = createdAt;
    }

    // カードリストオブジェクトで指定したタイプのフィルタに合致するかどうか
    public virtual bool IsMatch(CardListRequestVO request) {
      // カードIDが指定されていて一致しなければマッチしない
      if (request.CardMId.HasValue) {
        // When the requested id differs, a match is still allowed if the card is the evolved form
        // (EvolutionCardMId), or, for limit-break requests with no evolved form, the pre-evolution
        // card. When EvolutionCardMId is set, the pre-evolution branch is never tried.
        if (request.CardMId.Value != this.CardMId) {
          if (request.EvolutionCardMId.HasValue) {
            if (request.EvolutionCardMId.Value != this.CardMId) {
              return false;
            }
          }
          else if ((request.RequestType == CardListRequestType.StudentLimitBreak || request.RequestType == CardListRequestType.YokaiLimitBreak) &&
            request.EvolutionBeforeCardMId.HasValue) {
            if (request.EvolutionBeforeCardMId.Value != this.CardMId) {
              return false;
            }
          }
          else {
            return false;
          }
        }
      }

      // The OnlyLv1 flag drops every card above level 1.
      if ((request.FilterType & CardFilterType.OnlyLv1) != 0 && 1 < Lv) {
        return false;
      }

      // Evolved cards pass only when the Evolution flag is set.
      if ((request.FilterType & CardFilterType.Evolution) == 0 && IsEvolution) {
        return false;
      }

      // Evolution requests drop evolved cards even when the Evolution flag is set.
      if (request.RequestType == CardListRequestType.StudentEvolution ||
        request.RequestType == CardListRequestType.YokaiEvolution) {
        if (IsEvolution) {
          return false;
        }
      }

      // レアリティのフィルター
      return (request.FilterType & CardDM.RareFilters[Rare]) == 0 ? false : true;
    }
  }
}
