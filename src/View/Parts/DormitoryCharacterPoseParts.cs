/*
 * Shows a character pose with two hit areas over it, and forwards the pose button's click and long
 * tap to actions given at setup. Create loads the prefab under the given parent with unit scale,
 * no rotation and the given local position. Initialize then draws the pose through the base class
 * and sizes the hit areas from the image rects it laid out. Because of this, base.Show must run
 * before those measurements are taken.
 */
using UnityEngine;
using System;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class DormitoryCharacterPoseParts : CharacterPoseParts
    {
        [SerializeField]
        private RectTransform poseButtonTransform;
        [SerializeField]
        private RectTransform faceButtonTransform;
        [SerializeField]
        private BasicButton poseButton;

        // The editor wired the pose button's click and long tap to OnClick and OnLongTap.
        void Awake() { poseButton.ClickHandler.AddListener(OnClick); poseButton.LongTapHandler.AddListener(OnLongTap); }

        private Action onClickAction;
        private Action onLongTapAction;

        public static DormitoryCharacterPoseParts Create(RectTransform parent, ResourceCacheKey cacheKey, Vector3 pos)
        {
            var obj = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryCharacterPoseParts", cacheKey);

            var objTransform = obj.transform;
            objTransform.SetParent(parent);
            objTransform.localScale = Vector3.one;
            objTransform.localRotation = Quaternion.identity;
            objTransform.localPosition = pos;

            return obj.GetComponent<DormitoryCharacterPoseParts>();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(CharacterPoseInfo info, Action onClick, Action onLongTap)
        {
            this.onClickAction = onClick;
            this.onLongTapAction = onLongTap;

            base.Show(info);

            var poseSouce = this.PoseImageTransform.sizeDelta;
            // The pose hit area is twice the image width and the same height, at the image's local
            // position. For example, a 100x200 image gives a 200x200 area.
            this.poseButtonTransform.sizeDelta = new Vector2(poseSouce.x * 2, poseSouce.y);
            this.poseButtonTransform.localPosition = PoseImageTransform.localPosition;

            var faceSource = this.FaceImageTransform.sizeDelta;
            // The face hit area doubles both sides and is raised by half the face height. For
            // example, a 40x40 face gives an 80x80 area moved up by 20.
            this.faceButtonTransform.sizeDelta = (faceSource) * 2;

            var pos = FaceImageTransform.localPosition;
            pos.y += faceSource.y * 0.5f;

            this.faceButtonTransform.localPosition = pos;
        }

        public void OnClick()
        {
            this.onClickAction.SafeInvoke();
        }

        public void OnLongTap()
        {
            this.onLongTapAction.SafeInvoke();
        }
    }
}
