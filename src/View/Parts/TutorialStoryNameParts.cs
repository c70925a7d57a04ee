/*
 * Name entry panel for the story. Initialize sizes the text area and the panel to fit the
 * explanatory text, stores a save action and a close action, and binds the button. A click hands
 * the close action to the save action, so the save action decides when the panel closes. The
 * entered names are read directly from the two inputs.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Product.UI.Component;

namespace Product.View.Parts
{
    public class TutorialStoryNameParts : MonoBehaviour
    {
        [SerializeField]
        private BasicInput firstNameInput;
        [SerializeField]
        private BasicInput lastNameInput;
        [SerializeField]
        private RectTransform flexibleTextParent;
        [SerializeField]
        private BasicText flexibleText;
        [SerializeField]
        private BasicButton button;

        private Action<Action> saveAction;
        private Action closeAction;

        public string FirstName { get { return firstNameInput.text; } }

        public string LastName { get { return lastNameInput.text; } }

        /// <summary>
        /// Panel height is the text area height plus 76; for example, an area 200 high gives 276.
        /// </summary>
        public float Height { get { return flexibleTextParent.rect.height + 76; } }

        public void Initialize(Action<Action> saveAction, Action closeAction)
        {
            // The text area height is the text's preferred height plus 170; for example, 130 gives
            // 300. The panel's height is then derived from this area through Height.
            flexibleTextParent.sizeDelta = new Vector2(flexibleTextParent.sizeDelta.x, flexibleText.preferredHeight + 170);

            var rect = transform as RectTransform;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, Height);

            this.saveAction = saveAction;
            this.closeAction = closeAction;

            // Existing listeners are removed first, so repeated Initialize calls do not stack
            // click handlers.
            button.ClickHandler.RemoveAllListeners();
            button.ClickHandler.AddListener(ButtonClick);
        }

        private void ButtonClick()
        {
            saveAction.SafeInvoke(closeAction);
        }
    }
}
