/*
 * Copies a care type master's id, name, voice type and sound-effect asset path into fields that
 * only the constructor sets.
 */
using Product.DM.Private;

namespace Product.DM {
  // 寮で可愛がる際の種類
  public class DormitoryCareVO {
    public DormitoryCareVO(DormitoryCareTypeMaster master) {
      Id = master.Id;
      Name = master.Name;
      VoiceType = master.VoiceType;
      SeAssetPath = master.SeAssetPath;
    }

    // ID
    public int Id { get; private set; }

    // 名前
    public string Name { get; private set; }

    // 声種別
    public VoiceType VoiceType { get; private set; }

    // SeAssetPath
    public string SeAssetPath { get; private set; }
  }
}
