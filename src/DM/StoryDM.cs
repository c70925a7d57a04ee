/*
 * Builds the story screens' view objects for main, character, letter and event stories by joining
 * master rows, fetched through query strings, with the player's read records in DataStore, and it
 * sends "mark as read" requests to the server. Most list methods walk episodes in story_index
 * order and stop right after the first unread one, so a list holds the read prefix plus at most
 * one next episode. Chapter methods derive their isNew and isClear flags from those lists. Read
 * methods do nothing when the episode is already read; otherwise they call the API and, in the
 * response handler, record the read locally, reset the present box update time and pass a result
 * object to the callback. Main episode masters are cached in a static field until ResetMasterCache
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Product.DM.Private;

namespace Product.DM {
  public static class StoryDM {
    /// <summary>
    /// Null means not loaded yet; filled on first access to StoryMainEpisodeMasterCache.
    /// </summary>
    private static List<StoryMainEpisodeMaster> storyMainEpisodeMasterCache;

    /// <summary>
    /// Lazily loads every main episode master ordered by chapter, then story index, and returns the
    /// same list on later calls. That ordering is what lets the loops below treat the first unread
    /// entry as the player's current progress point.
    /// </summary>
    private static List<StoryMainEpisodeMaster> StoryMainEpisodeMasterCache {
      get {
        if (storyMainEpisodeMasterCache == null) {
          storyMainEpisodeMasterCache = StoryMainEpisodeMaster.GetList("ORDER BY story_chapter_m_id, story_index");
        }
        return storyMainEpisodeMasterCache;
      }
    }

    /// <summary>
    /// The next access to the cache re-queries the masters; call this whenever main episode master
    /// data may have changed.
    /// </summary>
    public static void ResetMasterCache() {
      storyMainEpisodeMasterCache = null;
    }


    //
    // メインストーリー章一覧を取得
    //
    public static List<StoryMainChapterVO> GetMainChapterList() {
      // MainStories maps chapter id to story index to record; an episode counts as read only when
      // both keys are present.
      Dictionary<int, Dictionary<int, UserMainStory>> storyDataMap = DataStore.Instance.StoryData.MainStories;
      var chapterIds = new HashSet<int>();
      // Collects chapter ids in story order up to and including the chapter of the first unread
      // episode, so later chapters stay hidden. Example: chapters 1 and 2 fully read, chapter 3
      // episode 2 unread gives ids {1, 2, 3}; chapter 4 is never reached.
      foreach (StoryMainEpisodeMaster master in StoryMainEpisodeMasterCache) {
        // The id is added before the read check so the chapter holding the first unread episode is
        // still listed.
        chapterIds.Add(master.StoryChapterMId);
        bool isRead = storyDataMap.ContainsKey(master.StoryChapterMId) && storyDataMap[master.StoryChapterMId].ContainsKey(master.StoryIndex);
        if (!isRead)
          break;
      }
      return chapterIds
        .Select(id => {
          StoryMainChapterMaster master = StoryMainChapterMaster.Get(id);
          // Each chapter re-queries its episodes through GetMainEpisodeList instead of filtering
          // the cache.
          List<StoryMainEpisodeVO> episodes = GetMainEpisodeList(id);
          // Because the episode list ends at the first unread episode, at most one episode can
          // make isNew true, and only if it is not level-locked. isClear holds only when every
          // listed episode is read, which means the chapter has no unread episode; an empty list
          // also yields true.
          var isNew = episodes.Any(v => !v.IsLock && !v.IsRead);
          var isClear = episodes.All(v => v.IsRead);
          return new StoryMainChapterVO(master, isNew, isClear);
        }).ToList();
    }


    //
    // メインストーリー話一覧を取得
    //
    public static List<StoryMainEpisodeVO> GetMainEpisodeList(int storyChapterMId) {
      List<StoryMainEpisodeVO> episodes = new List<StoryMainEpisodeVO>();
      Dictionary<int, Dictionary<int, UserMainStory>> storyDataMap = DataStore.Instance.StoryData.MainStories;

      // Chapter id is formatted straight into the filter; ordering by story_index keeps the early
      // stop below meaningful.
      string query = string.Format("WHERE story_chapter_m_id = {0} ORDER BY story_chapter_m_id, story_index", storyChapterMId);
      foreach (StoryMainEpisodeMaster master in StoryMainEpisodeMaster.GetList(query)) {
        bool isRead = storyDataMap.ContainsKey(master.StoryChapterMId) && storyDataMap[master.StoryChapterMId].ContainsKey(master.StoryIndex);
        // The third argument is the lock flag: true while the user's level is below the episode's
        // RequireUserLv.
        var episode = new StoryMainEpisodeVO(master, isRead, DataStore.Instance.UserData.Status.Level < master.RequireUserLv);
        episodes.Add(episode);
        // Stops after adding the first unread episode, so later episodes are not returned even if
        // they have read records.
        if (!episode.IsRead)
          break;
      }
      return episodes;
    }


    //
    // メインストーリー話一覧を取得
    //
    public static List<StoryMainEpisodeVO> GetAllMainEpisodeList() {
      // Same read-prefix rule as GetMainEpisodeList, but across all chapters from the cache, so
      // the result can span several chapters and ends at the global first unread episode.
      var episodes = new List<StoryMainEpisodeVO>();
      Dictionary<int, Dictionary<int, UserMainStory>> storyDataMap = DataStore.Instance.StoryData.MainStories;

      foreach (StoryMainEpisodeMaster master in StoryMainEpisodeMasterCache) {
        bool isRead = storyDataMap.ContainsKey(master.StoryChapterMId) && storyDataMap[master.StoryChapterMId].ContainsKey(master.StoryIndex);
        var episode = new StoryMainEpisodeVO(master, isRead, DataStore.Instance.UserData.Status.Level < master.RequireUserLv);
        episodes.Add(episode);
        if (!episode.IsRead)
          break;
      }
      return episodes;
    }


    //
    // 最新のメインストーリー話を取得
    //
    public static StoryMainEpisodeVO GetLatestMainEpisode() {
      Dictionary<int, Dictionary<int, UserMainStory>> storyDataMap = DataStore.Instance.StoryData.MainStories;
      StoryMainEpisodeVO latest = null;
      // Returns the first unread episode across all chapters in cache order, or null when every
      // main episode is read.
      foreach (StoryMainEpisodeMaster master in StoryMainEpisodeMasterCache) {
        bool isRead = storyDataMap.ContainsKey(master.StoryChapterMId) && storyDataMap[master.StoryChapterMId].ContainsKey(master.StoryIndex);
        if (!isRead) {
          latest = new StoryMainEpisodeVO(master, isRead, DataStore.Instance.UserData.Status.Level < master.RequireUserLv);
          break;
        }
      }

      return latest;
    }


    //
    // キャラクターストーリー章一覧を取得
    //
    public static List<StoryCharacterChapterVO> GetCharacterChapterList() {
      // Characters of type Other are excluded from the character story list.
      var query = string.Format("WHERE character_type != {0}", (int)CharacterType.Other);
      IEnumerable<int> characterIds = CharacterMaster.GetList(query).Select(c => c.Id);
      // One buffer is shared across all characters: it is cleared at the start of each projection
      // and read only inside it, so nothing carries over between characters.
      var episodes = new List<StoryCharacterEpisodeBaseVO>();

      return characterIds.Select(id => {
          episodes.Clear();
          // GetCharacterEpisodeList throws NotImplementedException for any type other than Student
          // or Yokai, which would abort this whole list.
          episodes.AddRange(GetCharacterEpisodeList(id).Select(ep => (StoryCharacterEpisodeBaseVO)ep));
          // Uses the default isLock = false, so only unlocked letters are counted here.
          episodes.AddRange(GetLetterEpisodeList(id).Select(ep => (StoryCharacterEpisodeBaseVO)ep));
          // A character with no story episodes and no unlocked letters yields null and is dropped
          // by the Where below.
          if (episodes == null || episodes.Count == 0) {
            return null;
          }
          // New when any unlocked, unread story episode or letter exists; every letter in the
          // buffer is already unlocked, so any unread letter alone sets the flag.
          bool isNew = episodes.Any(vo => !vo.IsLock && !vo.IsRead);
          return new StoryCharacterChapterVO(id, isNew);
      }).Where(vo => vo != null).ToList();
    }

    //
    // キャラクター毎のストーリー話一覧を取得
    //
    public static List<StoryCharacterEpisodeVO> GetCharacterEpisodeList(int characterMId) {
      // Intimacy points come from the student or yokai album depending on type; both are passed
      // into every episode object built below.
      var character = new CharacterVO(characterMId);
      IAlbumForStoryVO albumInfo = null;
      switch (character.CharacterType) {
        case CharacterType.Student: albumInfo = StudentAlbumVO.Create(characterMId); break;
        case CharacterType.Yokai:   albumInfo = YokaiAlbumVO.Create(characterMId); break;
        default: throw new NotImplementedException("character type " + character.CharacterType + " episode is not implements.");
      }
      Dictionary<int, CharacterCareInfo> characterCareMap = DataStore.Instance.CharacterData.CareInfos;
      // A character without a care record is treated as having 0 points and a last care time of 0.
      var careInfo = characterCareMap.ContainsKey(characterMId) ? new CharacterCareInfoVO(characterMId, characterCareMap[characterMId].Point, characterCareMap[characterMId].LastCareAt) : new CharacterCareInfoVO(characterMId, 0, 0);

      var episodes = new List<StoryCharacterEpisodeVO>();
      Dictionary<int, Dictionary<int, UserCharacterStory>> storyDataMap = DataStore.Instance.StoryData.CharacterStories;
      string query = string.Format("WHERE character_m_id = {0} ORDER BY character_m_id, story_index", characterMId);
      foreach (StoryCharacterEpisodeMaster master in StoryCharacterEpisodeMaster.GetList(query)) {
        bool isRead = storyDataMap.ContainsKey(master.CharacterMId) && storyDataMap[master.CharacterMId].ContainsKey(master.StoryIndex);

        // Each episode is built from the current intimacy points and care level together with its
        // read state.
        var episode = new StoryCharacterEpisodeVO(master, albumInfo.IntimacyPoint, careInfo.Lv, isRead);
        episodes.Add(episode);
        // Same read-prefix rule as the main episode lists: the list ends at the first unread
        // episode.
        if (!episode.IsRead)
          break;
      }
      return episodes;
    }

    //
    // キャラクターの手紙一覧を取得
    //
    public static List<StoryLetterEpisodeVO> GetLetterEpisodeList(int characterMId, bool isLock = false) {
      // Unlike the other episode lists, every letter is visited with no early stop, and only
      // letters whose IsLock equals the isLock argument are kept: false returns the unlocked
      // letters, true the locked ones.
      var episodes = new List<StoryLetterEpisodeVO>();
      Dictionary<int, Dictionary<int, UserLetterStory>> storyDataMap = DataStore.Instance.StoryData.LetterStories;

      string query = string.Format("WHERE character_m_id = {0} ORDER BY story_index", characterMId);
      foreach (var master in StoryLetterEpisodeMaster.GetList(query)) {
        bool isRead = storyDataMap.ContainsKey(master.CharacterMId) && storyDataMap[master.CharacterMId].ContainsKey(master.StoryIndex);
        var vo = new StoryLetterEpisodeVO(master, isRead);
        if (vo.IsLock == isLock) episodes.Add(vo);
      }
      return episodes;
    }

    /// <summary>
    /// Same album and care lookups as GetCharacterEpisodeList; returns the first unread episode in
    /// story order, or null when all are read. Throws for character types other than Student or
    /// Yokai.
    /// </summary>
    public static StoryCharacterEpisodeVO GetLatestCharacterEpisode(int characterMId) {
      var character = new CharacterVO(characterMId);
      IAlbumForStoryVO albumInfo = null;
      switch (character.CharacterType) {
        case CharacterType.Student: albumInfo = StudentAlbumVO.Create(characterMId); break;
        case CharacterType.Yokai:   albumInfo = YokaiAlbumVO.Create(characterMId); break;
        default: throw new NotImplementedException("character type " + character.CharacterType + " episode is not implements.");
      }
      Dictionary<int, CharacterCareInfo> characterCareMap = DataStore.Instance.CharacterData.CareInfos;
      var careInfo = characterCareMap.ContainsKey(characterMId) ? new CharacterCareInfoVO(characterMId, characterCareMap[characterMId].Point, characterCareMap[characterMId].LastCareAt) : new CharacterCareInfoVO(characterMId, 0, 0);
      StoryCharacterEpisodeVO latest = null;
      Dictionary<int, Dictionary<int, UserCharacterStory>> storyDataMap = DataStore.Instance.StoryData.CharacterStories;
      string query = string.Format("WHERE character_m_id = {0} ORDER BY character_m_id, story_index", characterMId);
      foreach (StoryCharacterEpisodeMaster master in StoryCharacterEpisodeMaster.GetList(query)) {
        bool isRead = storyDataMap.ContainsKey(master.CharacterMId) && storyDataMap[master.CharacterMId].ContainsKey(master.StoryIndex);
        if (!isRead) {
          latest = new StoryCharacterEpisodeVO(master, albumInfo.IntimacyPoint, careInfo.Lv, isRead);
          break;
        }
      }
      return latest;
    }

    /// <summary>
    /// Returns the StoryIndex of the last record the dictionary enumerates, not a maximum computed
    /// over StoryIndex. The result is -1 when the character has no records or an empty record map.
    /// </summary>
    public static int GetLatestReadCharacterEpisodeIndex(int characterMId) {
      Dictionary<int, Dictionary<int, UserCharacterStory>> storyDataMap = DataStore.Instance.StoryData.CharacterStories;
      if (storyDataMap.ContainsKey(characterMId)) {
        var userStories = storyDataMap[characterMId];
        var userStory = userStories.Values.LastOrDefault();
        return (userStory == null) ? -1 : userStory.StoryIndex;
      } else {
        return -1;
      }
    }


    //
    // イベントストーリー章一覧を取得
    //
    public static List<StoryEventChapterVO> GetEventChapterList() {
      // Only event chapters whose start_at is at or before the current clock are listed, ordered
      // by sort_id, then kind, then id.
      string query = string.Format("WHERE start_at <= {0} ORDER BY sort_id, event_kind, event_id ASC", Clock.Now());
      List<StoryEventChapterMaster> masters = StoryEventChapterMaster.GetList(query);
      return masters
        .Select(ev => {
          List<StoryEventEpisodeVO> episodes = GetEventEpisodeList(ev.EventKind, ev.EventId);
          // GetEventEpisodeList adds at least the first master, so an empty list means the event
          // has no episode masters; such events are dropped.
          if (episodes == null || episodes.Count == 0) {
            return null;
          } else {
            bool isNew = episodes.Any(vo => !vo.IsLock && !vo.IsRead);
            return new StoryEventChapterVO(ev, isNew);
          }
        }).Where(vo => vo != null).ToList();
    }

    //
    // イベント毎のストーリー話一覧を取得
    //
    public static List<StoryEventEpisodeVO> GetEventEpisodeList(EventKind kind, int id) {
      var episodes = new List<StoryEventEpisodeVO>();
      // Event read records are keyed by an EventStoryKey built from the master, then by story
      // index.
      Dictionary<StoryData.EventStoryKey, Dictionary<int, UserEventStory>> storyDataMap = DataStore.Instance.StoryData.EventStories;

      string query = string.Format("WHERE event_kind = {0} AND event_id = {1} ORDER BY event_id, story_index", (int)kind, id);
      foreach (StoryEventEpisodeMaster master in StoryEventEpisodeMaster.GetList(query)) {
        var key = new StoryData.EventStoryKey(master);
        bool isRead = storyDataMap.ContainsKey(key) && storyDataMap[key].ContainsKey(master.StoryIndex);
        var episode = StoryEventEpisodeVO.Create(master, isRead);
        episodes.Add(episode);
        // Same read-prefix rule: the list stops after the first unread event episode.
        if (!episode.IsRead)
          break;
      }
      return episodes;
    }


    //
    // メインストーリーの章情報一式を取得(IDで指定)
    //
    public static StoryMainChapterVO GetMainChapter(int storyChapterMId) {
      StoryMainChapterMaster master = StoryMainChapterMaster.Get(storyChapterMId);
      List<StoryMainEpisodeVO> episodes = GetMainEpisodeList(storyChapterMId);
      // Unlike GetMainChapterList, isNew ignores the lock, so a chapter whose next episode is
      // level-locked counts as new here but not in the chapter list.
      bool isNew = episodes.Any(v => !v.IsRead);
      bool isClear = episodes.All(v => v.IsRead);
      return new StoryMainChapterVO(master, isNew, isClear);
    }


    //
    // メインストーリーの話情報一式を取得(IDで指定)
    //
    public static StoryMainEpisodeVO GetMainEpisode(int storyChapterMId, int storyIndex) {
      // Builds one episode outside the list rules, so an episode beyond the player's progress can
      // be returned with IsRead false.
      StoryMainEpisodeMaster master = StoryMainEpisodeMaster.Get(storyChapterMId, storyIndex);
      Dictionary<int, Dictionary<int, UserMainStory>> storyDataMap = DataStore.Instance.StoryData.MainStories;
      bool isRead = storyDataMap.ContainsKey(master.StoryChapterMId) && storyDataMap[master.StoryChapterMId].ContainsKey(master.StoryIndex);
      return new StoryMainEpisodeVO(master, isRead, DataStore.Instance.UserData.Status.Level < master.RequireUserLv);
    }


    //
    // メインストーリーのシーケンス情報を取得(IDで指定)
    //
    public static List<StorySequenceVO> GetMainSequenceList(int storyChapterMId, int storyIndex) {
      string query = string.Format("WHERE story_chapter_m_id = {0} AND story_index = {1} ORDER BY story_index ASC", storyChapterMId, storyIndex);
      return StoryMainSequenceMaster.GetList(query).Select(m => new StorySequenceVO(m)).ToList();
    }


    //
    // メインストーリーの話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadMainEpisode(int chapterMId, int storyIndex, Action<ReadMainEpisodeResultVO> callback) {
      // Resolves the episode from master and read data, then delegates to the overload below.
      ReadMainEpisode(GetMainEpisode(chapterMId, storyIndex), callback);
    }

    //
    // メインストーリーの話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadMainEpisode(StoryMainEpisodeVO episodeVO, Action<ReadMainEpisodeResultVO> callback) {
      // An already read episode sends no request and invokes the callback with null, so callers
      // must handle a null result.
      if (episodeVO.IsRead) {
        callback.SafeInvoke(null);
        return;
      }
      var request = new ReadMainStoryRequest(new UserMainStory(episodeVO.StoryChapterMId, episodeVO.Index));
      // All local updates happen inside the response handler, so local state changes only after
      // the server answers.
      ProductServerConnection.ApiCall(request, (ReadMainStoryResponse res) => {
        // Records the read locally before GetMainChapterList runs below, so the recomputed
        // progress includes this episode.
        DataStore.Instance.StoryData.Update(new[] { new UserMainStory(episodeVO.StoryChapterMId, episodeVO.Index) });
        DataStore.Instance.PresentBoxData.ResetLastUpdateAt();

        // The last chapter of the progress list holds the first unread episode, and the last
        // element of its episode list is that episode. If it is read, everything is read and
        // nextEpisode is null. Example: reading the final episode of chapter 2 extends the chapter
        // list to 3, and chapter 3's list is [episode 1, unread], which becomes nextEpisode.
        // Last() throws InvalidOperationException on an empty list, so this needs at least one
        // main episode master.
        var chapters = GetMainChapterList();
        var episodes = GetMainEpisodeList(chapters.Last().Id);
        var lastEpisode = episodes.Last();
        StoryMainEpisodeVO nextEpisode = lastEpisode.IsRead ? null : lastEpisode;
        // The result carries the next episode, the characters unlocked by the episode just read,
        // and its reward item and amount.
        callback.SafeInvoke(new ReadMainEpisodeResultVO(nextEpisode, episodeVO.UnlockCharacterIds.Select(id => new CharacterVO(id)).ToList(), new ItemVO(episodeVO.RewardItemMId, episodeVO.RewardItemAmount)));
      });
    }


    //
    // キャラクターストーリーの章情報一式を取得(IDで指定)
    //
    public static StoryCharacterChapterVO GetCharacterChapter(int characterMId) {
      // isNew is true whenever the character has an unread story episode, lock ignored. Letters
      // are not considered here, unlike GetCharacterChapterList.
      List<StoryCharacterEpisodeVO> episodes = GetCharacterEpisodeList(characterMId);
      bool isNew = episodes.Any(v => !v.IsRead);
      return new StoryCharacterChapterVO(characterMId, isNew);
    }


    //
    // キャラクターストーリーの話情報一式を取得(IDで指定)
    //
    public static StoryCharacterEpisodeVO GetCharacterEpisode(int characterMId, int storyIndex) {
      // Builds one episode directly from its master, with no read-prefix rule; throws for
      // character types other than Student or Yokai.
      var character = new CharacterVO(characterMId);
      IAlbumForStoryVO albumInfo = null;
      switch (character.CharacterType) {
        case CharacterType.Student: albumInfo = StudentAlbumVO.Create(characterMId); break;
        case CharacterType.Yokai:   albumInfo = YokaiAlbumVO.Create(characterMId); break;
        default: throw new NotImplementedException("character type " + character.CharacterType + " episode is not implements.");
      }
      Dictionary<int, CharacterCareInfo> characterCareMap = DataStore.Instance.CharacterData.CareInfos;
      var careInfo = characterCareMap.ContainsKey(characterMId) ? new CharacterCareInfoVO(characterMId, characterCareMap[characterMId].Point, characterCareMap[characterMId].LastCareAt) : new CharacterCareInfoVO(characterMId, 0, 0);
      StoryCharacterEpisodeMaster master = StoryCharacterEpisodeMaster.Get(characterMId, storyIndex);
      Dictionary<int, Dictionary<int, UserCharacterStory>> storyDataMap = DataStore.Instance.StoryData.CharacterStories;
      bool isRead = storyDataMap.ContainsKey(master.CharacterMId) && storyDataMap[master.CharacterMId].ContainsKey(master.StoryIndex);
      return new StoryCharacterEpisodeVO(master, albumInfo.IntimacyPoint, careInfo.Lv, isRead);
    }


    //
    // キャラクターストーリーのシーケンス情報を取得(IDで指定)
    //
    public static List<StorySequenceVO> GetCharacterSequenceList(int characterMId, int storyIndex) {
      string query = string.Format("WHERE character_m_id = {0} AND story_index = {1} ORDER BY story_index ASC", characterMId, storyIndex);
      return StoryCharacterSequenceMaster.GetList(query).Select(m => new StorySequenceVO(m)).ToList();
    }


    //
    // キャラクターストーリーの話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadCharacterEpisode(int characterMId, int storyIndex, Action<ReadCharacterEpisodeResultVO> callback) {
      // Resolves the episode first, then delegates to the overload below.
      ReadCharacterEpisode(GetCharacterEpisode(characterMId, storyIndex), callback);
    }

    //
    // キャラクターストーリーの話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadCharacterEpisode(StoryCharacterEpisodeVO episodeVO, Action<ReadCharacterEpisodeResultVO> callback) {
      // Already read: no request is sent and the callback receives null.
      if (episodeVO.IsRead) {
        callback.SafeInvoke(null);
        return;
      }
      var request = new ReadCharacterStoryRequest(new UserCharacterStory(episodeVO.CharacterMId, episodeVO.Index));
      ProductServerConnection.ApiCall(request, (ReadCharacterStoryResponse res) => {
        // The local record is written only after the server responds.
        DataStore.Instance.StoryData.Update(new[] { new UserCharacterStory(episodeVO.CharacterMId, episodeVO.Index) });
        DataStore.Instance.PresentBoxData.ResetLastUpdateAt();

        // Unlocked backgrounds, voices and reward all come from the episode object captured before
        // the request was sent.
        callback.SafeInvoke(new ReadCharacterEpisodeResultVO(episodeVO.UnlockedBackgrounds, episodeVO.UnlockedVoices, new ItemVO(episodeVO.RewardItemMId, episodeVO.RewardItemAmount)));
      });
    }


    //
    // キャラクター手紙情報一式を取得(IDで指定)
    //
    public static StoryLetterEpisodeVO GetLetterEpisode(int characterMId, int storyIndex) {
      // Looks up a single letter directly, regardless of its lock state.
      StoryLetterEpisodeMaster master = StoryLetterEpisodeMaster.Get(characterMId, storyIndex);
      Dictionary<int, Dictionary<int, UserLetterStory>> storyDataMap = DataStore.Instance.StoryData.LetterStories;
      bool isRead = storyDataMap.ContainsKey(master.CharacterMId) && storyDataMap[master.CharacterMId].ContainsKey(master.StoryIndex);
      return new StoryLetterEpisodeVO(master, isRead);
    }


    //
    // キャラクター手紙シーケンス情報を取得(IDで指定)
    //
    public static List<StorySequenceVO> GetLetterSequenceList(int characterMId, int storyIndex) {
      string query = string.Format("WHERE character_m_id = {0} AND story_index = {1} ORDER BY story_index ASC", characterMId, storyIndex);
      return StoryLetterSequenceMaster.GetList(query).Select(m => new StorySequenceVO(m)).ToList();
    }


    //
    // キャラクター手紙の話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadLetterEpisode(int characterMId, int storyIndex, Action<ReadLetterEpisodeResultVO> callback) {
      // Resolves the letter first, then delegates to the overload below.
      ReadLetterEpisode(GetLetterEpisode(characterMId, storyIndex), callback);
    }

    //
    // キャラクター手紙の話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadLetterEpisode(StoryLetterEpisodeVO episodeVO, Action<ReadLetterEpisodeResultVO> callback) {
      // Already read: no request is sent and the callback receives null.
      if (episodeVO.IsRead) {
        callback.SafeInvoke(null);
        return;
      }
      var request = new ReadLetterStoryRequest(new UserLetterStory(episodeVO.CharacterMId, episodeVO.Index));
      ProductServerConnection.ApiCall(request, (ReadLetterStoryResponse res) => {
        DataStore.Instance.StoryData.Update(new[] { new UserLetterStory(episodeVO.CharacterMId, episodeVO.Index) });
        DataStore.Instance.PresentBoxData.ResetLastUpdateAt();

        // The reward comes from the letter object captured before the request was sent.
        var rewardItem = new ItemVO(episodeVO.RewardItemMId, episodeVO.RewardItemAmount);
        callback.SafeInvoke(new ReadLetterEpisodeResultVO(rewardItem));
      });
    }


    //
    // イベントストーリーの章情報一式を取得(IDで指定)
    //
    public static StoryEventChapterVO GetEventChapter(EventKind eventKind, int eventId) {
      StoryEventChapterMaster master = StoryEventChapterMaster.Get(eventKind, eventId);
      List<StoryEventEpisodeVO> episodes = GetEventEpisodeList(eventKind, eventId);
      // isNew ignores the lock: any unread episode in the event's read-prefix list marks it as
      // new.
      bool isNew = episodes.Any(v => !v.IsRead);
      return new StoryEventChapterVO(master, isNew);
    }


    //
    // イベントストーリーの話情報一式を取得(IDで指定)
    //
    public static StoryEventEpisodeVO GetEventEpisode(EventKind eventKind, int eventId, int storyIndex) {
      // Builds one event episode directly from its master, with no read-prefix rule.
      StoryEventEpisodeMaster master = StoryEventEpisodeMaster.Get(eventKind, eventId, storyIndex);
      Dictionary<StoryData.EventStoryKey, Dictionary<int, UserEventStory>> storyDataMap = DataStore.Instance.StoryData.EventStories;
      var key = new StoryData.EventStoryKey(master);
      bool isRead = storyDataMap.ContainsKey(key) && storyDataMap[key].ContainsKey(master.StoryIndex);
      return StoryEventEpisodeVO.Create(master, isRead);
    }


    //
    // イベントストーリーのシーケンス情報を取得(IDで指定)
    //
    public static List<StorySequenceVO> GetEventSequenceList(EventKind eventKind, int eventId, int storyIndex) {
      string query = string.Format("WHERE event_kind = {0} AND event_id = {1} AND story_index = {2} ORDER BY story_index ASC", (int)eventKind, eventId, storyIndex);
      return StoryEventSequenceMaster.GetList(query).Select(m => new StorySequenceVO(m)).ToList();
    }


    //
    // イベントストーリーの話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadEventEpisode(EventKind eventKind, int eventId, int storyIndex, Action<ReadEventEpisodeResultVO> callback) {
      // Resolves the episode first, then delegates to the overload below.
      ReadEventEpisode(GetEventEpisode(eventKind, eventId, storyIndex), callback);
    }

    //
    // イベントストーリーの話情報を元に読んだ状態にする処理を実行
    //
    public static void ReadEventEpisode(StoryEventEpisodeVO episodeVO, Action<ReadEventEpisodeResultVO> callback) {
      // Already read: no request is sent and the callback receives null.
      if (episodeVO.IsRead) {
        callback.SafeInvoke(null);
        return;
      }
      var request = new ReadEventStoryRequest(new UserEventStory(episodeVO.Kind, episodeVO.Id, episodeVO.Index));
      ProductServerConnection.ApiCall(request, (ReadEventStoryResponse res) => {
        DataStore.Instance.StoryData.Update(new[] { new UserEventStory(episodeVO.Kind, episodeVO.Id, episodeVO.Index) });
        DataStore.Instance.PresentBoxData.ResetLastUpdateAt();

        // The result holds only the reward item taken from the episode object.
        callback.SafeInvoke(new ReadEventEpisodeResultVO(new ItemVO(episodeVO.RewardItemMId, episodeVO.RewardItemAmount)));
      });
    }


    //
    // チュートリアルストーリーのムービーを取得(チュートリアル1回目)
    //
    public static StoryMainEpisodeVO GetTutorialStory1() {
      // Each tutorial accessor differs only in the story index it reads from AppParameter; all use
      // the same tutorial chapter.
      return GetTutorialStory(AppParameter.TutorialStory1MIndex);
    }
    public static StoryMainEpisodeVO GetTutorialStory2() {
      return GetTutorialStory(AppParameter.TutorialStory2MIndex);
    }
    public static StoryMainEpisodeVO GetTutorialStory3() {
      return GetTutorialStory(AppParameter.TutorialStory3MIndex);
    }
    private static StoryMainEpisodeVO GetTutorialStory(int index) {
      StoryMainEpisodeMaster master = StoryMainEpisodeMaster.Get(AppParameter.TutorialStoryChapterMId, index);
      Dictionary<int, Dictionary<int, UserMainStory>> storyDataMap = DataStore.Instance.StoryData.MainStories;
      bool isRead = storyDataMap.ContainsKey(master.StoryChapterMId) && storyDataMap[master.StoryChapterMId].ContainsKey(master.StoryIndex);
      // Tutorial episodes are always built unlocked, whatever the user's level; the read state
      // still comes from MainStories.
      return new StoryMainEpisodeVO(master, isRead, false);
    }
  }
}
