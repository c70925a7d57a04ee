/*
 * Places a character pose inside a popup. Initialize creates a pose part under characterParent,
 * shows the pose info, then offsets and scales it by the info's DetailScale. OnClose clears the
 * pose, returns its object to the recycle pool and drops the reference, so each Initialize pairs
 * with one OnClose.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class CharacterPosePopupParts : MonoBehaviour
    {
        [SerializeField]
        private RectTransform characterParent;

        private CharacterPoseParts characterPoseParts;

        public void Initialize(CharacterPoseInfo info)
        {
            characterPoseParts = CharacterPoseParts.Create(characterParent, ScreenManager.CurrentScreen.CacheKey, Vector3.zero);
            characterPoseParts.Show(info);

            // Half the pose's real height is added to the y offset before scaling. With RealHeight
            // 400, PoseOffset (10, 20) and DetailScale 1.5, the position is (-15, -330).
            var poseOffsetY = characterPoseParts.RealHeight * 0.5f;
            characterPoseParts.transform.localPosition = new Vector2(-info.PoseOffset.x * info.DetailScale, - (info.PoseOffset.y + poseOffsetY) *info.DetailScale);
            characterPoseParts.transform.localScale = new Vector3(info.DetailScale, info.DetailScale, 1.0f);
        }

        public void OnClose()
        {
            characterPoseParts.Clear();
            ResourceManager.ReturnRecyclePool(characterPoseParts.gameObject);
            characterPoseParts = null;
        }
    }
}
