/*
 * Tab group that also slides a highlight image under the selected button. SetToPos converts the
 * button's world position into the highlight parent's local space, then either snaps there or
 * starts a 0.35 s move that Update advances each frame. Awake sets the text looks before base
 * Awake runs Initialize, and OnEnable snaps the highlight again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    /// <summary>
    /// 버튼을 선택하면 배경 스프라이트가 버튼의 위치로 부드럽게 움직이는 타입의 탭
    /// </summary>
    public class SubTab : BasicTab
    {
        [SerializeField]
        private Image activeBackground;
        private Vector3 toPos;
        /// <summary>
        /// Starting at TotalMoveTime means no move is in progress.
        /// </summary>
        private float elapsedTime = TotalMoveTime;
        const float TotalMoveTime = 0.35f;

        protected override void Awake()
        {
            // 활성 텍스트 시각 타입 설정
            this.activeColorType = FontColorType.White;
            this.activeEffectType = FontEffectType.None;
            this.disactiveColorType = FontColorType.Black;
            this.disactiveEffectType = FontEffectType.None;

            // Gives toPos the highlight's own position as a fallback for a tab without a button.
            // This must precede base.Awake, which reaches SetToPos through Initialize.
            this.toPos = this.activeBackground.transform.localPosition;
            base.Awake();
        }

        private void OnEnable()
        {
            SetToPos(this.currentActive, true);
        }

        private void Update()
        {
            // 완료
            if (elapsedTime == TotalMoveTime)
            {
                // The exact comparison holds because elapsedTime only reaches TotalMoveTime by
                // direct assignment or by the Mathf.Min clamp.
                return;
            }
            // A move whose target is already reached ends at once.
            if (this.activeBackground.transform.localPosition == this.toPos)
            {
                elapsedTime = TotalMoveTime;
                return;
            }

            this.elapsedTime = Mathf.Min(this.elapsedTime + Time.deltaTime, TotalMoveTime);
            // Lerps from the current position with a growing fraction, so the motion eases out,
            // and the fraction reaches 1 by 0.35 s, landing exactly on toPos.
            this.activeBackground.transform.localPosition = Vector3.Lerp(this.activeBackground.transform.localPosition, this.toPos, this.elapsedTime / TotalMoveTime);
        }


        public override void SetActive(int index, bool force)
        {
            base.SetActive(index, force);
            // Uses currentActive rather than index, so a vetoed or repeated selection keeps the
            // highlight on the current tab. A non-forced call animates instead of snapping.
            SetToPos(currentActive, force);
        }

        protected override void Initialize()
        {
            base.Initialize();

            SetToPos(this.currentActive, true);
        }

        private void SetToPos(int index, bool immediately)
        {
            // With no button at this index, toPos keeps its previous value.
            if (this.buttons != null && 0 <= index && index < this.buttons.Length && this.buttons[index] != null)
            {
                // 월드 좌표계 => 로컬 좌표계
                this.toPos = this.activeBackground.transform.parent.InverseTransformPoint(this.buttons[index].transform.position);
            }

            if (immediately)
            {
                this.activeBackground.transform.localPosition = this.toPos;
                this.elapsedTime = TotalMoveTime;
            }
            else
            {
                this.elapsedTime = 0f;
            }
        }
    }
}
