using System;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM {
  public static class QuestDM {
    /// <summary>
    /// 強化クエストに新規のクエストがあるか？
    /// </summary>
    /// <value><c>true</c> if new strengthen; otherwise, <c>false</c>.</value>
    public static bool HasNewStrengthen {
      get {
        // Each of these checks rebuilds the filtered quest list through a master query every time
        // it is read.
        return GetList(QuestCategory.Strengthen).Any(q => q.Progress == QuestProgress.New);
      }
    }

    /// <summary>
    /// 挑戦クエストに新規のクエストがあるか？
    /// </summary>
    /// <value><c>true</c> if new challenge; otherwise, <c>false</c>.</value>
    public static bool HasNewChallenge {
      get {
        return GetList(QuestCategory.Challenge).Any(q => q.Progress == QuestProgress.New);
      }
    }

    /// <summary>
    /// イベントクエストに新規のクエストがあるか？
    /// </summary>
    /// <value><c>true</c> if has new event; otherwise, <c>false</c>.</value>
    public static bool HasNewEvent {
      get {
        return GetList(QuestCategory.ItemCollectEvent).Any(q => q.Progress == QuestProgress.New);
      }
    }

    /// <summary>
    /// 挑戦クエストが存在するか？
    /// </summary>
    /// <value><c>true</c> if has challenge; otherwise, <c>false</c>.</value>
    public static bool HasChallenge {
      get {
        // Only quests that are open and not locked count, because GetList filters them.
        return GetList(QuestCategory.Challenge).FirstOrDefault() != null;
      }
    }

    /// <summary>
    /// イベントクエストが存在するか？
    /// </summary>
    /// <value><c>true</c> if has event; otherwise, <c>false</c>.</value>
    public static bool HasEvent {
      get {
        return GetList(QuestCategory.ItemCollectEvent).FirstOrDefault() != null;
      }
    }

    /// <summary>
    /// ギルドボーナスのパーセンテージが取得出来る。
    /// </summary>
    /// <value>ギルドボーナスのパーセンテージ</value>
    public static int GuildBonusPar {
      // Returned as a percentage, where 100 means no bonus. Each other member who played a quest
      // within the bonus window adds GuildBonusAtOne, capped at GuildBonusMaxRate. For example,
      // three active members at 5 each with a cap of 10 give 110.
      get {
        var guild = DataStore.Instance.GuildData.MyGuild;
        // A player with no guild gets the base 100.
        if(guild == null) {
          return 100;
        }
        var userId = DataStore.Instance.UserData.UserId;
        var targetTime = Clock.Now() - AppParameter.GuildBonusTime;
        var bonus = guild.Members
          .Where(m => m.Id != userId && targetTime < m.LastPlayQuestAt)
          .Select(m => AppParameter.GuildBonusAtOne)
          .Sum();
        return 100 + Math.Min(AppParameter.GuildBonusMaxRate, bonus);
      }
    }

    /// <summary>
    /// 現在開催中のイベントクエストを取得する。
    /// </summary>
    /// <value>イベントクエスト o 。</value>
    public static ItemCollectEventVO ItemCollectEvent {
      get {
        return ItemCollectEventVO.CreateCurrentEventVO();
      }
    }

    /// <summary>
    /// 強化、挑戦クエストで戦えるステージの一覧を取得する。
    /// </summary>
    /// <returns>ステージ o 。</returns>
    /// <param name="category">カテゴリ o 。</param>
    public static IEnumerable<StageVO> GetStageList(QuestCategory category) {
      // The time is read once, so every quest in the loop is checked against the same instant.
      var now = Clock.Now();
      var stages = new List<StageVO>();
      foreach (var q in GetList(category)) {
        // Lists are ordered by stage, so the first open quest of each stage decides its bonus and
        // end time; later quests on the same stage are skipped.
        if(stages.Any(s => s.Id == q.StageMId)) {
          continue;
        }
        // A bonus counts only if now falls inside its date range and also inside its daily time
        // window.
        var bonus = QuestBonusMaster
          .GetList(string.Format("WHERE quest_m_id = {0}", q.QuestMId))
            .Where(b => b.StartDateAt <= now && now < b.EndDateAt)
            .Where(b => Clock.IsBetweenTime(now, b.StartAt, b.EndAt))
            .FirstOrDefault();
        var endAt = q.EndAt;
        var openTime = QuestOpenTimeMaster
          .GetList("WHERE quest_m_id = " + q.QuestMId)
            .Where(o => Clock.IsBetweenTime(now, o.StartAt, o.EndAt))
            .FirstOrDefault();
        if(openTime != null) {
          // If an open-time window is active now, the stage ends when that window next closes, not
          // at the quest's own end.
          endAt = Clock.GetNextDateTime(openTime.EndAt);
        }
        stages.Add(new StageVO(StageMaster.Get(q.StageMId), bonus, endAt));
      }
      return stages;
    }

    /// <summary>
    /// クエストの一覧を取得する。
    /// </summary>
    /// <returns>クエスト o 。</returns>
    /// <param name="category">カテゴリ o 。</param>
    public static IEnumerable<QuestVO> GetList(QuestCategory category) {
      return GetList(string.Format("WHERE category = {0} ORDER BY stage_m_id ASC, order_index ASC", (int)category));
    }

    /// <summary>
    /// クエストの一覧を取得する。
    /// </summary>
    /// <returns>クエスト o 。</returns>
    /// <param name="category">カテゴリ o 。</param>
    /// <param name="stageMId">ステージ O ID 。</param>
    public static IEnumerable<QuestVO> GetList(QuestCategory category, int stageMId) {
      return GetList(string.Format("WHERE category = {0} AND stage_m_id = {1} ORDER BY order_index ASC", (int)category, stageMId));
    }

    static IEnumerable<QuestVO> GetList(string sql) {
      // Hides closed quests and locked quests from every list in this class.
      return QuestMaster.GetList(sql)
        .Select(q => new QuestVO(q))
        .Where(q => q.IsOpen && q.Progress != QuestProgress.Lock);
    }

    /// <summary>
    /// クエストを取得する。
    /// </summary>
    /// <returns>クエスト o 。</returns>
    /// <param name="questMId">クエスト O ID 。</param>
    public static QuestVO Get(int questMId) {
      return new QuestVO(QuestMaster.Get(questMId));
    }

    /// <summary>
    /// クエストを読んでいない場合、読んだとみなす。
    /// </summary>
    /// <param name="quests">クエスト o 。</param>
    /// <param name="callback">Callback 。</param>
    public static void Read(List<QuestVO> quests, Action callback) {
      // Only quests still marked New are sent; the request is made even if none are.
      var requests = quests
        .Where(q => q.Progress == QuestProgress.New)
          .Select(q => new Quest(q.QuestMId, q.Progress, new int[0] {
          }, new int[0] {
          }))
          .ToArray();
      var request = new QuestReadRequest(requests);
      ProductServerConnection.ApiCall(request, (QuestReadResponse res) => {
        DataStore.Instance.QuestData.Update(res.UpdatedQuests);
        callback.Invoke();
      });
    }

    /// <summary>
    /// イベントクエストを読んだとする。
    /// </summary>
    /// <param name="eventKind">EventKind o 。</param>
    /// <param name="eventId">EventID O 。</param>
    /// <param name="callback">Callback 。</param>
    public static void ReadEventTutorial(EventKind eventKind, int eventId, Action callback) {
      var request = new QuestReadEventTutorialRequest(eventKind, eventId);
      ProductServerConnection.ApiCall(request, (QuestReadEventTutorialResponse obj) => {
        DataStore.Instance.QuestData.Update(eventKind, eventId);
        callback.SafeInvoke();
      });
    }

    /// <summary>
    /// 新規チュートリアルのクエストを取得する。
    /// </summary>
    /// <returns>VO 。</returns>
    public static QuestVO GetTutorialQuest() {
      return new QuestVO(QuestMaster.Get(AppParameter.TutorialQuestMId));
    }

    /// <summary>
    /// クエスト資源を取得する。
    /// </summary>
    /// <returns>資源。</returns>
    /// <param name="category">カテゴリ o 。</param>
    public static QuestResourceVO GetResource(QuestCategory category) {
      switch(category) {
      case QuestCategory.Strengthen:
      case QuestCategory.ItemCollectEvent:
        return new QuestResourceVO(null);

      case QuestCategory.Challenge:
        // The resource is the consume item of the first quest that has one.
        var quest = GetList(category).FirstOrDefault(q => q.ConsumeItem != null);
        if(quest != null) {
          return new QuestResourceVO(ItemDM.GetItem(quest.ConsumeItem.Id));
        }
        break;
      }
      // Reached both for unhandled categories and for Challenge when no quest has a consume item.
      throw new NotImplementedException("No implement!!");
    }
  }
}
