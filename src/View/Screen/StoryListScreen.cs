/*
 * Runs the story list screen. A top tab picks a main, character or event chapter list, and picking
 * a chapter swaps that list for an episode list whose cells open the story scene. The preloader bf
 * loads resources and carries a StoryListModel whose observable selections are the shared state.
 * Initialize adds handlers to those selections in OnPreactive and Reset removes them in
 * OnDisactive, so UI events only write to the model and the handlers rebuild the lists. Each list
 * is fed by a cell provider that takes parts from the resource cache and returns them to a recycle
 * pool.
 */
using UnityEngine;
using UnityEngine.UI;
using Product;
using Product.UI;
using Product.UI.Component;


using System;
using System.Linq;
using System.Collections.Generic;


using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;



namespace Product.View.Screen
{
	public class StoryListScreen : BaseScreen
	{

		/// <summary>
		/// Loads the resources the screen needs and builds the model from the first category and
		/// selected id. The screen reads Model and FirstEpisodeCategoryIsLetter back through
		/// Preload in OnPreactive and when a character chapter opens.
		/// </summary>
		public class bf : IPreload
		{

			public Model.StoryListModel Model { get; set; }
			/// <summary>
			/// Cleared after the first character chapter is opened, so it only affects that first
			/// opening.
			/// </summary>
			public bool FirstEpisodeCategoryIsLetter { get; set; }

			#region implemented abstract members of IPreload

			/// <summary>
			/// Done turns true when count reaches total; each load's completion callback adds one
			/// to count.
			/// </summary>
			public bool Done { get { return total == count; } }

			public void Load()
			{
				// Five fixed loads follow, so total starts at five and then grows by the model's
				// extra paths. For example, three paths from GetResourcePath make total 8.
				total = 5;
				count = 0;

				//載入共通聲音
				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, path => count++);

				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, path => count++);

				ResourceManager.LoadAsync("ui_story_list", ResourceCacheKey.StoryList, path => count++);
				ResourceManager.LoadAsync ("anim_new|newBadge", ResourceCacheKey.StoryList, path => count++);

				ResourceManager.LoadAsync<Texture2D> ("bg001|bg_blur", ResourceCacheKey.StoryList, path => count++);

				string[] resourcePath = Model.GetResourcePath();
				total += resourcePath.Length;
				// total was raised by the array length, so Done needs this callback to run once
				// for each path.
				ResourceManager.LoadAsync(resourcePath, ResourceCacheKey.StoryList, path => count++);
			}

			#endregion

			/// <summary>
			/// Progress counters for Load; both are reset on every Load call.
			/// </summary>
			private int total, count;

			public bf(Model.StoryCategory firstCategory, int firstSelectId, bool firstEpisodeCategoryIsLetter)
			{

				// The model is created here rather than in Load because Load asks it for its
				// resource paths.
				Model = new Model.StoryListModel (firstCategory, firstSelectId);
				FirstEpisodeCategoryIsLetter = firstEpisodeCategoryIsLetter;
			}
		}

		[SerializeField]
		BasicTab categoryTab;

		[SerializeField]
		MainChapterObject mainChapterObj;

		[SerializeField]
		CharaChapterObject charaChapterObj;

		[SerializeField]
		EventChapterObject eventChapterObj;

		[SerializeField]
		EpisodeObject episodeObj;

		[SerializeField]
		NewBadgeObject newBadgeObj;

		/// <summary>
		/// Taken from the preloader in OnPreactive; the tab handlers ignore clicks until it is set.
		/// </summary>
		Model.StoryListModel model;

		/// <summary>
		/// Lists that open near their end start at Len minus this value. For example, 10 chapters
		/// start at index 6, and 3 chapters start at 0 because of the Math.Max clamp.
		/// </summary>
		const int MaxListCountInFirstView = 4;

		void Awake()
		{
			// Tab changes only write a new value into the model; the model handlers registered in
			// Initialize redraw the lists.
			categoryTab.ChangePageHandler.AddListener(OnClickCategoryTab);
			charaChapterObj.Tab.ChangePageHandler.AddListener(OnClickCharacterChapterFilterTab);
			episodeObj.CharaEpisodeTab.ChangePageHandler.AddListener(OnClickCharacterEpisodeCategoryTab);
			// The editor wired the episode list's back button to BackToChaptorList.
			episodeObj.BackButton.ClickHandler.AddListener(BackToChaptorList);
		}

		/// <summary>
		/// -1 means there is no saved position, so lists use their default start. Otherwise it
		/// holds the row index saved by OnDisactive, which the next Populate call reuses.
		/// </summary>
		int lastListIndex = -1;

		/// <summary>
		/// Override this method to implement some process executed after start to preactive.
		/// </summary>
		public  override void OnPreactive()
		{
			base.OnPreactive();

			// Preload must be a bf here. Initialize needs model to be set because it registers
			// handlers on it.
			model = (Preload as bf).Model;
			Initialize();
			
			ScreenManager.AddBackground("bg001|bg_blur", CacheKey);

		}

		public override void OnActive()
		{
			base.OnActive();
			
			// Clears the saved position once the screen is active, so later rebuilds such as tab
			// switches or the back button use default starts.
			lastListIndex = -1;
		}

		/// <summary>
		/// Override this method to implement some process executed after start to diaactive.
		/// </summary>
		public  override void OnDisactive()
		{
			base.OnDisactive();

			// Saves the index of the list that is visible: the episode list when a chapter of the
			// current category is selected, otherwise that category's chapter list.
			switch (model.SelectedCategory.Value)
			{
				case StoryCategory.Main:
					lastListIndex = model.SelectedMainChaptor.Value != null ? episodeObj.List.CurrentIndex :  mainChapterObj.List.CurrentIndex;
					break;
				case StoryCategory.Chara:
					lastListIndex =  model.SelectedCharacterChaptor.Value != null ? episodeObj.List.CurrentIndex : charaChapterObj.List.CurrentIndex;
					break;
				case StoryCategory.Event:
					lastListIndex = model.SelectedEventChaptor.Value != null ? episodeObj.List.CurrentIndex : eventChapterObj.List.CurrentIndex;
					break;		
			}
			
			// Runs after the index is read, because Reset clears every list.
			Reset();
		}


		/// <summary>
		/// Only tabs 0 to 2 exist. The event tab is refused, with an alert, when the model has no
		/// event chapters.
		/// </summary>
		[AuthorizeAccess]
		bool OnValidateCategoryTab(int index)
		{
			if (index < 0 || 3 <= index)
			{
				return false;
			}

			Model.StoryCategory cate = Convert2Category(index);

			if (cate == Model.StoryCategory.Event)
			{
				bool isAreEvents = model.EventChapterList != null && model.EventChapterList.Length >  0;

				if (!isAreEvents)
				{
					Parts.PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOTHING_EVENT_STORY");
				}

				return isAreEvents;
			}

			return true;
		}

		public void OnClickCategoryTab(int index)
		{
			if (model == null)
			{
				return;
			}

			// Only writes the model; OnCategoryChange does the redraw through its registered
			// handler.
			model.SelectedCategory.Value = Convert2Category(index);
		}

	
		public void OnClickCharacterChapterFilterTab(int index)
		{
			if (model == null)
			{
				return;
			}

			// The redraw happens in OnCharacterFilterChange.
			model.SelectedCharacterFilter.Value = Convert2Filter(index);
		}


		public void OnClickCharacterEpisodeCategoryTab(int index)
		{
			if (model == null)
			{
				return;
			}

			model.SelectedCharacterEpisodeCategory.Value = Convert2CharacterEpisodeCategory(index);
		}


		public void OnClickMainChapterCell(StoryMainChapterInfo info)
		{
			// Null is ignored, which lets Initialize pass an empty previous selection through
			// without effect.
			if (info == null)
			{
				return;
			}

			model.SelectedMainChaptor.Value = info;
		}


		public void OnClickCharacterChapterCell(StoryCharacterChapterInfo info)
		{
			if (info == null)
			{
				return;
			}

			model.SelectedCharacterChaptor.Value = info;
		}

	

		public void OnClickEventChapterCell(StoryEventChapterInfo info)
		{
			if (info == null)
			{
				return;
			}

			model.SelectedEventChaptor.Value = info;
		}

		public void OnClickEpisodeCell(StoryEpisodeBaseInfo info)
		{
			if (info == null)
			{
				return;
			}

			// Stops the current music before leaving. Event episodes also pass their Kind; other
			// episodes pass only type, chapter id and index.
			SoundManager.StopCurrentBgm(false);

			Dictionary<string, object> param = null;
			if( info.EpisodeType == StoryEpisodeType.Event){
				StoryEventEpisodeInfo eei = info as StoryEventEpisodeInfo;
				param =  StoryScene.CreateSceneParam(eei.EpisodeType,eei.RelatedChapterID, eei.Index, eei.Kind);
			}else{
				param =  StoryScene.CreateSceneParam(info.EpisodeType,info.RelatedChapterID, info.Index);
			}
			SceneManager.MoveScene(SceneName.Story, param, showLoading: true);
		}

		public void BackToChaptorList()
		{
			// Rebuilds the current category's chapter list, which also clears every chapter
			// selection and hides the episode list.
			OnCategoryChange(model.SelectedCategory.Value);
		}

		#region Change Tab


		void Initialize()
		{
			// Handlers are registered before any value is written, so the writes below redraw the
			// screen.
			model.SelectedCategory.AddHandler(OnCategoryChange);
			model.SelectedMainChaptor.AddHandler(OnMainChapterChange);
			model.SelectedCharacterChaptor.AddHandler(OnCharacterChapterChange);
			model.SelectedCharacterFilter.AddHandler(OnCharacterFilterChange);
			model.SelectedCharacterEpisodeCategory.AddHandler(OnCharacterEpisodeCategoryChange);
			model.SelectedEventChaptor.AddHandler(OnEventChapterChange);

			newBadgeObj.InitTween(model);

		
			InitializeCategory(); //タブメニュー用、カテゴリボダン更新


			//サブウィンドウの表示内容が前のまま残す
			var preMainSelected = model.SelectedMainChaptor.Value;
			// The chapter selections are read before OnCategoryChange because it sets all three to
			// null.
			var preCharacterSelected = model.SelectedCharacterChaptor.Value;
			var preEventSelected = model.SelectedEventChaptor.Value;
			
			OnCategoryChange(model.SelectedCategory.Value); //一番上メニューを更新
			// Reapplies the saved selections. Null ones are skipped by the click handlers, so only
			// a chapter that was open before reopens its episode list.
			OnClickMainChapterCell (preMainSelected);
			OnClickCharacterChapterCell (preCharacterSelected);
			OnClickEventChapterCell (preEventSelected);
		}

		void InitializeCategory()
		{
			var index = Convert2TabIndex(model.SelectedCategory.Value);
			categoryTab.SetActive(index, false);
		}

		/// <summary>
		/// Reads the category from the model rather than from the argument. It first clears the
		/// episode view and nulls all chapter selections, and their handlers return early on null.
		/// It then shows and rebuilds only the chosen category's list.
		/// </summary>
		void OnCategoryChange(StoryCategory cate)
		{

			model.SelectedCharacterEpisodeCategory.Value = StoryCharacterEpisodeCategory.None;
			episodeObj.List.Clear();
			episodeObj.Root.SetActive(false);

			model.SelectedMainChaptor.Value = null;
			model.SelectedCharacterChaptor.Value = null;
			model.SelectedEventChaptor.Value = null;

			switch (model.SelectedCategory.Value)
			{
				case StoryCategory.Main:
					charaChapterObj.Root.SetActive(false);
					eventChapterObj.Root.SetActive(false);

					mainChapterObj.Root.SetActive(true);
					mainChapterObj.List.Clear();
					mainChapterObj.List.Provider = new MainChapterCellProvider(model.MainChapterList, OnClickMainChapterCell);
					// Main chapters open near the end of the list unless a saved index exists; the
					// character and event lists start at 0 instead.
					mainChapterObj.List.Populate(lastListIndex < 0? Math.Max(0,mainChapterObj.List.Provider.Len - MaxListCountInFirstView): lastListIndex);
					break;

				case StoryCategory.Chara:
					mainChapterObj.Root.SetActive(false);
					eventChapterObj.Root.SetActive(false);

					// Syncs the filter tab with the model's filter before the list is shown.
					int filterTabIndex = Convert2TabIndex(model.SelectedCharacterFilter.Value);
					charaChapterObj.Tab.SetActive(filterTabIndex, false);
					charaChapterObj.Root.SetActive(true);
					charaChapterObj.List.Clear();
					charaChapterObj.List.Provider = new CharacterChapterCellProvider(model.CharacterChapterList, OnClickCharacterChapterCell);
				charaChapterObj.List.Populate(lastListIndex < 0? 0: lastListIndex);
					break;

				case StoryCategory.Event:
					mainChapterObj.Root.SetActive(false);
					charaChapterObj.Root.SetActive(false);

					eventChapterObj.Root.SetActive(true);
					eventChapterObj.List.Clear();
					eventChapterObj.List.Provider = new EventChapterCellProvider(model.EventChapterList, OnClickEventChapterCell);
					eventChapterObj.List.Populate(lastListIndex < 0? 0: lastListIndex);
					break;
			}
		}

		void OnCharacterFilterChange(StoryCharacterFilter filter)
		{
			charaChapterObj.List.Clear();
			// Reads model.CharacterChapterList again after the filter was written, and the list
			// restarts at row 0.
			charaChapterObj.List.Provider = new CharacterChapterCellProvider(model.CharacterChapterList, OnClickCharacterChapterCell);
			charaChapterObj.List.Populate(0);
		}

		void OnCharacterEpisodeCategoryChange(StoryCharacterEpisodeCategory category)
		{
			// Also runs when OnCategoryChange resets the category to None, so the provider is
			// rebuilt from model.EpisodeList even then.
			episodeObj.List.Provider = new EpisodeCellProvider(model.EpisodeList, OnClickEpisodeCell);


			// The letter category always starts at the top; other episode lists open near the end
			// or at the saved index.
			if (category == StoryCharacterEpisodeCategory.Letter)
			{
				episodeObj.List.Populate(0);
			}
			else
			{
				episodeObj.List.Populate(lastListIndex < 0 ? Math.Max(0, episodeObj.List.Provider.Len - MaxListCountInFirstView) : lastListIndex);
			}

		}

		void OnMainChapterChange(StoryMainChapterInfo chapter)
		{
			if (chapter == null)
			{
				return;
			}

			// Hides the chapter list and shows the episode list in its place, laid out for the
			// category by ChangeView.
			mainChapterObj.Root.SetActive(false);

			episodeObj.ChapterName.text = chapter.Name;
			episodeObj.ChangeView(model.SelectedCategory.Value);
			episodeObj.Root.SetActive(true);
			episodeObj.List.Clear();
			episodeObj.List.Provider = new EpisodeCellProvider(model.EpisodeList, OnClickEpisodeCell);
			episodeObj.List.Populate( lastListIndex < 0? Math.Max(0, episodeObj.List.Provider.Len - MaxListCountInFirstView) : lastListIndex);
		}

		void OnCharacterChapterChange(StoryCharacterChapterInfo chapter)
		{
			if (chapter == null)
			{
				return;
			}

			charaChapterObj.Root.SetActive(false);

			episodeObj.ChapterName.text = chapter.Name;
			episodeObj.ChangeView(model.SelectedCategory.Value);
			episodeObj.Root.SetActive(true);
			episodeObj.List.Clear();

			// Clears any episode category left from an earlier chapter before the tab below
			// selects one.
			model.SelectedCharacterEpisodeCategory.Value = StoryCharacterEpisodeCategory.None;

			var self = (this.Preload as bf);
			// Unlike the main and event handlers, this one does not build the episode list itself.
			// The list is built by OnCharacterEpisodeCategoryChange once a category is written,
			// which the episode tab's change handler does.
			var category = (StoryCharacterEpisodeCategory)(self.FirstEpisodeCategoryIsLetter? 2:1 );
			episodeObj.CharaEpisodeTab.SetActive(Convert2TabIndex(category), true);
			// Cleared so that later character chapters ignore the preload flag.
			self.FirstEpisodeCategoryIsLetter = false;
		}

		void OnEventChapterChange(StoryEventChapterInfo chapter)
		{
			if (chapter == null)
			{
				return;
			}

			eventChapterObj.Root.SetActive(false);

			episodeObj.ChapterName.text = chapter.Name;
			episodeObj.ChangeView(model.SelectedCategory.Value);
			episodeObj.Root.SetActive(true);
			episodeObj.List.Clear();
			episodeObj.List.Provider = new EpisodeCellProvider(model.EpisodeList, OnClickEpisodeCell);
			episodeObj.List.Populate(lastListIndex < 0? Math.Max(0, episodeObj.List.Provider.Len - MaxListCountInFirstView) : lastListIndex);
		}

		void Reset()
		{
			// Removes the same handlers Initialize added, so the next OnPreactive does not
			// register them twice. It then empties every list, leaves only the main chapter root
			// visible and stops the badge tweens.
			model.SelectedCategory.RemoveHandler(OnCategoryChange);
			model.SelectedMainChaptor.RemoveHandler(OnMainChapterChange);
			model.SelectedCharacterChaptor.RemoveHandler(OnCharacterChapterChange);
			model.SelectedCharacterFilter.RemoveHandler(OnCharacterFilterChange);
			model.SelectedCharacterEpisodeCategory.RemoveHandler(OnCharacterEpisodeCategoryChange);
			model.SelectedEventChaptor.RemoveHandler(OnEventChapterChange);

			mainChapterObj.List.Clear();
			mainChapterObj.Root.SetActive(true);
			charaChapterObj.List.Clear();
			charaChapterObj.Root.SetActive(false);
			eventChapterObj.List.Clear();
			eventChapterObj.Root.SetActive(false);

			episodeObj.List.Clear();
			episodeObj.Root.SetActive(false);

			newBadgeObj.ClearTween ();
		}



		#endregion

		#region Converter

		/// <summary>
		/// Tab order is Main 0, Chara 1, Event 2, and Convert2Category is the inverse. Any other
		/// value throws UnityException.
		/// </summary>
		static int Convert2TabIndex(StoryCategory cate)
		{
			switch (cate)
			{
				case StoryCategory.Main:
					return 0;
				case StoryCategory.Chara:
					return 1;
				case StoryCategory.Event:
					return 2;
			}

			throw new UnityException("invalid category. " + cate);
		}

		static int Convert2TabIndex(StoryCharacterFilter filter)
		{
			// Maps filters to tabs 0 to 5, matching Convert2Filter; an unknown filter throws.
			switch (filter)
			{
				case StoryCharacterFilter.All:
					return 0;
				case StoryCharacterFilter.JuniorHighSchool:
					return 1;
				case StoryCharacterFilter.HighSchool:
					return 2;
				case StoryCharacterFilter.College:
					return 3;
				case StoryCharacterFilter.Teacher:
					return 4;
				case StoryCharacterFilter.Yokai:
					return 5;
				default:
					throw new UnityException("invalid category. " + filter);
			}
		}

		static int Convert2TabIndex(StoryCharacterEpisodeCategory cate)
		{
			// None and Story share tab 0, so the reset value None still shows the story tab.
			switch (cate)
			{
				case StoryCharacterEpisodeCategory.None:
				case StoryCharacterEpisodeCategory.Story:
					return 0;
				case StoryCharacterEpisodeCategory.Letter:
					return 1;
			}

			throw new UnityException("invalid category. " + cate);
		}

		static Model.StoryCategory Convert2Category(int index)
		{

			switch (index)
			{
				case 0:
					return StoryCategory.Main;
				case 1:
					return StoryCategory.Chara;
				case 2:
					return StoryCategory.Event;
			}

			throw new UnityException("invalid tab index. " + index);
		}

		/// <summary>
		/// Inverse of the filter Convert2TabIndex; an index outside 0 to 5 throws.
		/// </summary>
		static Model.StoryCharacterFilter Convert2Filter(int index)
		{
			switch (index)
			{
				case 0:
					return StoryCharacterFilter.All;
				case 1:
					return StoryCharacterFilter.JuniorHighSchool;
				case 2:
					return StoryCharacterFilter.HighSchool;
				case 3:
					return StoryCharacterFilter.College;
				case 4:
					return StoryCharacterFilter.Teacher;
				case 5:
					return StoryCharacterFilter.Yokai;
				default:
					throw new UnityException("invalid tab index. " + index);
			}
		}

		static Model.StoryCharacterEpisodeCategory Convert2CharacterEpisodeCategory(int index)
		{
			// Tab 0 maps to Story, never None, so a tab click always yields Story or Letter.
			switch (index)
			{
				case 0:
					return StoryCharacterEpisodeCategory.Story;
				case 1:
					return StoryCharacterEpisodeCategory.Letter;
			}
			throw new UnityException("invalid tab index. " + index);
		}

		#endregion

		#region CellProvider


		/// <summary>
		/// Feeds a chapter array to a scroll list: Len and Size describe the rows, GetCell builds a
		/// row on demand, and ReturnCell releases it.
		/// </summary>
		class MainChapterCellProvider : ICellProvider
		{
			static readonly Vector2 CellSize = new Vector2(580, 150);

			StoryMainChapterInfo[] chapters;
			Action<StoryMainChapterInfo> clickAction;

			public MainChapterCellProvider(StoryMainChapterInfo[] chapters, Action<StoryMainChapterInfo> clickAction)
			{
				this.chapters = chapters;
				this.clickAction = clickAction;
			}

			#region implemented abstract members of ICellProvider

			public int Len { get { return chapters.Length; } }

			public Vector2 Size { get { return CellSize; } }

			public RectTransform GetCell(int index)
			{
				// Out-of-range indexes give null instead of throwing.
				if (index < 0 || Len <= index)
				{
					return null;
				}

				// The part is fetched under the current screen's cache key and bound to the
				// chapter and to the screen's click handler.
				MainChapterInfoParts span = ResourceManager.GetSync<GameObject>("Parts/StoryList/MainChapterInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<MainChapterInfoParts>();
				span.Initialize(chapters[index], clickAction);

				return span.CachedRectTransform;
			}


			public void ReturnCell(GameObject cell)
			{
				// The part is cleared before it goes back to the recycle pool, so its bound data
				// is dropped before reuse.
				cell.GetComponent<MainChapterInfoParts>().Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}

			#endregion
		}


		class CharacterChapterCellProvider : ICellProvider
		{
			/// <summary>
			/// Grid cell size, unlike the 580 by 150 rows of the main and event lists.
			/// </summary>
			static readonly Vector2 CellSize = new Vector2(186, 294);

			StoryCharacterChapterInfo[] chapters;
			Action<StoryCharacterChapterInfo> clickAction;

			public CharacterChapterCellProvider(StoryCharacterChapterInfo[] chapters, Action<StoryCharacterChapterInfo> clickAction)
			{
				this.chapters = chapters;
				this.clickAction = clickAction;
			}

			#region implemented abstract members of ICellProvider

			public int Len { get { return chapters.Length; } }

			public Vector2 Size { get { return CellSize; } }

			public RectTransform GetCell(int index)
			{
				if (index < 0 || Len <= index)
				{
					return null;
				}

				CharacterChapterInfoParts span = ResourceManager.GetSync<GameObject>("Parts/StoryList/CharacterChapterInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<CharacterChapterInfoParts>();
				span.Initialize(chapters[index], clickAction);

				return span.CachedRectTransform;
			}


			public void ReturnCell(GameObject cell)
			{
				cell.GetComponent<CharacterChapterInfoParts>().Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}

			#endregion
		}

		/// <summary>
		/// Same pattern as the main chapter provider, using event chapter parts.
		/// </summary>
		class EventChapterCellProvider : ICellProvider
		{
			static readonly Vector2 CellSize = new Vector2(580, 150);

			StoryEventChapterInfo[] chapters;
			Action<StoryEventChapterInfo> clickAction;

			public EventChapterCellProvider(StoryEventChapterInfo[] chapters, Action<StoryEventChapterInfo> clickAction)
			{
				this.chapters = chapters;
				this.clickAction = clickAction;
			}

			#region implemented abstract members of ICellProvider

			public int Len { get { return chapters.Length; } }

			public Vector2 Size { get { return CellSize; } }

			public RectTransform GetCell(int index)
			{
				if (index < 0 || Len <= index)
				{
					return null;
				}

				EventChapterInfoParts span = ResourceManager.GetSync<GameObject>("Parts/StoryList/EventChapterInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<EventChapterInfoParts>();
				span.Initialize(chapters[index], clickAction);

				return span.CachedRectTransform;
			}


			public void ReturnCell(GameObject cell)
			{
				cell.GetComponent<EventChapterInfoParts>().Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}
		
			#endregion
		}



		/// <summary>
		/// Episode rows for all three categories; clicks go to OnClickEpisodeCell.
		/// </summary>
		class EpisodeCellProvider : ICellProvider
		{
			static readonly Vector2 CellSize = new Vector2(544, 130);

			StoryEpisodeBaseInfo[] stories;
			Action<StoryEpisodeBaseInfo> clickAction;

			public EpisodeCellProvider(StoryEpisodeBaseInfo[] stories, Action<StoryEpisodeBaseInfo> clickAction)
			{
				this.stories = stories;
				this.clickAction = clickAction;
			}

			#region implemented abstract members of ICellProvider

			public int Len { get { return stories.Length; } }

			public Vector2 Size { get { return CellSize; } }

			public RectTransform GetCell(int index)
			{
				if (index < 0 || Len <= index)
				{
					return null;
				}

				EpisodeInfoParts span = ResourceManager.GetSync<GameObject>("Parts/StoryList/EpisodeInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<EpisodeInfoParts>();
				span.Initialize(stories[index], clickAction);

				return span.CachedRectTransform;
			}


			public void ReturnCell(GameObject cell)
			{
				cell.GetComponent<EpisodeInfoParts>().Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}

			#endregion
		}

		#endregion

		#region Object

		/// <summary>
		/// Groups set in the inspector: Root toggles the whole panel and List is the scroll list
		/// inside it.
		/// </summary>
		[Serializable]
		class MainChapterObject
		{
			public GameObject Root;
			public BasicFixedSizeList List;
		}

		[Serializable]
		class CharaChapterObject
		{
			public GameObject Root;
			public BasicGridList List;
			public BasicTab Tab;
		}

		[Serializable]
		class EventChapterObject
		{
			public GameObject Root;
			public BasicFixedSizeList List;
		}

		[Serializable]
		class EpisodeObject
		{
			public BasicText ChapterName;
			public GameObject Root;
			public SubTab CharaEpisodeTab;
			public BasicFixedSizeList List;
			public BasicButton BackButton;


			public void ChangeView(Model.StoryCategory cate)
			{
				// Shows the character episode tab only for the character category. The list's top
				// edge is moved down 104 units in that case and 30 otherwise, so a character
				// chapter gets offsetMax.y = -104.
				CharaEpisodeTab.gameObject.SetActive(cate == Model.StoryCategory.Chara);

				var rt = List.transform as RectTransform;
				rt.offsetMax = new Vector2(rt.offsetMax.x, cate == Model.StoryCategory.Chara ? -104 : -30);
			}
		}

		[Serializable]
		class CharacterEpisodeObject
		{
			public BasicText ChapterName;
			public GameObject Root;
			public SubTab Tab;
			public BasicFixedSizeList List;
		}


		[Serializable]
		class NewBadgeObject
		{
			[SerializeField]
			private Graphic main;
			[SerializeField]
			private Graphic chara;
			[SerializeField]
			private Graphic ev;

			/// <summary>
			/// One slot per badge: 0 main, 1 character, 2 event. A slot stays null when there is
			/// nothing new.
			/// </summary>
			private  AbstractGoTween[] badgeTweens;

			public void InitTween(Model.StoryListModel model)
			{
				badgeTweens = new AbstractGoTween[3];

				if (model.HasNewMain)
				{
					main.gameObject.SetActive (true);
					badgeTweens [0] = main.BadgeBlink ();
				}
				else
				{
					main.gameObject.SetActive (false);
				}

				if (model.HasNewChara)
				{
					chara.gameObject.SetActive (true);
					badgeTweens [1] = chara.BadgeBlink ();
				}
				else
				{
					chara.gameObject.SetActive (false);
				}

				if (model.HasNewEvent)
				{
					ev.gameObject.SetActive (true);
					badgeTweens [2] = ev.BadgeBlink ();
				}
				else
				{
					ev.gameObject.SetActive (false);
				}

				// Null slots are skipped; the rest are played and registered with Go.
				badgeTweens.ForEach (tw => {
					if (tw == null)
					{
						return;
					}

					tw.play ();
					Go.addTween (tw);
				});
				
			}

			public void ClearTween()
			{
				// Completes and destroys each tween, then drops the array, so a second call
				// without InitTween does nothing.
				if (badgeTweens != null)
				{
					badgeTweens.ForEach (tw => {
						if (tw == null)
						{
							return;
						}

						tw.CompleteImmediate();
						tw.SafeDestroy();
					});
					badgeTweens = null;
				}

			}
		}

		#endregion
	}	//end class

}		//end namespace
