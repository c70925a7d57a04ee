/*
 * Backs the room screen for one selected dormitory character, either a student or a yokai. The
 * constructor sets the starting menu and loads the care and gift lists. The care, gift,
 * care-ticket and pat actions each fetch the character's record from DM.DormitoryDM and send the
 * request. Their completion callbacks refresh SelectCharacterInfo from that record before handing
 * the caller the care info read before the action. Voice lookups map the current menu to a voice
 * type, and GetRoomResourcePaths collects the room's asset paths without duplicates. Subclasses
 * supply the ticket count, background, care catalogue and entry voices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Product
{
    namespace View
    {
        namespace Model
        {
            /// <summary>
            /// Abstract base for the student and yokai room models, reporting the dormitory
            /// information type through its InformationType override.
            /// </summary>
            public abstract class DormitoryRoomBaseModel : InformationModel
            {
                /// <summary>
                /// Voice and Stamp share the Info menu's opening voice. Once the room is expanded,
                /// only Care, Gift and Info map to a tutorial type.
                /// </summary>
                public enum Menu
                {
                    Care,
                    Gift,
                    Info,
                    Voice,
                    Stamp,
                }

                public abstract int CareTicketAmount { get; }

                public abstract string BackgroundPath { get; }

                /// <summary>
                /// Pat voices for the current session, sorted by descending PatPointRate and used
                /// up from the end by GetPatVoice. Only ResetPatInfo assigns this field, so it must
                /// run before the first GetPatVoice call.
                /// </summary>
                private List<PatSerifVoiceInfo> patProgressVoices;

                /// <summary>
                /// Static because it reads the dormitory-wide fever state rather than anything
                /// about the selected character.
                /// </summary>
                public static bool IsFever { get { return DM.DormitoryDM.IsFever; } }

                public Menu MenuMode { get; set; }

                public IDormitoryCharacterInfo SelectCharacterInfo { get; private set; }

                public List<DormitoryCareInfo> CareInfos { get; private set; }

                public List<DormitoryGiftInfo> GiftInfos { get; private set; }

                public bool IsExpand { get; set; }

                /// <summary>
                /// Converts the stored story text-speed option, cast to TextSpeed, into a display
                /// speed for dialogue lines.
                /// </summary>
                public float SerifSpeed { get { return EnumExtentions.ConvertAppearanceSpeed((TextSpeed)DM.OptionDM.GetStoryOption().TextSpeed); } }

                public float LeftPeriod { get { return DM.AppParameter.DormitoryLeftPeriod; } }

                public int OnGiftAmount { get { return DM.AppParameter.GiftOnAmount; } }

                public int OffGiftAmount { get { return DM.AppParameter.GiftOffAmount; } }

                /// <summary>
                /// The gift quantity cap. It starts at OnGiftAmount and ChangeGiftAmount switches
                /// it between the on and off values.
                /// </summary>
                public int CurrentGiftAmount { get; private set; }

                /// <summary>
                /// Reads the cached character info, so it reflects the last UpdateCharacterInfo
                /// call made after a care, gift or pat.
                /// </summary>
                public bool IsCareLevelMax { get { return this.SelectCharacterInfo.CareInfo.IsMaxLv; } }

                public bool IsVacancy { get { return this.SelectCharacterInfo.IsVacancy; } }

                public abstract bool IsYokai { get; }

                public int RemainPatCount { get { return DM.DormitoryDM.RemainPatAmount; } }

                public float PatSec { get { return DM.DormitoryDM.PatSec; } }

                /// <summary>
                /// Formats remaining over maximum pats, for example 3 remaining of 5 gives "3/5".
                /// </summary>
                public string PatCountText { get { return DM.DormitoryDM.RemainPatAmount + "/" + DM.DormitoryDM.MaxPatAmount; } }

                public int PatModeReturnSec { get { return DM.AppParameter.DormitoryPatModeReturnSec; } }

                protected override DM.InformationType InformationType {
                    get { return DM.InformationType.Dormitory; }
                }

                /// <summary>
                /// SelectCharacterInfo has to be assigned first because InitializeInfos reads its
                /// IsVacancy and Id. A character who is present opens on the Care menu; otherwise
                /// the room opens on Info.
                /// </summary>
                protected DormitoryRoomBaseModel(IDormitoryCharacterInfo characterInfo)
                {
                    this.SelectCharacterInfo = characterInfo;
                    this.CurrentGiftAmount = this.OnGiftAmount;
                    this.MenuMode = characterInfo.IsExist ? Menu.Care : Menu.Info;
                    this.InitializeInfos();
                }

                /// <summary>
                /// Period-reward voices come first in the list, followed by event-reward voices,
                /// both looked up from a fresh character record.
                /// </summary>
                public List<DormitoryVoiceInfo> GetRewardVoices()
                {
                    var character = DM.DormitoryDM.GetCharacter(this.SelectCharacterInfo.Id);


                    var infos = new List<DormitoryVoiceInfo>();
                    // 期間報酬ボイス取得
                    infos.AddRange(DM.DormitoryDM.GetUnlockedRewardVoices(character).Select(vo => new DormitoryVoiceInfo(vo)));

                    // イベント報酬ボイス取得
                    infos.AddRange(DM.DormitoryDM.GetGainedEventRewardVoices(character).Select(vo => new DormitoryVoiceInfo(vo)));

                    return infos;
                }

                public List<StampInfo> GetStamps()
                {
                    // Builds a new list on every call, so GetRoomResourcePaths sees the current
                    // stamp set.
                    return DM.StampDM.GetList(this.SelectCharacterInfo.Id, true).Select(StampInfo.Create).ToList();
                }

                /// <summary>
                /// Uses the current MenuMode and returns null when that menu has no opening voice.
                /// </summary>
                public SerifVoiceInfo GetMenuInitVoice()
                {
                    var initVoice = GetMenuInitVoice(this.SelectCharacterInfo.Id, this.MenuMode);
                    return initVoice == null ? null : new SerifVoiceInfo(initVoice);
                }

                /// <summary>
                /// Returns a single DormitoryLeft voice. GetRoomResourcePaths queues every voice of
                /// that type through GetVoices.
                /// </summary>
                public SerifVoiceInfo GetLeftVoice()
                {
                    var serifVoice = DM.VoiceDM.GetVoice(SelectCharacterInfo.Id, DM.VoiceType.DormitoryLeft);
                    return serifVoice == null ? null : new SerifVoiceInfo(serifVoice);
                }

                public float GetBgmVolume()
                {
                    return DM.OptionDM.BgmVolume;
                }

                /// <summary>
                /// Looks up the care catalogue entry by care.Id. It keeps the care info read before
                /// the request so the callback can report old against new. SelectCharacterInfo is
                /// then refreshed from the same record object vo that was sent with the request.
                /// </summary>
                public void Care(DormitoryCareInfo care, Action<DormitoryCharacterCareInfo, SerifVoiceInfo, DormitoryLvUpRewardInfo> callback)
                {
                    var vo = DM.DormitoryDM.GetCharacter(SelectCharacterInfo.Id);
                    var beforeCareInfo = this.SelectCharacterInfo.CareInfo;

                    DM.DormitoryDM.Care(vo, DM.DormitoryDM.GetCare(care.Id), (careInfoVO, serifVO, rewardVO) =>
                        {
                            this.SelectCharacterInfo.UpdateCharacterInfo(vo);
                            callback.SafeInvoke(beforeCareInfo, new SerifVoiceInfo(serifVO), DormitoryLvUpRewardInfo.Create(rewardVO));
                        }
                    );
                }

                /// <summary>
                /// On success it refreshes the character info and returns the response voice.
                /// alreadyCanCareCallback is handed to UseCareItem unchanged.
                /// </summary>
                public void UseCareTicket(Action<SerifVoiceInfo> callback, Action alreadyCanCareCallback)
                {
                    var vo = DM.DormitoryDM.GetCharacter(SelectCharacterInfo.Id);
                    DM.DormitoryDM.UseCareItem(vo, (careInfoVO, serifVO) =>
                        {
                            this.SelectCharacterInfo.UpdateCharacterInfo(vo);
                            callback.SafeInvoke(new SerifVoiceInfo(serifVO));
                        }, alreadyCanCareCallback
                    );
                }

                /// <summary>
                /// true selects OnGiftAmount and false selects OffGiftAmount.
                /// </summary>
                public void ChangeGiftAmount(bool isOn)
                {
                    this.CurrentGiftAmount = isOn ? this.OnGiftAmount : this.OffGiftAmount;
                }

                /// <summary>
                /// Sends the smaller of the cap and the owned count: a cap of 10 with 3 owned gives
                /// 3. GiftInfos is rebuilt before the callback runs, so the caller sees the updated
                /// gift counts.
                /// </summary>
                public void Gift(DormitoryGiftInfo giftInfo, Action<DormitoryCharacterCareInfo, SerifVoiceInfo, DormitoryLvUpRewardInfo> callback)
                {
                    var vo = DM.DormitoryDM.GetCharacter(SelectCharacterInfo.Id);
                    var beforeCareInfo = this.SelectCharacterInfo.CareInfo;

                    DM.DormitoryDM.Gift(
                        vo,
                        giftInfo.Id,
                        Mathf.Min(this.CurrentGiftAmount, giftInfo.Amount),
                        (careInfoVO, serifVO, rewardVO) =>
                        {
                            this.SelectCharacterInfo.UpdateCharacterInfo(vo);
                            GiftInfos = DM.DormitoryDM.GetGifts(DM.DormitoryDM.GetCharacter(SelectCharacterInfo.Id)).Select(DormitoryGiftInfo.Create).ToList();
                            callback.SafeInvoke(beforeCareInfo, new SerifVoiceInfo(serifVO), DormitoryLvUpRewardInfo.Create(rewardVO));
                        }
                    );
                }

                /// <summary>
                /// The callback still runs when nothing needs marking, so the caller's flow
                /// continues. A new, present character is marked read as a one-element id list.
                /// </summary>
                public void Read(IDormitoryCharacterInfo info, Action callback)
                {
                    if (!info.IsNew || !info.IsExist)// 新規じゃない場合は何もしない
                    {
                        callback.SafeInvoke();
                        return;
                    }

                    DM.DormitoryDM.Read(new List<int> { info.Id }, callback);
                }

                /// <summary>
                /// Uses a HashSet so that paths shared by several voices, poses or items are queued
                /// once. A vacant room contributes only the entry voices and the background, which
                /// also avoids reading CareInfos and GiftInfos, since those are null when the room
                /// is vacant.
                /// </summary>
                public string[] GetRoomResourcePaths()
                {
                    var targets = new HashSet<string>();
                    var student = this.SelectCharacterInfo as DormitoryStudentInfo;

                    // For a student, the two flags mean the student is absent and the partner is
                    // absent. When the character is not a DormitoryStudentInfo, both flags are
                    // false.
                    var voices = DM.VoiceDM.GetEnterDormitorySerifVoices(this.SelectCharacterInfo.Id, student != null && !student.IsExist, student != null && !student.IsExistPartner);
                    if (voices != null)
                    {
                        foreach (var serifVO in voices)
                        {
                            targets.Add(serifVO.AssetPath);
                            // Pose is optional, so only voices with a pose add face and pose
                            // assets.
                            if (serifVO.Pose != null)
                            {
                                targets.Add(serifVO.Pose.FaceAssetPath);
                                targets.Add(serifVO.Pose.PoseAssetPath);
                            }
                        }
                    }

                    targets.Add(this.BackgroundPath);

                    if (!this.IsVacancy)
                    {
                        var careMenuInitVoiceVO = GetMenuInitVoice(this.SelectCharacterInfo.Id, Menu.Care);
                        if (careMenuInitVoiceVO != null) targets.Add(careMenuInitVoiceVO.AssetPath);

                        var giftMenuInitVoiceVO = GetMenuInitVoice(this.SelectCharacterInfo.Id, Menu.Gift);
                        if (giftMenuInitVoiceVO != null) targets.Add(giftMenuInitVoiceVO.AssetPath);

                        var infoMenuInitVoiceVO = GetMenuInitVoice(this.SelectCharacterInfo.Id, Menu.Info);
                        if (infoMenuInitVoiceVO != null) targets.Add(infoMenuInitVoiceVO.AssetPath);

                        var rewardVoices = GetRewardVoices();
                        for (var i = 0; i < rewardVoices.Count; i++)
                        {
                            targets.Add(rewardVoices[i].AssetPath);
                        }

                        foreach (var leftVoiceVO in DM.VoiceDM.GetVoices(this.SelectCharacterInfo.Id, DM.VoiceType.DormitoryLeft))
                        {
                            targets.Add(leftVoiceVO.AssetPath);
                        }

                        // The default pose's paths can be empty, so each one is checked before it
                        // is added.
                        var defaultPose = new DM.CharacterPoseVO(this.SelectCharacterInfo.Id, DM.CharacterPoseType.DefaultDefault);
                        if (!string.IsNullOrEmpty(defaultPose.FaceAssetPath)) targets.Add(defaultPose.FaceAssetPath);
                        if (!string.IsNullOrEmpty(defaultPose.PoseAssetPath)) targets.Add(defaultPose.PoseAssetPath);

                        // This gift list comes from construction or from the most recent refresh
                        // after a Gift.
                        for (var i = 0; i < this.GiftInfos.Count; i++)
                        {
                            targets.Add(this.GiftInfos[i].ThumbnailAssetPath);
                        }

                        for (var i = 0; i < this.CareInfos.Count; i++)
                        {
                            targets.Add(this.CareInfos[i].SeAssetPath);
                        }

                        foreach (var stampInfo in this.GetStamps())
                        {
                            targets.Add(stampInfo.AssetPath);
                        }
                    }

                    return targets.ToArray();
                }

                /// <summary>
                /// A vacant room gets an empty list, so GetPatVoice returns null there. Otherwise
                /// the random pat lines are sorted so that the lowest PatPointRate sits at the end.
                /// </summary>
                public void ResetPatInfo()
                {
                    if (this.SelectCharacterInfo.IsVacancy)
                    {
                        this.patProgressVoices = new List<PatSerifVoiceInfo>();
                        return;
                    }
                    var serifVOs = DM.DormitoryDM.GetRandomPatSerif(this.SelectCharacterInfo.Id).Select(s => new PatSerifVoiceInfo(s));
                    this.patProgressVoices = serifVOs.ToList();
                    this.patProgressVoices.Sort((a, b) => { return b.PatPointRate.CompareTo(a.PatPointRate); });
                }

                /// <summary>
                /// Follows the same pattern as Care, but the response voice is dropped; the caller
                /// receives only the earlier care info and the level-up reward.
                /// </summary>
                public void ExecutePat(Action<DormitoryCharacterCareInfo, DormitoryLvUpRewardInfo> callback)
                {
                    var characterVO = DM.DormitoryDM.GetCharacter(this.SelectCharacterInfo.Id);
                    var beforeCareInfo = this.SelectCharacterInfo.CareInfo;

                    DM.DormitoryDM.Pat(characterVO, (careInfoVO, serifVO, rewardVO) =>
                        {
                            this.SelectCharacterInfo.UpdateCharacterInfo(characterVO);
                            callback.SafeInvoke(beforeCareInfo, DormitoryLvUpRewardInfo.Create(rewardVO));
                        }
                    );
                }

                /// <summary>
                /// Scans from the end, from the lowest rate upward, and removes the first voice
                /// whose PatPointRate is no higher than rate, so each voice plays at most once per
                /// reset. With rates [0.8, 0.5, 0.2] and rate 0.6, the first call returns the 0.2
                /// voice and the next returns 0.5. A rate of 0.1 returns null.
                /// </summary>
                public SerifVoiceInfo GetPatVoice(float rate)
                {
                    for (var i = this.patProgressVoices.Count - 1; i > -1; i--)
                    {
                        var info = this.patProgressVoices[i];
                        if (info.PatPointRate > rate) continue;
                        this.patProgressVoices.RemoveAt(i);
                        return info;
                    }
                    return null;
                }

                public abstract IEnumerable<SerifVoiceInfo> GetTopSerifVoice();

                /// <summary>
                /// Passes through a null from VoiceDM rather than an empty sequence. The wrapping
                /// into SerifVoiceInfo is lazy.
                /// </summary>
                protected IEnumerable<SerifVoiceInfo> GetTopSerifVoice(int visitCharacterId, bool isAbsenceVisitCharacter, bool isAbsenceNonVisitCharacter)
                {
                    var voices = DM.VoiceDM.GetEnterDormitorySerifVoice(visitCharacterId, isAbsenceVisitCharacter, isAbsenceNonVisitCharacter);
                    if (voices == null) return null;
                    return voices.Select(e => new SerifVoiceInfo(e));
                }

                /// <summary>
                /// Static lookup from a menu to its opening voice type. Any value outside the enum
                /// reaches the throwing default.
                /// </summary>
                private static DM.SerifVoiceVO GetMenuInitVoice(int selectedStudentId, Menu menu)
                {
                    switch (menu)
                    {
                        case Menu.Care:
                            return DM.VoiceDM.GetVoice(selectedStudentId, DM.VoiceType.DormitoryCareInit);
                        case Menu.Gift:
                            return DM.VoiceDM.GetVoice(selectedStudentId, DM.VoiceType.DormitoryGiftInit);
                        case Menu.Info:
                        case Menu.Voice:
                        case Menu.Stamp:
                            return DM.VoiceDM.GetVoice(selectedStudentId, DM.VoiceType.DormitoryInfoInit);
                        default:
                            throw new NotImplementedException(string.Format("MenuMode({0}) is not implemented", menu));
                    }
                }

                /// <summary>
                /// A vacant room leaves both lists null, so callers must check IsVacancy before
                /// iterating them.
                /// </summary>
                private void InitializeInfos()
                {
                    if (this.SelectCharacterInfo.IsVacancy)
                    {
                        this.CareInfos = null;
                        this.GiftInfos = null;
                        return;
                    }
                    this.CareInfos = GetCareInfos();
                    this.GiftInfos = DM.DormitoryDM.GetGifts(DM.DormitoryDM.GetCharacter(this.SelectCharacterInfo.Id)).Select(DormitoryGiftInfo.Create).ToList();
                }

                /// <summary>
                /// Each subclass supplies its own care catalogue, one for students and one for
                /// yokai.
                /// </summary>
                protected abstract List<DormitoryCareInfo> GetCareInfos();

                /// <summary>
                /// These three wrappers resolve the tutorial type from IsExpand and MenuMode at
                /// call time, so changing the menu between calls changes which tutorial is checked,
                /// shown or cleared.
                /// </summary>
                public bool IsClearEasyTutorial()
                {
                    return IsClearEasyTutorial(ConvertMenu2TutorialType());
                }

                public List<EasyTutorialInfo> GetEasyTutorial()
                {
                    return GetEasyTutorial(ConvertMenu2TutorialType());
                }

                public void EasyTutorialClear(Action endCallback)
                {
                    EasyTutorialClear(ConvertMenu2TutorialType(), endCallback);
                }

                /// <summary>
                /// When the room is not expanded, the room tutorial applies whatever the menu. When
                /// expanded, Care, Gift and Info pick their own tutorial, and Voice or Stamp fall
                /// to the throwing default.
                /// </summary>
                DM.EasyTutorialType ConvertMenu2TutorialType()
                {
                    if (!this.IsExpand)//子の個人ルーム
                    {
                        return DM.EasyTutorialType.DormitoryStudentRoom;
                    }
                    switch (this.MenuMode)
                    {
                        case Menu.Care:
                            return DM.EasyTutorialType.DormitoryStudentCare;
                        case Menu.Gift:
                            return DM.EasyTutorialType.DormitoryStudentGift;
                        case Menu.Info:
                            return DM.EasyTutorialType.DormitoryStudentInfo;
                        default:
                            throw new NotImplementedException(string.Format("MenuMode({0}) is not implemented", this.MenuMode));
                    }
                }
            }
        }
    }
}
