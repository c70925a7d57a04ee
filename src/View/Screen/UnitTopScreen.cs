/*
 * Serves as a hub screen whose buttons open the unit list, sell, strengthen and deck-edit screens.
 * Awake attaches one handler per button. Each handler pushes a follow-on screen into the Content
 * root, passing a boolean that separates the yokai variant from the student variant. Before
 * activation it adds the unit background texture under this screen's cache key. The nested
 * Preloader starts two texture loads and reports Done once both completion callbacks have fired.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Screen
{
    public class UnitTopScreen : BaseScreen
    {
        /// <summary>
        /// Each field must be assigned in the Inspector, since Awake dereferences every one and
        /// would throw on a missing reference.
        /// </summary>
        [SerializeField] private Product.UI.Component.BasicButton studentListButton, yokaiListButton, studentSellButton, yokaiSellButton, studentStrengthenButton, yokaiStrengthenButton, questDeckEditButton;

        public UnitTopScreen()
        {
        }

        void Awake()
        {
            // The editor wired each button to its OnClick handler.
            studentListButton.ClickHandler.AddListener(OnClickStudentList); yokaiListButton.ClickHandler.AddListener(OnClickYokaiList);
            studentSellButton.ClickHandler.AddListener(OnClickStudentSell); yokaiSellButton.ClickHandler.AddListener(OnClickYokaiSell);
            studentStrengthenButton.ClickHandler.AddListener(OnClickStudentStrengthen); yokaiStrengthenButton.ClickHandler.AddListener(OnClickYokaiStrengthen);
            questDeckEditButton.ClickHandler.AddListener(OnClickQuestDeckEdit);
        }

        /// <summary>
        /// Uses the same resource name that Preloader loads, so the texture is expected to be
        /// cached by the time the screen activates.
        /// </summary>
        public override void OnPreactive()
        {
            ScreenManager.AddBackground("bg001|unit_bg", CacheKey);
        }

        public void OnClickQuestDeckEdit()
        {
            ScreenManager.AddScreen(
                ScreenRoot.Content,
                new DeckEditTopScreen.Preloader(false),
                "Screen/DeckEditTopScreen",
                ResourceCacheKey.Deck,
                null);
        }

        public void OnClickStudentStrengthen()
        {
            // Only the two strengthen handlers use AddScreenWithLoading; their first Preload
            // argument is false here and true in the yokai handler.
            ScreenManager.AddScreenWithLoading(
                ScreenRoot.Content,
                new UnitStrengthenScreen.Preload(false, false),
                "Screen/UnitStrengthenScreen",
                ResourceCacheKey.Unit,
                null);
        }

        public void OnClickStudentSell()
        {
            // Sell and list share UnitListScreen and differ only in ViewMode; the second argument
            // is false for student buttons and true for yokai buttons.
            ScreenManager.AddScreen(
                ScreenRoot.Content,
                new UnitListScreen.Preload(UnitListScreen.ViewMode.Sell, false),
                "Screen/UnitListScreen",
                ResourceCacheKey.Unit,
                null);
        }

        public void OnClickStudentList()
        {
            ScreenManager.AddScreen(
                ScreenRoot.Content,
                new UnitListScreen.Preload(UnitListScreen.ViewMode.Simple, false),
                "Screen/UnitListScreen",
                ResourceCacheKey.Unit,
                null);
        }

        public void OnClickYokaiStrengthen()
        {
            ScreenManager.AddScreenWithLoading(
                ScreenRoot.Content,
                new UnitStrengthenScreen.Preload(true, false),
                "Screen/UnitStrengthenScreen",
                ResourceCacheKey.Unit,
                null);
        }

        public void OnClickYokaiSell()
        {
            ScreenManager.AddScreen(
                ScreenRoot.Content,
                new UnitListScreen.Preload(UnitListScreen.ViewMode.Sell, true),
                "Screen/UnitListScreen",
                ResourceCacheKey.Unit,
                null);
        }

        public void OnClickYokaiList()
        {
            ScreenManager.AddScreen(
                ScreenRoot.Content,
                new UnitListScreen.Preload(UnitListScreen.ViewMode.Simple, true),
                "Screen/UnitListScreen",
                ResourceCacheKey.Unit,
                null);
        }

        public class Preloader : IPreload
        {
            /// <summary>
            /// Counts load callbacks that have fired so far.
            /// </summary>
            private int count;
            private int total;

            public Preloader()
            {
            }

            public bool Done
            {
                get
                {
                    // Before Load is called both fields are zero, so Done is already true. After
                    // Load with one callback fired, 1 versus 2 gives false.
                    return this.count == this.total;
                }
            }

            public void Load()
            {
                // Both fields are set before either load starts, so a callback that completes
                // immediately is still counted against the right total.
                this.count = 0;
                this.total = 2;
                // Loads go under this screen's key (UnitScene adds it with ResourceCacheKey.Unit);
                // on entering the scene no screen is current yet.
                ResourceManager.LoadAsync<Texture2D>("bg001|unit_bg", ResourceCacheKey.Unit, new System.Action<string>(_ =>
                    {
                        this.count++;
                    }));
                // Each completed load adds one, and Done turns true after both have reported.
                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ResourceCacheKey.Unit, new System.Action<string>(_ =>
                    {
                        this.count++;
                    }));
            }
        }
    }

}
