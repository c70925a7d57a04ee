/*
 * Derives a character's care-level state from its total points and last care time. Level, max
 * level and threshold points come from a DormitoryCareLvMasterVO for the character's type, and
 * UpdateLv turns these into points within the level and the progress ratio. These values are
 * computed once, at construction. The cooldown properties read Clock.Now() on every access.
 */
namespace Product.DM {

  // キャラクターの付き合い度情報VO
  public class CharacterCareInfoVO {

    // 現在のレベル
    public int Lv { get; private set; }

    // 最大レベルか
    public bool IsMaxLv { get { return Lv == MaxLv; } }

    // 最大レベル
    public int MaxLv { get; private set; }

    // 合計経験値
    public int TotalPoint { get; private set; }

    // 現在レベルでの経験値
    public int Point { get; private set; }

    // 次のレベルまでの経験値
    public int NextPoint { get; private set; }

    // 次のレベルまでの経験値の割合
    public float NextPointRate { get; private set; }

    // 可愛がるが可能か
    public bool CanCare { get { return RemainAt <= 0; } }
    // 次に可愛がれる時刻
    public long NextCareAt { get { return this.lastCareAt + AppParameter.DormitoryNextCareInterval; } }

    // 可愛がるまでの残り時間
    public long RemainAt { get { return this.NextCareAt - Clock.Now(); } }

    // 可愛がる不可能な時間か
    public bool IsInCoolTime { get { return 0 < RemainAt; } }

    // 現在のレベル情報
    private DormitoryCareLvMasterVO dormitoryLv;

    // キャラマスタ
    private Private.CharacterMaster characterMaster;

    // 可愛がった最終時刻
    private long lastCareAt;

    // コンストラクタ
    public CharacterCareInfoVO(Private.CharacterCareInfo info)
      : this(info.CharacterMId, info.Point, info.LastCareAt) {}
    /// <summary>
    /// The level VO and MaxLv must be assigned before UpdateLv runs, because UpdateLv reads both.
    /// </summary>
    public CharacterCareInfoVO(int characterMId, int totalPoint, long lastCareAt) {
      characterMaster = Private.CharacterMaster.Get(characterMId);
      this.TotalPoint = totalPoint;
      this.lastCareAt = lastCareAt;
      this.dormitoryLv = new DormitoryCareLvMasterVO(characterMaster.CharacterType, totalPoint);
      this.MaxLv = this.dormitoryLv.MaxLv;
      this.UpdateLv();
    }

    // レベル更新
    private void UpdateLv() {
      this.Lv = this.dormitoryLv.Lv;
      this.Point = this.TotalPoint - this.dormitoryLv.Point;
      var nextLv = this.dormitoryLv.NextLv;
      // There is no next level at the last level, so NextPoint becomes 0.
      this.NextPoint = nextLv == null ? 0 : nextLv.Point - this.dormitoryLv.Point;
      // At max level, the ratio is fixed at 1 so that NextPoint 0 is never a divisor. For example,
      // a total of 130 with thresholds of 100 and 150 gives Point 30, NextPoint 50 and a rate of
      // 0.6.
      this.NextPointRate = this.Lv == this.MaxLv ? 1f : (float)this.Point / this.NextPoint;
    }
  }
}
