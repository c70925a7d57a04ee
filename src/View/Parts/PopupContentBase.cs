/*
 * The base for every popup body. It supplies default layout, colour, title and two-slot button
 * settings, which subclasses override. The host calls Create to build a PopupContentBaseParts,
 * then Initialize, which lets those parts load the prefab at ContentPath and returns it as
 * contentObj. Subclass Initialize overrides must call base first before reading components from
 * contentObj. OnClosed disposes the base parts, so overrides call base and do their own cleanup
 * around it.
 */
using UnityEngine;

using Product.UI.Component;

namespace Product.View.Parts
{
    public abstract class PopupContentBase : IPopup
    {
        /// <summary>
        /// Created in Create and disposed in OnClosed. Subclasses call UpdateView on it to redraw
        /// after changing state.
        /// </summary>
        protected PopupContentBaseParts contentBaseParts;
        /// <summary>
        /// The loaded content prefab instance. It is null until Initialize has run.
        /// </summary>
        protected GameObject contentObj;

        public virtual float ParentWidth { get { return 544.0f; } }
        public virtual Vector2 Size { get { return new Vector2(544f, 100f); } }
        public virtual RectOffset Padding { get { return new RectOffset(0, 0, 20, 20); } }
        public virtual float Spaceing { get { return 20f; } }

        public virtual PopupContentColor Color { get { return PopupContentColor.Red; } }
        public virtual string TitleKey { get { return string.Empty; } }
        /// <summary>
        /// Two slots, one per button. Index 0 pairs with OnButton1Click and index 1 with
        /// OnButton2Click, in the way the subclasses use them. The default entries are the enum's
        /// default value.
        /// </summary>
        public virtual PopupContentButton[] ButtonTypes { get { return new PopupContentButton[2]; } }
        public virtual PopupContentButtonSize[] ButtonSizeTypes { get { return new PopupContentButtonSize[] { PopupContentButtonSize.Normal, PopupContentButtonSize.Normal }; } }
        public virtual string[] ButtonTexts { get { return new string[] { string.Empty, string.Empty }; } }
        public virtual ButtonSoundType[] ButtonSoundTypes { get { return new ButtonSoundType[2]; } }

        public virtual bool[] ButtonIsEnabled { get { return new bool[] { true, true }; } }
        /// <summary>
        /// Both false by default, so no button is drawn grayed.
        /// </summary>
        public virtual bool[] ButtonIsGray { get { return new bool[2]; } }

        /// <summary>
        /// False for the default empty TitleKey, and also for null.
        /// </summary>
        public bool HasTitle { get { return !string.IsNullOrEmpty(TitleKey); } }
        /// <summary>
        /// True if at least one slot is not None. A popup whose slots are all None reports no
        /// buttons.
        /// </summary>
        public bool HasButton { get { return ButtonTypes.Any(t => t != PopupContentButton.None); } }

        public virtual string ContentPath { get { return string.Empty; } }
        public virtual ResourceCacheKey ContentCacheKey
        {
            get
            {
                // Uses the current screen's cache key, or Common when no screen is active.
                return ScreenManager.CurrentScreen == null ? ResourceCacheKey.Common : ScreenManager.CurrentScreen.CacheKey;
            }
        }

        public virtual bool IsUseCustomFont { get { return true; } }

        public virtual GameObject Create()
        {
            // Must run before Initialize, which calls into the parts created here.
            contentBaseParts = PopupContentBaseParts.Create();
            return contentBaseParts.gameObject;
        }

        public virtual void Initialize(BasePopupParts parts)
        {
            // The base parts receive this popup so that they can read its settings. They return
            // the content object that subclasses query for components.
            contentObj = contentBaseParts.Initialize(this);
        }

        public virtual void OnOpen()
        {
        }

        public virtual void OnOpened()
        {
        }

        public virtual void OnClose()
        {
        }

        public virtual void OnClosed()
        {
            // The only cleanup done here. Overrides that skip base.OnClosed leave the base parts
            // undisposed.
            contentBaseParts.Dispose();
        }

        public virtual void OnButton1Click()
        {
        }

        public virtual void OnButton2Click()
        {
        }
    }
}
