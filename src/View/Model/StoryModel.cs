/*
 * Drives playback of one story episode. The constructor fetches the episode and its sequence rows
 * by episode type, so GetUseAssetPaths can list assets for a preload. LoadSequence then turns the
 * rows into linked commands and sets the first one as current. During play, Next and SelectBranch
 * move the cursor and Read builds the text log; End marks the episode read through the matching
 * StoryDM call and returns the reward. Until LoadSequence has run, CurrentSequenceCommand is null,
 * so IsStoryEnd already reports true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリー再生画面のModel
    /// 話のシーケンスをマスタから読み込んでコマンドに組み立て、再生位置、ログ、設定を持つ。
    /// 最後にDMの既読処理を呼んで報酬を受け取る。
    /// </summary>
    public class StoryModel
    {
        /// <summary>
        /// 再生する話の指定
        /// </summary>
        public class StoryPlayData
        {
            /// <summary>
            /// 話の種類
            /// </summary>
            public StoryEpisodeType EpisodeType { get; private set; }
            /// <summary>
            /// 話が属する章のID（メインは章ID、キャラクターと手紙はキャラクターID、イベントはイベントID）
            /// </summary>
            public int RelatedId { get; private set; }
            /// <summary>
            /// 章の中の話番号
            /// </summary>
            public int StoryIndex { get; private set; }
            /// <summary>
            /// イベント種別（イベントの話の時だけ）
            /// </summary>
            public EventKind? EventKind { get; private set; }

            /// <summary>
            /// A plain holder that the caller fills in. eventKind must be set for Event episodes,
            /// because the StoryModel constructor reads it without a check.
            /// </summary>
            public StoryPlayData(StoryEpisodeType episodeType, int relatedId, int storyIndex, EventKind? eventKind)
            {
                EpisodeType = episodeType;
                RelatedId = relatedId;
                StoryIndex = storyIndex;
                EventKind = eventKind;
            }
        }

        /// <summary>
        /// The play request; EpisodeType and RelatedId are read straight from it.
        /// </summary>
        private readonly StoryPlayData play;

        /// <summary>
        /// 話のVO（種類に応じてどれか一つ）
        /// </summary>
        private readonly StoryMainEpisodeVO mainEpisode;
        /// <summary>
        /// Only the VO that matches play.EpisodeType is assigned; the others stay null, and End
        /// reads only the matching one.
        /// </summary>
        private readonly StoryCharacterEpisodeVO characterEpisode;
        private readonly StoryLetterEpisodeVO letterEpisode;
        private readonly StoryEventEpisodeVO eventEpisode;

        /// <summary>
        /// Sorted by Index in the constructor; LoadSequence builds one command per entry, in this
        /// order.
        /// </summary>
        private readonly StorySequenceInfo[] sequenceInfos;
        /// <summary>
        /// Lines in the order Read accepted them.
        /// </summary>
        private readonly List<StorySerifCommand> readSequences = new List<StorySerifCommand>();
        private StoryMenuInfo menuInfo;

        /// <summary>
        /// 話の種類
        /// </summary>
        public StoryEpisodeType EpisodeType { get { return play.EpisodeType; } }
        /// <summary>
        /// 話が属する章のID（一覧に戻った時に選択する）
        /// </summary>
        public int RelatedId { get { return play.RelatedId; } }
        /// <summary>
        /// 章の名前（キャラクターと手紙はキャラクター名）
        /// </summary>
        public string ChapterName { get; private set; }
        /// <summary>
        /// 話の名前
        /// </summary>
        public string EpisodeName { get; private set; }
        /// <summary>
        /// 話のタイトル
        /// </summary>
        public string EpisodeTitle { get; private set; }
        /// <summary>
        /// チュートリアルのストーリーを再生中か
        /// </summary>
        public bool IsInTutorial { get; private set; }

        /// <summary>
        /// オートモード中か
        /// </summary>
        public BindableObject<bool> IsAutoMode { get; private set; }
        /// <summary>
        /// オートモードで次のシーケンスに進むまでの秒数
        /// </summary>
        public float AutoModeInterval { get { return AppParameter.StoryAutoModeInterval; } }

        /// <summary>
        /// 表示中のシーケンス。最後のシーケンスの次へ進むとnullになる。
        /// </summary>
        public StorySequenceCommand CurrentSequenceCommand { get; private set; }

        /// <summary>
        /// ストーリーが最後まで進んだか
        /// </summary>
        public bool IsStoryEnd { get { return CurrentSequenceCommand == null; } }

        /// <summary>
        /// ログに残ったセリフ（古い順）
        /// </summary>
        public StorySerifCommand[] ReadSequences { get { return readSequences.ToArray(); } }

        /// <summary>
        /// ストーリーの設定。設定すると保存される。
        /// </summary>
        public StoryMenuInfo MenuInfo
        {
            // The settings object loaded in the constructor, or the last one set.
            get { return menuInfo; }
            // Every assignment saves through OptionDM. The value must not be null, since its
            // members are read; TextSpeed is stored as an int.
            set
            {
                menuInfo = value;
                // Volumes and text speed are passed separately, with the enum converted to its
                // number.
                OptionDM.SaveStoryOption(value.BgmVolume, value.SeVolume, value.VoiceVolume, (int)value.TextSpeed);
            }
        }

        /// <summary>
        /// The episode and its sequence rows are read from the master here, so the asset paths
        /// are known before the preload; the commands are built later by LoadSequence.
        /// </summary>
        public StoryModel(StoryPlayData play)
        {
            // Auto mode always starts off.
            this.play = play;
            IsAutoMode = new BindableObject<bool>(false);
            // The field is set directly, not through MenuInfo, so loading the saved options does
            // not save them again.
            menuInfo = new StoryMenuInfo(OptionDM.GetStoryOption());

            List<StorySequenceVO> sequences;
            // Each branch fills the names and the sequence rows from the DM calls that match its
            // type. Any unlisted type throws.
            switch (play.EpisodeType)
            {
                case StoryEpisodeType.Main:
                    mainEpisode = StoryDM.GetMainEpisode(play.RelatedId, play.StoryIndex);
                    ChapterName = StoryDM.GetMainChapter(play.RelatedId).Name;
                    EpisodeName = mainEpisode.Name;
                    EpisodeTitle = mainEpisode.Title;
                    // Only main episodes can be tutorial episodes; for the other types
                    // IsInTutorial stays false.
                    IsInTutorial = mainEpisode.IsTutorial;
                    sequences = StoryDM.GetMainSequenceList(play.RelatedId, play.StoryIndex);
                    break;
                case StoryEpisodeType.Character:
                    characterEpisode = StoryDM.GetCharacterEpisode(play.RelatedId, play.StoryIndex);
                    // Character and letter episodes take the character's name as the chapter name.
                    ChapterName = new CharacterVO(play.RelatedId).Name;
                    EpisodeName = characterEpisode.Name;
                    EpisodeTitle = characterEpisode.Title;
                    sequences = StoryDM.GetCharacterSequenceList(play.RelatedId, play.StoryIndex);
                    break;
                case StoryEpisodeType.Letter:
                    letterEpisode = StoryDM.GetLetterEpisode(play.RelatedId, play.StoryIndex);
                    ChapterName = new CharacterVO(play.RelatedId).Name;
                    EpisodeName = letterEpisode.Name;
                    EpisodeTitle = letterEpisode.Title;
                    sequences = StoryDM.GetLetterSequenceList(play.RelatedId, play.StoryIndex);
                    break;
                case StoryEpisodeType.Event:
                    // An event episode cannot be found without its kind, so a missing kind throws.
                    var kind = play.EventKind.Value;
                    eventEpisode = StoryDM.GetEventEpisode(kind, play.RelatedId, play.StoryIndex);
                    ChapterName = StoryDM.GetEventChapter(kind, play.RelatedId).Name;
                    EpisodeName = eventEpisode.Name;
                    EpisodeTitle = eventEpisode.Title;
                    sequences = StoryDM.GetEventSequenceList(kind, play.RelatedId, play.StoryIndex);
                    break;
                default:
                    // Unknown episode types throw here, before any state is used.
                    throw new NotImplementedException("not implements " + play.EpisodeType);
            }

            // Sequences play from the lowest index, whatever order the rows came in.
            sequenceInfos = sequences.Select(s => new StorySequenceInfo(s)).OrderBy(s => s.Index).ToArray();
        }

        /// <summary>
        /// 使用するアセットのパス（A:スプライト、B:背景テクスチャ、C:サウンド）
        /// </summary>
        public Tuple<string[], string[], string[]> GetUseAssetPaths()
        {
            // Sets merge paths used by several actions into one entry.
            var sprites = new HashSet<string>();
            var textures = new HashSet<string>();
            var sounds = new HashSet<string>();

            // Every action of every sequence is checked; action types not listed below add no
            // asset.
            foreach (var action in sequenceInfos.SelectMany(s => s.Actions))
            {
                switch (action.ActionType)
                {
                    case StoryActionType.ShowBg:
                        // Only a background takes a texture.
                        AddPath(textures, action.Param1);
                        break;
                    case StoryActionType.ShowItem:
                        AddPath(sprites, action.Param1);
                        break;
                    case StoryActionType.ShowLetter:
                        // A letter's sprite path is in Param2, unlike the item's, which is in
                        // Param1.
                        AddPath(sprites, action.Param2);
                        break;
                    case StoryActionType.PlayBgm:
                    case StoryActionType.PlaySe:
                        AddPath(sounds, action.Param1);
                        break;
                    case StoryActionType.Serif:
                        // Param3 is the voice; a line without a voice leaves it empty.
                        AddPath(sounds, action.Param3);
                        break;
                }
            }

            // The order is sprites, textures, sounds, matching the summary.
            return Tuple<string[], string[], string[]>.Get(sprites.ToArray(), textures.ToArray(), sounds.ToArray());
        }

        /// <summary>
        /// シーケンスをコマンドに組み立てて繋ぐ。終わったらcallbackを呼ぶ。
        /// </summary>
        /// <remarks>
        /// A sequence goes on to the sequence whose index is its NextIndex, or ends the story when
        /// there is none. A sequence with a branch goes on to the sequence the chosen branch jumps
        /// to instead.
        /// </remarks>
        public IEnumerator LoadSequence(Action callback)
        {
            // Commands follow the sorted order of sequenceInfos, so the first command has the
            // lowest index.
            var commands = sequenceInfos.Select(info => new StorySequenceCommand(info)).ToArray();
            // Maps a sequence index to its command, for resolving jumps. If two sequences share an
            // index, the later one wins.
            var commandMap = new Dictionary<int, StorySequenceCommand>();
            foreach (var command in commands)
            {
                // The map must be complete before any linking starts, because a jump can point
                // forward.
                commandMap[command.Index] = command;
            }

            foreach (var command in commands)
            {
                // A sequence with a branch is linked to every branch target, and its Next is not
                // set here.
                if (command.IsExistBranch)
                {
                    var jumpIndexes = command.Commands.OfType<StoryBranchCommand>()
                        .SelectMany(c => c.Branchs)
                        .Select(b => b.JumpIndex)
                        .Distinct();
                    // A jump index with no matching sequence is skipped without error.
                    foreach (var jumpIndex in jumpIndexes)
                    {
                        StorySequenceCommand target;
                        if (commandMap.TryGetValue(jumpIndex, out target))
                        {
                            command.AddBranchCommand(target);
                        }
                    }
                }
                else
                {
                    StorySequenceCommand next;
                    // A NextIndex that matches no sequence leaves Next null, so the story ends
                    // after this one. For example, sequence 3 with NextIndex 5 links to sequence
                    // 5, but NextIndex 99 ends it if there is no 99.
                    command.Next = commandMap.TryGetValue(command.NextIndex, out next) ? next : null;
                }
            }

            // If there are no sequences, this stays null and the story counts as ended at once.
            CurrentSequenceCommand = commands.FirstOrDefault();
            // All the work runs before the first yield, so the callback fires on the coroutine's
            // first step.
            callback.SafeInvoke();
            yield break;
        }

        /// <summary>
        /// ストーリーの再生開始時（タイトル演出の後）の処理
        /// </summary>
        public void StartSequence()
        {
            // The new player's first story is where the tutorial starts.
            if (IsInTutorial && !mainEpisode.IsRead && mainEpisode.Index == AppParameter.TutorialStory1MIndex)
            {
                // mainEpisode is read only when IsInTutorial is true, and only main episodes set
                // that flag, so the field is always assigned here.
                FoxPluginDM.TrackTutorialStart();
            }
        }

        /// <summary>
        /// 次のシーケンスへ進む
        /// </summary>
        /// <returns>次のシーケンス。もう無ければnull</returns>
        public StorySequenceCommand Next()
        {
            // Once the end has been reached, repeated calls keep returning null.
            if (CurrentSequenceCommand == null)
            {
                return null;
            }
            // Follows the link set in LoadSequence, or the one set when a branch was selected.
            CurrentSequenceCommand = CurrentSequenceCommand.Next;
            return CurrentSequenceCommand;
        }

        /// <summary>
        /// 選択肢を選ぶ。次に進むシーケンスが決まる。
        /// </summary>
        public void SelectBranch(StoryBranchInfo branchInfo)
        {
            // Needs a current sequence; call it only while the story has not ended.
            CurrentSequenceCommand.SelectBranch(branchInfo);
        }

        /// <summary>
        /// 表示したセリフをログに残す
        /// </summary>
        /// <remarks>
        /// Empty lines (which only hide the box) and a line shown again right after itself are not
        /// logged.
        /// </remarks>
        public void Read(StorySerifCommand command)
        {
            // Null commands and lines with empty text are ignored.
            if (command == null || string.IsNullOrEmpty(command.Serif))
            {
                return;
            }
            // Only the last entry is compared, and by reference. For example, reading A, A, B, A
            // logs A, B, A.
            if (readSequences.Count > 0 && ReferenceEquals(readSequences[readSequences.Count - 1], command))
            {
                return;
            }
            readSequences.Add(command);
        }

        /// <summary>
        /// ストーリーを読み終えた処理（既読にして報酬を受け取る）
        /// </summary>
        /// <param name="callback">結果。既読の話だった時はnull</param>
        public void End(Action<StoryReadResultInfo> callback)
        {
            // Each type passes its own VO to its DM read call. A null result reaches the callback
            // as null; any other result is wrapped through the matching StoryReadResultInfo
            // constructor.
            switch (play.EpisodeType)
            {
                case StoryEpisodeType.Main:
                    StoryDM.ReadMainEpisode(mainEpisode, res => callback.SafeInvoke(res == null ? null : new StoryReadResultInfo(res)));
                    break;
                case StoryEpisodeType.Character:
                    StoryDM.ReadCharacterEpisode(characterEpisode, res => callback.SafeInvoke(res == null ? null : new StoryReadResultInfo(res)));
                    break;
                case StoryEpisodeType.Letter:
                    StoryDM.ReadLetterEpisode(letterEpisode, res => callback.SafeInvoke(res == null ? null : new StoryReadResultInfo(res)));
                    break;
                case StoryEpisodeType.Event:
                    StoryDM.ReadEventEpisode(eventEpisode, res => callback.SafeInvoke(res == null ? null : new StoryReadResultInfo(res)));
                    break;
                default:
                    throw new NotImplementedException("not implements " + play.EpisodeType);
            }
        }

        /// <summary>
        /// Null or empty paths are skipped, so actions with no asset add nothing.
        /// </summary>
        private static void AddPath(ISet<string> paths, string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                paths.Add(path);
            }
        }
    }
}
