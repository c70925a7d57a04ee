/*
 * Backs the story list screen. It reads the main, character and event chapter lists from StoryDM
 * once, in the constructor, and keeps each selection (category, chapter per category, character
 * filter, episode kind) in a BindableObject. The chapter lists are fixed for the model's life, but
 * CharacterChapterList and EpisodeList are computed again on every access from the current
 * selections. EpisodeList asks StoryDM each time, so it reflects reads made after the model was
 * built. The unread flags and GetResourcePath work only from the cached chapter arrays.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリー一覧画面のModel
    /// 章の一覧とカテゴリ、章、絞り込み、話の種類の選択を持つ。
    /// </summary>
    public class StoryListModel
    {
        /// <summary>
        /// Holds every character chapter without filtering; CharacterChapterList filters it on each
        /// read, and HasNewChara and GetResourcePath use it whole.
        /// </summary>
        private readonly StoryCharacterChapterInfo[] allCharacterChapters;

        /// <summary>
        /// 選択中のカテゴリ
        /// </summary>
        public BindableObject<StoryCategory> SelectedCategory { get; private set; }
        /// <summary>
        /// 選択中のメイン章（未選択はnull）
        /// </summary>
        public BindableObject<StoryMainChapterInfo> SelectedMainChaptor { get; private set; }
        /// <summary>
        /// 選択中のキャラクター章（未選択はnull）
        /// </summary>
        public BindableObject<StoryCharacterChapterInfo> SelectedCharacterChaptor { get; private set; }
        /// <summary>
        /// 選択中のイベント章（未選択はnull）
        /// </summary>
        public BindableObject<StoryEventChapterInfo> SelectedEventChaptor { get; private set; }
        /// <summary>
        /// キャラクター章一覧の絞り込み
        /// </summary>
        public BindableObject<StoryCharacterFilter> SelectedCharacterFilter { get; private set; }
        /// <summary>
        /// キャラクター章の話の種類（ストーリーか手紙か）
        /// </summary>
        public BindableObject<StoryCharacterEpisodeCategory> SelectedCharacterEpisodeCategory { get; private set; }

        /// <summary>
        /// メイン章一覧（読める章まで）
        /// </summary>
        public StoryMainChapterInfo[] MainChapterList { get; private set; }
        /// <summary>
        /// イベント章一覧（開始済みで話がある章）
        /// </summary>
        public StoryEventChapterInfo[] EventChapterList { get; private set; }

        /// <summary>
        /// キャラクター章一覧（絞り込み済み）
        /// </summary>
        public StoryCharacterChapterInfo[] CharacterChapterList
        {
            // Builds a new array on every access. For example, with the filter set to Teacher,
            // only chapters whose BelongType is Teacher are returned. All, or any value IsMatch
            // does not list, keeps every chapter.
            get { return allCharacterChapters.Where(c => IsMatch(c, SelectedCharacterFilter.Value)).ToArray(); }
        }

        /// <summary>
        /// 選択中の章の話一覧。章が未選択なら空。
        /// </summary>
        /// <remarks>
        /// Read from the DM on every access, so it reflects the current read and lock state. A
        /// character chapter lists its stories or its letters (locked ones included, in index
        /// order) depending on the episode category; None gives an empty list.
        /// </remarks>
        public StoryEpisodeBaseInfo[] EpisodeList
        {
            // Each category checks that its chapter is selected before it asks the DM; any
            // unselected case falls through to the empty array at the end.
            get
            {
                switch (SelectedCategory.Value)
                {
                    case StoryCategory.Main:
                        // With no main chapter selected, the break leads to the empty array below.
                        if (SelectedMainChaptor.Value == null)
                        {
                            break;
                        }
                        // Each VO is wrapped and upcast so that all categories return the same
                        // element type.
                        return StoryDM.GetMainEpisodeList(SelectedMainChaptor.Value.Id)
                            .Select(vo => (StoryEpisodeBaseInfo)new StoryMainEpisodeInfo(vo)).ToArray();

                    case StoryCategory.Chara:
                        if (SelectedCharacterChaptor.Value == null)
                        {
                            break;
                        }
                        // The character chapter's Id is the character id that the DM list calls
                        // take.
                        var characterMId = SelectedCharacterChaptor.Value.Id;
                        switch (SelectedCharacterEpisodeCategory.Value)
                        {
                            case StoryCharacterEpisodeCategory.Story:
                                return StoryDM.GetCharacterEpisodeList(characterMId)
                                    .Select(vo => (StoryEpisodeBaseInfo)new StoryCharacterEpisodeInfo(vo)).ToArray();
                            case StoryCharacterEpisodeCategory.Letter:
                                // The two DM lists are merged and then sorted by Index, so the
                                // result is one sequence ordered by Index rather than two blocks.
                                return StoryDM.GetLetterEpisodeList(characterMId)
                                    .Concat(StoryDM.GetLetterEpisodeList(characterMId, true))
                                    .OrderBy(vo => vo.Index)
                                    .Select(vo => (StoryEpisodeBaseInfo)new StoryLetterEpisodeInfo(vo)).ToArray();
                        }
                        // This is reached when the episode category is None or any other unhandled
                        // value, which gives an empty list.
                        break;

                    case StoryCategory.Event:
                        if (SelectedEventChaptor.Value == null)
                        {
                            break;
                        }
                        // An event episode list needs both the event kind and the event id.
                        return StoryDM.GetEventEpisodeList(SelectedEventChaptor.Value.Kind, SelectedEventChaptor.Value.Id)
                            .Select(vo => (StoryEpisodeBaseInfo)StoryEventEpisodeInfo.Create(vo)).ToArray();
                }
                // A new empty array is returned, never null, so callers can bind it without a null
                // check.
                return new StoryEpisodeBaseInfo[0];
            }
        }

        /// <summary>
        /// メインに未読があるか
        /// </summary>
        public bool HasNewMain { get { return MainChapterList.Any(c => c.HasNew); } }
        /// <summary>
        /// キャラクター（手紙を含む）に未読があるか
        /// </summary>
        public bool HasNewChara { get { return allCharacterChapters.Any(c => c.HasNew); } }
        /// <summary>
        /// イベントに未読があるか
        /// </summary>
        public bool HasNewEvent { get { return EventChapterList.Any(c => c.HasNew); } }

        /// <summary>
        /// The chapter lists are read once here. firstSelectId picks the chapter of the first
        /// category to open on (a main chapter id, a character id or an event id); -1 opens on
        /// the chapter list.
        /// </summary>
        public StoryListModel(StoryCategory firstCategory, int firstSelectId)
        {
            // The three chapter lists are read only here; they do not change while this model
            // exists.
            MainChapterList = StoryDM.GetMainChapterList().Select(vo => new StoryMainChapterInfo(vo)).ToArray();
            allCharacterChapters = StoryDM.GetCharacterChapterList().Select(vo => new StoryCharacterChapterInfo(vo)).ToArray();
            EventChapterList = StoryDM.GetEventChapterList().Select(vo => new StoryEventChapterInfo(vo)).ToArray();

            // The chapter selections start empty and the filter starts at All, so the first
            // CharacterChapterList holds every character chapter.
            SelectedCategory = new BindableObject<StoryCategory>(firstCategory);
            SelectedMainChaptor = new BindableObject<StoryMainChapterInfo>(null);
            SelectedCharacterChaptor = new BindableObject<StoryCharacterChapterInfo>(null);
            SelectedEventChaptor = new BindableObject<StoryEventChapterInfo>(null);
            SelectedCharacterFilter = new BindableObject<StoryCharacterFilter>(StoryCharacterFilter.All);
            SelectedCharacterEpisodeCategory = new BindableObject<StoryCharacterEpisodeCategory>(StoryCharacterEpisodeCategory.None);

            // A negative id (-1 by convention) leaves every chapter unselected.
            if (firstSelectId < 0)
            {
                return;
            }
            // Only the chapter of firstCategory is selected. An id that matches nothing gives
            // FirstOrDefault a null result, so nothing is selected, just as with -1.
            switch (firstCategory)
            {
                case StoryCategory.Main:
                    SelectedMainChaptor.Value = MainChapterList.FirstOrDefault(c => c.Id == firstSelectId);
                    break;
                case StoryCategory.Chara:
                    // The search runs over the unfiltered array; the filter is still All here in
                    // any case.
                    SelectedCharacterChaptor.Value = allCharacterChapters.FirstOrDefault(c => c.Id == firstSelectId);
                    break;
                case StoryCategory.Event:
                    SelectedEventChaptor.Value = EventChapterList.FirstOrDefault(c => c.Id == firstSelectId);
                    break;
            }
        }

        /// <summary>
        /// 一覧で使う画像のパス（章の画像とキャラクター画像）
        /// </summary>
        public string[] GetResourcePath()
        {
            // Null or empty paths are dropped and duplicates merged. For example, two chapters
            // that share one image yield a single path.
            return MainChapterList.Select(c => c.AssetPath)
                .Concat(allCharacterChapters.Select(c => c.AssetPath))
                .Concat(EventChapterList.Select(c => c.AssetPath))
                .Where(path => !string.IsNullOrEmpty(path))
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Each school filter compares BelongType, while Yokai compares CharacterType instead.
        /// </summary>
        private static bool IsMatch(StoryCharacterChapterInfo chapter, StoryCharacterFilter filter)
        {
            switch (filter)
            {
                case StoryCharacterFilter.JuniorHighSchool:
                    return chapter.BelongType == CharacterBelongType.JuniorHighSchool;
                case StoryCharacterFilter.HighSchool:
                    return chapter.BelongType == CharacterBelongType.HighSchool;
                case StoryCharacterFilter.College:
                    return chapter.BelongType == CharacterBelongType.College;
                case StoryCharacterFilter.Teacher:
                    return chapter.BelongType == CharacterBelongType.Teacher;
                case StoryCharacterFilter.Yokai:
                    return chapter.CharacterType == CharacterType.Yokai;
                default:
                    return true;
            }
        }
    }
}
