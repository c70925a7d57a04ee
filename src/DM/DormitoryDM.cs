/*
 * Serves the dormitory screens by reading master tables through formatted query strings, wrapping
 * rows in value objects, and sending care, item, gift, pat and read requests to the server. Server
 * callbacks write the returned mission, item, pat and character data into the shared DataStore
 * singleton before the caller's callback runs, so later reads in this class see the new state.
 * Care, gift and pat responses all pass through UpdatedCareInfo. That method reads letter and
 * episode state, then updates the store, then builds the level-up reward. Derived values such as
 * remaining fever time and remaining pats are recomputed from the clock on every property read.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{

  // Dormitory 値オブジェクトで扱う
  public static class DormitoryDM
  {

    // 現在フィーバー中であるかを返します
    public static bool IsFever { get { return 0 < FeverRemainAt; } }

    // フィーバー残り時間（ミリ秒）を返します（フィーバー中でない場合は0を返します）
    public static long FeverRemainAt
    {
      get
      {
        // One captured instant is used for both the query and the filter, so the two checks cannot
        // disagree across a clock tick.
        var now = Clock.Now();
        var query = string.Format("WHERE start_date_at <= {0} AND {0} < end_date_at", now);
        // The query narrows rows by their date columns; FirstOrDefault also requires now to fall
        // between each row's StartTimeAt and EndTimeAt, and the first such row wins.
        var master = DormitoryCareFeverMaster.GetList(query).FirstOrDefault(m => Clock.IsBetweenTime(now, m.StartTimeAt, m.EndTimeAt));
        // With no matching row the result is 0, which makes IsFever false; otherwise it is
        // TimeDiff from now to that row's EndTimeAt.
        return master == null ? 0 : Clock.TimeDiff(now, master.EndTimeAt);
      }
    }

    // 保有「ガクセイの召喚状」の数量
    public static int CareStudentTicketAmount
    {
      get
      {
        // Sums held amounts over every item master row of the ticket type, so several item ids
        // sharing the type are added together; ids the user does not hold count as 0. Example:
        // rows A and B, holding 3 of A and none of B, gives 3.
        var dic = DataStore.Instance.ItemData.Items;
        var query = string.Format("WHERE item_type = {0}", (int)ItemType.CareStudentTicket);
        return ItemMaster.GetList(query).Select(i => dic.ContainsKey(i.Id) ? dic[i.Id].Amount : 0).Sum();
      }
    }

    // 保有「ヨーカイの召喚状」の数量
    public static int CareYokaiTicketAmount
    {
      get
      {
        // Same summation as the student ticket amount, over the yokai ticket item type.
        var dic = DataStore.Instance.ItemData.Items;
        var query = string.Format("WHERE item_type = {0}", (int)ItemType.CareYokaiTicket);
        return ItemMaster.GetList(query).Select(i => dic.ContainsKey(i.Id) ? dic[i.Id].Amount : 0).Sum();
      }
    }

    // パット残り回数
    public static int RemainPatAmount
    {
      get
      {
        // With no pat info stored yet, the full daily allowance is returned.
        if (DataStore.Instance.PatData.PatInfo == null)
        {
          return AppParameter.DormitoryPatCount;
        }
        // A last pat earlier than the most recent occurrence of the configured reset hour belongs
        // to a previous day.
        var resetAt = Clock.LastTimestampAtByHour(AppParameter.DormitoryPatResetHour); // 一日の区切り
        if (DataStore.Instance.PatData.PatInfo.LastPatAt < resetAt)
        {
          // The getter writes the reset into the shared store itself, so other readers of PatInfo
          // also see the zeroed count.
          DataStore.Instance.PatData.PatInfo.PatCount = 0;
        }
        // Example: an allowance of 5 with 2 pats since the reset gives 3.
        return AppParameter.DormitoryPatCount - DataStore.Instance.PatData.PatInfo.PatCount;
      }
    }

    // パット回数
    public static int MaxPatAmount { get { return AppParameter.DormitoryPatCount; } }

    // パット接触秒数
    public static float PatSec { get { return AppParameter.DormitoryMaxPatSec / 100f; } }

    // 全ての寮室を返します
    public static List<DormitoryRoomVO> GetRooms()
    {
      var list = DormitoryRoomMaster.GetList(null);

      // Rows are sorted before wrapping, so the returned list follows CompareDormitoryRooms order.
      list.Sort(CompareDormitoryRooms);

      return list.Select(r => new DormitoryRoomVO(r)).ToList();
    }

    // 指定された番号の寮室情報を返します
    public static DormitoryRoomVO GetRoom(int roomNo)
    {
      return new DormitoryRoomVO(DormitoryRoomMaster.Get(roomNo));
    }

    /// <summary>
    /// Orders rooms by the last two digits of the room number ascending, then by the hundreds part
    /// descending. Example: 201 and 101 share column 1, so 201 comes first; for 102 against 201 the
    /// column difference is 2 - 1 = 1, so 201 precedes 102.
    /// </summary>
    private static int CompareDormitoryRooms(DormitoryRoomMaster a, DormitoryRoomMaster b)
    {
      // 部屋番号の下二桁の昇順、同じ場合は階の降順でソート
      var columnDiff = a.RoomNo % 100 - b.RoomNo % 100;
      return columnDiff != 0 ? columnDiff : b.RoomNo / 100 - a.RoomNo / 100;
    }


    // 指定されたケアIdを持つケア情報を返します
    public static DormitoryCareVO GetCare(int id)
    {
      return new DormitoryCareVO(DormitoryCareTypeMaster.Get(id));
    }

    // 指定されたキャラクターの寮でのキャラクター情報を返します
    public static DormitoryCharacterVO GetCharacter(int characterId)
    {
      return new DormitoryCharacterVO(characterId);
    }

    // ケアできるガクセイのケア情報の一覧を返します
    public static List<DormitoryCareVO> GetCareStudents()
    {
      // Care types are filtered by the student value of the room type enum stored in
      // character_type.
      var query = string.Format("WHERE character_type = {0}", (int)DormitoryRoomType.Student);
      return DormitoryCareTypeMaster.GetList(query).Select(m => new DormitoryCareVO(m)).ToList();
    }

    // ケアできるヨーカイのケア情報の一覧を返します
    public static List<DormitoryCareVO> GetCareYokais()
    {
      var query = string.Format("WHERE character_type = {0}", (int)DormitoryRoomType.Yokai);
      return DormitoryCareTypeMaster.GetList(query).Select(m => new DormitoryCareVO(m)).ToList();
    }


    // 指定された寮に住むキャラクターを指定されたケアId、または直に選ぶケアIdに対応するケアを行います
    public static void Care(DormitoryCharacterVO character, DormitoryCareVO careVO, Action<CharacterCareInfoVO, SerifVoiceVO, DormitoryLvUpRewardVO> callback)
    {
      // Only the character id is sent; careVO supplies nothing but the voice type used for the
      // reply line.
      var request = new DormitoryCareRequest(character.Id);
      ProductServerConnection.ApiCall<DormitoryCareRequest, DormitoryCareResponse>(request, res =>
      {
        // Mission statistics are stored here; the care info and items are stored inside
        // UpdatedCareInfo.
        DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
        UpdatedCareInfo(character, res.UpdatedCharacterCareInfo, res.UpdatedItems, careVO.VoiceType, callback);
      });
    }

    // 誘える状態のキャラクターに対してケアアイテムを使用します
    public static void UseCareItem(DormitoryCharacterVO character, Action<CharacterCareInfoVO, SerifVoiceVO> callback, Action alreadyCanCareCallback)
    {
      var request = new DormitoryUseCareItemRequest(character.Id);
      // The handler registered for AlreadyCanCare only calls alreadyCanCareCallback and touches no
      // stored data or character state.
      ProductServerConnection.ApiCall<DormitoryUseCareItemRequest, DormitoryUseCareItemResponse>(request, res =>
      {
        DataStore.Instance.CharacterData.Update(res.UpdatedCharacterCareInfo);
        DataStore.Instance.ItemData.Update(res.UpdatedItems);
        // The passed character's CareInfo is replaced before the callback, so the caller's VO
        // matches the store.
        character.CareInfo = new CharacterCareInfoVO(res.UpdatedCharacterCareInfo);
        callback(character.CareInfo, VoiceDM.GetVoice(character.Id, VoiceType.DormitoryCareInit));
      }, new Dictionary<ApplicationError, Action<DormitoryUseCareItemResponse>>()
      {
        { ApplicationError.AlreadyCanCare, res => { alreadyCanCareCallback(); } },
      });
    }

    // 指定された番号のキャラクターにプレゼント出来るアイテム情報を返します
    public static List<ItemVO> GetGifts(DormitoryCharacterVO character)
    {
      // Builds VOs from every held item, then keeps those with a non-zero amount that are common
      // gifts or exclusive gifts whose target value equals this character's id.
      var itemVOs = DataStore.Instance.ItemData.Items.Values.Select(i => new ItemVO(i.ItemMId, i.Amount));
      return itemVOs.Where(i => i.Amount != 0 && (i.ItemType == ItemType.GiftCommon || (i.ItemType == ItemType.GiftExclusive && i.TargetValue.Value == character.Id)))
                    .ToList();
    }

    // 指定された寮に住むキャラクターに指定されたアイテムをプレゼントします
    public static void Gift(DormitoryCharacterVO character, int itemMId, int itemAmount, Action<CharacterCareInfoVO, SerifVoiceVO, DormitoryLvUpRewardVO> callback)
    {
      var request = new DormitoryGiftRequest(character.Id, itemMId, itemAmount);
      ProductServerConnection.ApiCall<DormitoryGiftRequest, DormitoryGiftResponse>(request, res =>
      {
        DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
        // Gift uses the shared update path with the fixed gift voice type instead of a care type's
        // voice.
        UpdatedCareInfo(character, res.UpdatedCharacterCareInfo, res.UpdatedItems, VoiceType.DormitoryGift, callback);
      });
    }

    // 指定されたキャラクターマスターIdの図鑑情報を返します
    public static StudentAlbumVO GetStudentAlbum(int characterMId)
    {
      return StudentAlbumVO.Create(characterMId);
    }

    // 指定されたキャラクターの読んだボイスの一覧を返します
    public static IEnumerable<DormitoryRewardVoiceVO> GetUnlockedRewardVoices(DormitoryCharacterVO character)
    {
      var currentLv = character == null ? 1 : character.CareInfo.Lv;
      var lastReadStoryIndex = StoryDM.GetLatestReadCharacterEpisodeIndex(character.Id);
      // Rows with a null requirement always pass that condition; otherwise the care level and the
      // last read episode index must reach the threshold. Example: level 3 with index 2 unlocks a
      // row needing level 3 and no story, but not a row needing story index 4.
      var query = string.Format("WHERE character_m_id = {0} AND (require_care_lv IS NULL OR require_care_lv <= {1}) AND (require_story_index IS NULL OR require_story_index <= {2}) ORDER BY id ASC", character.Id, currentLv, lastReadStoryIndex);
      // The Select is deferred, so the voice VOs are built each time the result is enumerated.
      return RewardVoiceMaster.GetList(query).Select(m => new DormitoryRewardVoiceVO(m, currentLv, lastReadStoryIndex));
    }

    // 指定されたキャラクターの獲得イベントボイスの一覧を返します
    public static IEnumerable<RewardVoiceEventVO> GetGainedEventRewardVoices(DormitoryCharacterVO character)
    {
      var query = string.Format("WHERE character_m_id = {0} ORDER BY id ASC", character.Id);
      return RewardVoiceEventMaster.GetList(query)
        .Select(RewardVoiceEventVO.Create) // 期間外は null になるので
        .Where(vo => vo != null && vo.IsGained);
    }

    // ヨーカイの図鑑情報を取得します
    public static List<DormitoryCharacterVO> GetYokais()
    {
      // Yokai are selected by the yokai value of the room type enum in character_type, and one
      // dormitory VO is built per character id.
      var query = string.Format("WHERE character_type = {0}", (int)DormitoryRoomType.Yokai);
      return CharacterMaster.GetList(query).Select(c => new DormitoryCharacterVO(c.Id)).ToList();
    }

    // ヨーカイ図鑑情報を返します
    public static YokaiAlbumVO GetYokaiAlbum(int characterMId)
    {
      return YokaiAlbumVO.Create(characterMId);
    }

    // 読んだボイスをサーバーに送信して既読扱いにします
    public static void Read(List<int> characterMIds, Action callback)
    {
      // All ids go in one request, and the returned characters are written to the store before the
      // callback.
      var request = new DormitoryReadRequest(characterMIds.ToArray());
      ProductServerConnection.ApiCall<DormitoryReadRequest, DormitoryReadResponse>(request, res =>
      {
        DataStore.Instance.CharacterData.Update(res.Characters);
        callback();
      });
    }

    // 指定された寮に住むキャラクターをパットします
    public static void Pat(DormitoryCharacterVO character, Action<CharacterCareInfoVO, SerifVoiceVO, DormitoryLvUpRewardVO> callback)
    {
      var request = new DormitoryPatRequest(character.Id);
      ProductServerConnection.ApiCall<DormitoryPatRequest, DormitoryPatResponse>(request, res =>
      {
        DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
        // Pat info is stored before UpdatedCareInfo runs, so RemainPatAmount already reflects the
        // new count when the callback fires.
        DataStore.Instance.PatData.Update(res.UpdatedPatInfo);
        // The reply line is a random Last-point pat voice, passed through the SerifVoiceVO
        // overload instead of a voice type lookup.
        UpdatedCareInfo(character, res.UpdatedCharacterCareInfo, res.UpdatedItems, (SerifVoiceVO)RandomPatVoice(character.Id, PatVoicePointType.Last), callback);
      });
    }

    /// <summary>
    /// Draws one random voice for each of the First, Middle and Last points, in that order; each
    /// draw reshuffles, so repeated calls can differ.
    /// </summary>
    public static List<PatSerifVoiceVO> GetRandomPatSerif(int characterMId)
    {
      return new List<PatSerifVoiceVO>
      {
        RandomPatVoice(characterMId, PatVoicePointType.First),
        RandomPatVoice(characterMId, PatVoicePointType.Middle),
        RandomPatVoice(characterMId, PatVoicePointType.Last)
      };
    }

    // キャラクターのケア情報を受け取って
    // ステータス更新するAPIレスポンス毎に処理が共通
    // 重複しやすいのでメソッドとしてまとめる

    // 返す情報は Action を処理しながら Voice 取得済みかつ、Character の更新済み情報

    private static void UpdatedCareInfo(DormitoryCharacterVO character, CharacterCareInfo info, UserItem[] updatedItems, VoiceType voiceType, Action<CharacterCareInfoVO, SerifVoiceVO, DormitoryLvUpRewardVO> callback)
    {
      // Resolves the voice type to a voice line for this character and delegates to the overload
      // below.
      UpdatedCareInfo(character, info, updatedItems, VoiceDM.GetVoice(character.Id, voiceType), callback);
    }

    private static void UpdatedCareInfo(DormitoryCharacterVO character, CharacterCareInfo info, UserItem[] updatedItems, SerifVoiceVO serifVoiceVO, Action<CharacterCareInfoVO, SerifVoiceVO, DormitoryLvUpRewardVO> callback)
    {
      // Letter and latest episode data are read before the store is updated, so they reflect the
      // state before this response.
      var letterInfoVOs = StoryDM.GetLetterEpisodeList(character.Id, true);
      var latestEpisodeVO = StoryDM.GetLatestCharacterEpisode(character.Id);

      // データストアを更新しないと次の報酬の条件判定ができない
      DataStore.Instance.CharacterData.Update(info);
      DataStore.Instance.ItemData.Update(updatedItems);

      // The reward gets the character whose CareInfo has not yet been replaced, the new info, and
      // the story data read before the update.
      var lvUpReward = new DormitoryLvUpRewardVO(character, info, letterInfoVOs, latestEpisodeVO);

      if (lvUpReward.HasReward)
      {
        DataStore.Instance.PresentBoxData.ResetLastUpdateAt();
      }

      // CareInfo is replaced only after the reward is built, so the reward still sees the previous
      // care info through the character.
      character.CareInfo = new CharacterCareInfoVO(info);

      callback(character.CareInfo, serifVoiceVO, lvUpReward);
    }

    private static PatSerifVoiceVO RandomPatVoice(int characterMId, PatVoicePointType patVoicePointType)
    {
      var query = string.Format("WHERE character_m_id = {0} AND point_type = {1}", characterMId, (int)patVoicePointType);
      var list = PatVoiceMaster.GetList(query);
      // The matching rows are shuffled and the first is taken; with no rows, FirstOrDefault passes
      // null to the PatSerifVoiceVO constructor.
      var vo = new PatSerifVoiceVO(list.Shuffle().FirstOrDefault());

      return vo;
    }
  }
}
