/*
 * Shows the story backlog as a popup over the current screen. Create adds the popup, stores the
 * commands and opens it. Open sizes and fills the list, then fades the background and content in
 * over half a second and raises the popup count. Close fades both out and lowers the count; once
 * the fade ends it returns the object to the recycle pool unless it is already destroyed. Rows
 * come from a nested provider that takes one row per index from the resource cache.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class StoryLogParts : BasePopupParts
    {
        [SerializeField]
        private BasicFixedSizeList list = null;
        [SerializeField]
        private BasicButton closeButton = null;

        // The editor wired the close button to Close.
        void Awake() { closeButton.ClickHandler.AddListener(Close); }

        private StorySerifCommand[] infos;

        public static StoryLogParts Create(StorySerifCommand[] infos)
        {
            var parts = ScreenManager.AddParts<StoryLogParts>(ScreenRoot.Popup, "Parts/Story/LogParts", ScreenManager.CurrentScreen.CacheKey);
            // infos must be set before Open runs, because InitializeAnimation reads its length to
            // size and fill the list.
            parts.infos = infos;
            parts.backgroundAlpha = 0.5f;
            parts.Open();
            return parts;
        }

        public override void Open()
        {
            DestroyTweens();
            InitializeAnimation();
            var collectionConfig = new GoTweenCollectionConfig()
                .setId(animationId)
                .onComplete(_ =>
                {
                    DestroyTweens();
                    OnOpened();
                });
            tween = new GoTweenFlow(collectionConfig)
                .insert(0f, background.FadeFromTo(0f, backgroundAlpha, 0.5f))
                .insert(0f, contentRoot.FadeFromTo(0f, 1f, 0.5f));
            tween.play();
            // The popup count goes up when the open fade starts, not when it ends; Close lowers it
            // right away in the same way.
            SceneManager.IncrementPopupCount();
        }

        public override void Close()
        {
            DestroyTweens();
            var collectionConfig = new GoTweenCollectionConfig()
                .setId(animationId)
                .onComplete(_ =>
                {
                    DestroyTweens();
                    OnClosed();
                    if (isAlreadyDestroy == false)
                    {
                        ResourceManager.ReturnRecyclePool(gameObject);
                    }
                });
            tween = new GoTweenFlow(collectionConfig)
                .insert(0f, background.FadeFromTo(backgroundAlpha, 0f, 0.5f))
                .insert(0f, contentRoot.FadeFromTo(1f, 0f, 0.5f));
            tween.play();
            SceneManager.DecrementPopupCount();
        }

        protected override void InitializeAnimation()
        {
            background.color = new Color(0f, 0f, 0f, 0f);
            contentRoot.alpha = 0f;
            var rectTransform = list.transform as RectTransform;
            var offset = rectTransform.offsetMax;
            // The value is 240 per entry plus 70, minus the reference height, capped at 0. With 3
            // entries the sum is 790, so offsetMax.y becomes min(0, 790 - height): a short log
            // lowers the list's top edge, and a long one leaves it at 0.
            offset.y = Mathf.Min(0, 100 + 240 * infos.Length - 30 - ViewConst.ReferenceResolution.y);
            rectTransform.offsetMax = offset;
            list.Provider = new CellProvider(infos);
            list.Populate(infos.Length - 1);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Empties the list after the base close handling, before Close returns the object to
            // the pool.
            list.Clear();
        }

        private class CellProvider : ICellProvider
        {
            public int Len { get; private set; }
            public Vector2 Size { get; private set; }

            private StorySerifCommand[] infos;

            public CellProvider(StorySerifCommand[] infos)
            {
                // Every row gets the same fixed cell size, 597 wide by 210 tall.
                Size = new Vector2(597f, 210f);
                Len = infos.Length;
                this.infos = infos;
            }

            public RectTransform GetCell(int index)
            {
                // An index outside the array gives null instead of throwing.
                if (index < 0 || Len <= index)
                    return null;
                // Each call takes a row from the resource cache; ReturnCell hands rows back to the
                // recycle pool.
                var go = ResourceManager.GetSync<GameObject>("Parts/Story/LogInfoParts", ScreenManager.CurrentScreen.CacheKey);
                var parts = go.GetComponent<StoryLogInfoParts>();
                parts.Initialize(infos[index]);
                return parts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
