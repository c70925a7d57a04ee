/*
 * Model for the yokai list. It reads the yokai records once at construction and wraps each in a
 * DormitoryYokaiInfo. It then serves asset path lists, a lookup by character id and the shared pat
 * counter text.
 */
using System.Collections.Generic;

namespace Product
{
    namespace View
    {
        namespace Model
        {
            public class YokaiRoomListModel : EasyTutorialModel
            {
                public readonly List<DormitoryYokaiInfo> Yokais;

                private readonly List<DM.DormitoryCharacterVO> yokaiVoList;

                public YokaiRoomListModel()
                {
                    this.yokaiVoList = DM.DormitoryDM.GetYokais();
                    this.Yokais = this.yokaiVoList.Select(y => new DormitoryYokaiInfo(y)).ToList();
                }

                public string[] YokaiAssetPaths
                {
                    get
                    {
                        var assetPaths = new List<string>();
                        // Combines the yokai asset paths with the entry voice paths, leaving out
                        // yokai with no voice. YokaiVoiceAssetPaths below is the voice part alone.
                        assetPaths.AddRange(this.Yokais.Distinct(y => y.AssetPath));
                        assetPaths.AddRange(this.Yokais.Where(y => !string.IsNullOrEmpty(y.EnterVoicePath)).Select(y => y.EnterVoicePath));
                        return assetPaths.ToArray();
                    }
                }

                public string[] YokaiVoiceAssetPaths
                {
                    get { return this.Yokais.Where(y => !string.IsNullOrEmpty(y.EnterVoicePath)).Select(y => y.EnterVoicePath).ToArray(); }
                }

                public string PatCountText { get { return DM.DormitoryDM.RemainPatAmount + "/" + DM.DormitoryDM.MaxPatAmount; } }

                public DormitoryYokaiInfo GetYokaiInfo(int characterId)
                {
                    // Finds the entry whose CharacterId matches, searching only the list captured
                    // at construction.
                    return Yokais.FirstOrDefault(y => y.CharacterId == characterId);
                }
            }
        }
    }
}
