/*
 * Character view that adds pose and face asset paths, their centre coordinates, and the display
 * scale. The pose data come from the pose master and the scale from the character master.
 */
using Product.DM.Private;

namespace Product.DM {
  // キャラクターポーズVO
  public class CharacterPoseVO : CharacterVO {
	
    // ポーズタイプ
    public CharacterPoseType PoseType { get; private set; }
	
    // ポーズアセットパス
    public string PoseAssetPath { get; private set; }
	
    // ポーズ中心X座標
    public int PoseCenterX { get; private set; }
	
    // ポーズ中心Y座標
    public int PoseCenterY { get; private set; }
	
    // 表情アセットパス
    public string FaceAssetPath { get; private set; }

    // 表情中心X座標
    public int FaceCenterX { get; private set; }

    // 表情中心Y座標
    public int FaceCenterY { get; private set; }
	
    // 表示倍率
    public float DetailScale { get; private set; }

    // コンストラクタ
    public CharacterPoseVO(int characterMId, CharacterPoseType poseType)
      : this(CharacterMaster.Get(characterMId), CharacterPoseMaster.Get(characterMId, poseType)) {}
    /// <summary>
    /// Looks up the character master from the pose master's own character id.
    /// </summary>
    public CharacterPoseVO(CharacterPoseMaster poseMaster)
      : this(CharacterMaster.Get(poseMaster.CharacterMId), poseMaster) {}

    public CharacterPoseVO(CharacterMaster characterMaster, CharacterPoseMaster poseMaster)
      : base(characterMaster) {
      if (poseMaster == null) {
        // With no pose master, only the base character data is kept: pose fields and DetailScale
        // stay at their defaults (null or 0).
        return;
      }
      PoseType = poseMaster.PoseType;
      PoseAssetPath = poseMaster.PoseAssetPath;
      PoseCenterX = poseMaster.PoseCenterX;
      PoseCenterY = poseMaster.PoseCenterY;
      FaceAssetPath = poseMaster.FaceAssetPath;
      FaceCenterX = poseMaster.FaceCenterX;
      FaceCenterY = poseMaster.FaceCenterY;
      DetailScale = characterMaster.DetailScale;
    }

  }
}
