/*
 * Model for the student room list. It wraps each dormitory room in a DormitoryRoomInfo, gathers
 * the list screen's asset paths for loading, and exposes the shared pat counter text and fever
 * flag.
 */
using System.Collections.Generic;

namespace Product
{
    namespace View
    {
        namespace Model
        {
            public class StudentRoomListModel : EasyTutorialModel
            {
                public static bool IsFever { get { return DM.DormitoryDM.IsFever; } }

                public string PatCountText { get { return DM.DormitoryDM.RemainPatAmount + "/" + DM.DormitoryDM.MaxPatAmount; } }

                public List<DormitoryRoomInfo> GetRoomInfo()
                {
                    return DM.DormitoryDM.GetRooms().Select(DormitoryRoomInfo.Create).ToList();
                }

                /// <summary>
                /// The HashSet keeps a background or mini character shared by several rooms from
                /// being queued twice.
                /// </summary>
                public string[] GetRoomListResourcePaths()
                {
                    var targets = new HashSet<string>();
                    var roomInfos = DM.DormitoryDM.GetRooms();
                    foreach (var roomInfo in roomInfos)
                    {
                        targets.Add(roomInfo.ListBackgroundAssetPath);
                        foreach (var characterInfo in roomInfo.Characters)
                        {
                            // Every character adds a normal-expression mini sprite. An entry voice
                            // is added only for characters who are present and have one.
                            targets.Add(PathUtil.GetMiniCharacterPath(characterInfo.Id, DM.CharacterExpressionType.Normal));
                            if (characterInfo.IsExist && characterInfo.EnterVoice != null)
                            {
                                targets.Add(characterInfo.EnterVoice.AssetPath);
                            }
                        }
                    }

                    return targets.ToArray();
                }

                /// <summary>
                /// Makes the same DM.EasyTutorialDM lookup as the inherited method.
                /// </summary>
                public override bool IsClearEasyTutorial(DM.EasyTutorialType tutorialType)
                {
                    return DM.EasyTutorialDM.IsClear(tutorialType);
                }

            }
        }
    }
}
