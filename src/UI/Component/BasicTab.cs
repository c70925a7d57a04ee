/*
 * Tab group in which buttons, their texts and pages are parallel arrays indexed by tab number.
 * Awake runs Initialize, which wires each button's click to a non-forced SetActive, grays every
 * button, hides matching pages and then forces the serialized starting tab on. SetActive reverts
 * the previous tab's button, text style and page before showing the new one, stores the index and
 * fires onChangePage. Selecting the current tab again only fires onCurrentPage.
 */
using UnityEngine;

namespace Product.UI.Component
{
    /// <summary>
    /// 버튼을 선택하면 배경의 스프라이트와 텍스트의 폰트 색상이 바뀌는 타입의 탭
    /// </summary>
    public class BasicTab : MonoBehaviour
    {
        [SerializeField]
        protected BasicButton[] buttons;
        [SerializeField]
        protected BasicText[] buttonsText;
        [SerializeField]
        protected GameObject[] pages;
        public int CurrentActive
        {
            get
            {
                return this.currentActive;
            }
        }
        public BasicButton[] Buttons
        {
            get
            {
                return this.buttons;
            }
        }

        [SerializeField]
        protected int currentActive;
        /// <summary>
        /// Active and inactive text looks used by SetActive; a subclass can override them in its
        /// own Awake before base.Awake runs Initialize.
        /// </summary>
        protected FontColorType activeColorType = FontColorType.Red;
        protected FontEffectType activeEffectType;
        protected FontColorType disactiveColorType;
        protected FontEffectType disactiveEffectType = FontEffectType.Shadow;

        [SerializeField]
        protected OnChangePage onChangePage;
        public OnChangePage ChangePageHandler
        {
            get
            {
                return this.onChangePage;
            }
        }
        [SerializeField]
        protected OnCurrentPage onCurrentPage;
        public OnCurrentPage CurrentPageHandler
        {
            get
            {
                return this.onCurrentPage;
            }
        }
        [SerializeField]
        protected TabChangeValidate onValidate;

        protected virtual void Awake()
        {
            this.Initialize();
        }

        /// <summary>
        /// 페이지, UI 변경을 강제로 한다.
        /// </summary>
        public virtual void SetActive(int index, bool force)
        {
            // 현재 탭과 같은 탭이면
            // 아무 변화 없이 종료
            if (!force && this.currentActive == index)
            {
                this.onCurrentPage.SafeInvoke();
                return;
            }
            // onValidate is consulted only when it reports IsValid, and a false result cancels the
            // switch with no visual change. Forced calls skip both this veto and the same-tab
            // shortcut.
            if (!force && this.onValidate.IsValid && !this.onValidate.Invoke(index))
            {
                return;
            }

            // 페이지 전환
            if (this.buttons != null && 0 <= this.currentActive && this.currentActive < this.buttons.Length && this.buttons[this.currentActive] != null)
            {
                // Each array is bounds-checked on its own, so the arrays may differ in length and
                // an index such as -1 just skips that part. The old tab is reverted before the new
                // one is applied, so when both are the same index under force, the tab ends up
                // active.
                this.buttons[this.currentActive].IsGray = true;
            }
            if (this.buttons != null && 0 <= index && index < this.buttons.Length && this.buttons[index] != null)
            {
                this.buttons[index].IsGray = false;
            }

            if (this.buttonsText != null && 0 <= this.currentActive && this.currentActive < this.buttonsText.Length && this.buttonsText[this.currentActive] != null)
            {
                this.buttonsText[this.currentActive].ColorType = this.disactiveColorType;
                this.buttonsText[this.currentActive].EffectType = this.disactiveEffectType;
            }
            if (this.buttonsText != null && 0 <= index && index < this.buttonsText.Length && this.buttonsText[index] != null)
            {
                this.buttonsText[index].ColorType = this.activeColorType;
                this.buttonsText[index].EffectType = this.activeEffectType;
            }

            if (this.pages != null && 0 <= this.currentActive && this.currentActive < this.pages.Length && this.pages[this.currentActive] != null)
            {
                this.pages[this.currentActive].SetActive(false);
            }
            if (this.pages != null && 0 <= index && index < this.pages.Length && this.pages[index] != null)
            {
                this.pages[index].SetActive(true);
            }

            // Updated only after the old tab's visuals were reverted, because those steps read
            // currentActive as the previous tab.
            this.currentActive = index;

            // 이벤트 호출
            this.onChangePage.SafeInvoke(index);
        }
        protected virtual void Initialize()
        {
            // 버튼에 클릭 이벤트를 등록
            for (int i = 0; i < this.buttons.Length; i++)
            {
                if (this.buttons[i] == null)
                {
                    continue;
                }
                // Copied per iteration so each listener captures its own index; the for loop
                // variable is shared across iterations.
                var nowIndex = i;
                this.buttons[i].ClickHandler.AddListener(() =>
                {
                    SetActive(nowIndex, false);
                });
                // Every button starts gray and every matching page hidden, so only the tab turned
                // on below is shown.
                this.buttons[i].IsGray = true;

                // 모든 페이지를 비활성화(하위에 있을 수 있는 PageInOut때문에)
                if (this.pages != null && i < this.pages.Length && this.pages[i] != null)
                {
                    this.pages[i].SetActive(false);
                }
            }

            // Forced so the serialized starting tab is applied even though currentActive already
            // equals it.
            SetActive(this.currentActive, true);
        }
    }
}
