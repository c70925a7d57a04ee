/*
 * Mesh modifier that reveals or shakes the characters of a BasicText over time. Play captures the
 * text length and computes the total duration. Update advances elapsed time, recomputes how many
 * characters are shown and the fraction of the next one, marks the text dirty, and fires OnEnd
 * when all are shown. ModifyMesh passes Progress and PerProgress to the vertex animation chosen
 * from animType. Enabling or disabling resets the counters to a state that reads as ended, so
 * nothing animates until Play is called.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Product.UI.Component
{
    [System.Serializable]
    public class OnAnimationEnd : UnityEvent<NovelEffect>
    {
    }

    public class NovelEffect : BaseMeshEffect
    {
        [SerializeField]
        private BasicText target;
        [SerializeField]
        private NovelAnimationType animType;
        [SerializeField, Range(0, 10)]
        private float appearanceSpeed = 1f; // 출력 간격
        [SerializeField, Range(0, 1f)]
        private float fadeFrom = 1f; // 애니메이션 시작 시점
        [SerializeField, Range(0, 100)]
        private float shakeArea = 1f; // 떨리는 범위
        [SerializeField]
        private OnAnimationEnd onEnd = new OnAnimationEnd();

        private float totalAnimationTime; // 총 출력해야하는 시간 = appearanceSpeed * totalTextLength
        private float elapsedTime;
        private int totalTextLength;
        private int currentAppearanceLength; // 실제 출력되는 0~totalLength

        // 전체 진행율(0~1f)
        public float Progress { get; private set; }
        // 알파치 진행율(0~1f)
        public float PerProgress { get; private set; }
        // 출력 기다림이 애니메이션 종료 조건이 아닌 타입인 경우는 onEnd가 호출이 안된다.
        public OnAnimationEnd OnEnd
        {
            get => this.onEnd;
        }

        public NovelAnimationType AnimationType
        {
            get => this.animType;
            set
            {
                if (this.animType == value)
                {
                    return;
                }
                this.animType = value;
                UpdateAnimation();
            }
        }
        public float AppearanceSpeed
        {
            get => this.appearanceSpeed;
            set
            {
                // 변화가 없으면 아무 것도 안함
                if (Mathf.Abs(this.appearanceSpeed - value) <= float.Epsilon)
                {
                    return;
                }
                this.appearanceSpeed = value;
            }
        }

        /// <summary>
        /// Built by UpdateAnimation from animType; null for None, which makes ModifyMesh a no-op.
        /// </summary>
        ITextVertexAnimation vertexAnimation;

        // 유효한 검사
        public bool IsValid
        {
            get
            {
                // RandomShake may run with zero speed, but the typewriter types need a positive
                // speed because it is the time per character.
                return this.target != null && this.animType != NovelAnimationType.None
                    && (this.animType == NovelAnimationType.RandomShake || this.appearanceSpeed > 0);
            }
        }
        // 출력 끝 검사
        public bool IsEnd
        {
            // Also true after a reset, when both counts are 0, which is what stops Update and
            // ModifyMesh.
            get => this.totalTextLength <= this.currentAppearanceLength;
        }
        // 출력 기다림이 애니메이션 종료 조건이 아닌 타입인가?
        public bool IsEternal
        {
            get
            {
                // Such a shake never advances currentAppearanceLength, so after Play with
                // non-empty text IsEnd stays false and Update dirties the text every frame.
                return this.animType == NovelAnimationType.RandomShake && this.appearanceSpeed <= 0;
            }
        }

        /// <summary>
        /// Added before truncation so a quotient landing just under a whole number, e.g. 2.9999999,
        /// still counts as 3 characters.
        /// </summary>
        const float Epsilon = 0.000001f;

        protected override void Awake()
        {
            base.Awake();
            if (this.target == null)
            {
                this.target = GetComponent<BasicText>();
            }
            // shakeArea and fadeFrom are copied into the animation object only when it is built
            // here or through the AnimationType setter.
            UpdateAnimation();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Initialize();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Initialize();
        }

        protected virtual void Update()
        {
            if (this.IsEnd || !this.IsValid)
            {
                return;
            }

            this.elapsedTime += Time.deltaTime;

            // Clamped so Progress tops out at exactly 1.
            if (this.elapsedTime > this.totalAnimationTime)
            {
                this.elapsedTime = this.totalAnimationTime;
            }

            CalcUpdateProgress();
            target.SetAllDirty();

            if (this.IsEnd)
            {
                // Fires on the frame the last character counts as shown. Later Updates return
                // early and ModifyMesh stops altering the mesh, so the pending rebuild shows the
                // full text and OnEnd fires once per Play.
                this.onEnd.SafeInvoke(this);
            }
        }
        protected virtual void CalcUpdateProgress()
        {
            if (IsEternal)
            {
                return;
            }
            var calc = 0f;
            switch (this.animType)
            {
                case NovelAnimationType.RandomShake:
                    // Shake spreads its total time evenly over the characters, e.g. 2 s over 8
                    // characters gives 0.25 s each. At 0.6 s, calc is 2.4, so 2 characters count
                    // as shown and PerProgress is 0.4.
                    var perAnimationTime = this.totalAnimationTime / this.totalTextLength;
                    calc = this.elapsedTime / perAnimationTime + Epsilon;
                    this.currentAppearanceLength = (int)calc;
                    this.Progress = this.elapsedTime / this.totalAnimationTime;
                    this.PerProgress = calc - this.currentAppearanceLength;
                    break;
                case NovelAnimationType.TypeWriter:
                case NovelAnimationType.TypeWriterFade:
                    // For the typewriter types appearanceSpeed is the time per character, e.g.
                    // 0.05 s. At 0.12 s, calc is 2.4, giving 2 shown characters and PerProgress
                    // 0.4 for the third.
                    calc = this.elapsedTime / this.appearanceSpeed + Epsilon;
                    this.currentAppearanceLength = (int)calc;
                    this.Progress = this.elapsedTime / this.totalAnimationTime;
                    this.PerProgress = calc - this.currentAppearanceLength;
                    break;
            }
        }
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!this.IsActive() || this.vertexAnimation == null || this.IsEnd)
            {
                return;
            }
            // When text overflows its rect, the length and total time shrink to the visible count
            // so the animation can still reach its end.
            if (this.target.VisibleTextLength != this.target.text.Length)
            {
                // 출력되는 텍스트의 길이와 다르고 출력되지 않은 텍스트가 존재하는 문제
                MyLogger.LogError($"text data is overflow !!!\ntext length:{this.target.text.Length}, visible:{this.target.VisibleTextLength}", this);
                this.totalTextLength = this.target.VisibleTextLength;
                this.totalAnimationTime = CalcTotalTime();
            }
            // The animation treats this count as the size of one copy of the text in the vertex
            // stream.
            this.vertexAnimation.TotalCharCount = this.target.VisibleTextLength;
            this.vertexAnimation.ApplyAnimation(vh, this.Progress, PerProgress);
        }

        public void Play()
        {
            // An invalid setup is reset instead, which reads as ended, so the text is shown
            // without animation.
            if (!this.IsValid)
            {
                Initialize();
                return;
            }
            // Uses the text as it stands now; BasicText calls Play after assigning its text in
            // UpdateView.
            this.totalTextLength = this.target.text.Length;
            this.currentAppearanceLength = 0;
            this.totalAnimationTime = CalcTotalTime();
            this.elapsedTime = 0f;
            this.Progress = 0f;
            this.PerProgress = 0f;
        }
        public void Stop()
        {
            Initialize();

            if (this.target != null)
            {
                this.target.SetAllDirty();
            }
        }
        protected virtual void Initialize()
        {
            this.totalTextLength = 0;
            this.currentAppearanceLength = 0;
            this.totalAnimationTime = 0;
            this.elapsedTime = 0;
            this.Progress = 0;
            this.PerProgress = 0;
        }

        protected virtual void UpdateAnimation()
        {
            switch (this.animType)
            {
                case NovelAnimationType.None:
                    this.vertexAnimation = null;
                    break;
                case NovelAnimationType.RandomShake:
                    this.vertexAnimation = new RandomShakeAnimation(this.shakeArea);
                    break;
                case NovelAnimationType.TypeWriter:
                    this.vertexAnimation = new TypeWriterAnimation();
                    break;
                case NovelAnimationType.TypeWriterFade:
                    this.vertexAnimation = new TypeWriterFadeAnimation(this.fadeFrom);
                    break;
                default:
                    throw new System.Exception("unknown type : " + this.animType);
            }
        }
        protected virtual float CalcTotalTime()
        {
            switch (this.animType)
            {
                case NovelAnimationType.None:
                case NovelAnimationType.RandomShake:
                    // For shake the speed is the whole duration regardless of length. The
                    // typewriter types scale it by the character count, e.g. 0.05 s × 20 = 1 s.
                    // Unknown types throw here, as in UpdateAnimation.
                    return this.appearanceSpeed;
                case NovelAnimationType.TypeWriter:
                case NovelAnimationType.TypeWriterFade:
                    return this.appearanceSpeed * this.totalTextLength;
                default:
                    throw new System.Exception("unknown type : " + this.animType);
            }
        }
    }
}
