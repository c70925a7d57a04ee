using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Product.UI.Component
{
    /// <summary>
    /// <para>ปรับปรุงจาก Unity의 Slider.cs</para>
    /// <para>- 버튼 트랜지션 지원 및 UI이미지 Dim 처리를 기능 지원</para>
    /// <para>- 드래그 무시 기능 지원(스크롤에 사용)</para>
    /// <para>- Step기능 지원</para>
    /// </summary>
    [DisallowMultipleComponent]
    public class BasicSlider : Slider
    {
        /// <summary>
        /// Optional; when null the slider only skips the press and release feedback.
        /// </summary>
        [SerializeField]
        private BaseButtonTransition buttonTransition;
        /// <summary>
        /// Zero or less turns stepping off and leaves the value continuous.
        /// </summary>
        [SerializeField]
        private float stepSizeValue; // Step 사이즈
        [SerializeField]
        private bool isIgnoreDrag; // 드래그 무시
        /// <summary>
        /// Remainder between the last full step and maxValue; zero when maxValue is an exact
        /// multiple of the step.
        /// </summary>
        private float lastStepValue;

        protected override void Awake()
        {
            this.interactable = true;
            this.transition = Transition.None;
            // Example: maxValue 10 and step 3 give 10 - 3 * 3 = 1, so the last stretch is one unit
            // long.
            if (stepSizeValue > 0f)
            {
                // 최대값을 step Size으로 나눠 나머지을 구한 후 최대값에서 뺀다
                lastStepValue = maxValue - Mathf.FloorToInt(maxValue / stepSizeValue) * stepSizeValue;
            }
            base.Awake();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // With drag ignored, press, release and drag all return early, so the pointer never
            // moves the value and a parent scroll view gets the gesture.
            if (this.isIgnoreDrag)
            {
                return;
            }
            if (this.buttonTransition != null)
            {
                this.buttonTransition.Down();
            }
            base.OnPointerDown(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (this.isIgnoreDrag)
            {
                return;
            }
            if (this.buttonTransition != null)
            {
                buttonTransition.Up();
            }
            base.OnPointerUp(eventData);
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (this.isIgnoreDrag)
            {
                return;
            }
            base.OnDrag(eventData);
        }

        /// <summary>
        /// Every value change goes through here, including ones set from code, so snapping applies
        /// to both.
        /// </summary>
        protected override void Set(float input, bool sendCallback)
        {
            if (stepSizeValue > 0f)
            {
                // step에 따른 값 계산
                // lastStep가 존재하면 더 추가하며 소수점을 맞춤
                float calcInput = Mathf.RoundToInt(input / stepSizeValue);
                // True only when input lies inside the short last stretch, where rounding to a
                // whole step would not reach maxValue.
                if (lastStepValue > 0f && lastStepValue > this.maxValue - input)
                {
                    // Adds one more step when input is past the middle of the remainder. Example:
                    // step 3, max 10, remainder 1, input 9.6 gives 3 + 1 = 4 steps, so 12 goes to
                    // the base Set.
                    calcInput += Mathf.RoundToInt((lastStepValue - this.maxValue + input) / lastStepValue);
                }
                // The result can pass maxValue; the base Set clamps it into range.
                input = calcInput * stepSizeValue;
            }
            base.Set(input, sendCallback);
        }
    }
}
