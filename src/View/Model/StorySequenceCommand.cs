/*
 * Turns one StorySequenceInfo into a node of a linked story. Every action becomes a concrete
 * IStoryCommand through CreateCommand, and Next points to the following node. Next starts as null
 * and is set from outside, or by SelectBranch for sequences that branch, whose candidate targets
 * are first registered with AddBranchCommand. The flags read from the actions let callers see
 * whether a branch or a letter appears without scanning Commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.UI.Component;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>
    /// シーケンス単位で運用するコマンド。
    /// これを一つの単位とし、Nextで次のシーケンスへ送って行くことでストーリーを展開する。
    /// シーケンスは一つ以上のコマンドで構成される。
    /// </summary>
    public class StorySequenceCommand
    {
        public StorySequenceCommand Next { get; set; }
        public IStoryCommand[] Commands { get; private set; }
        public int Index { get; private set; }
        public bool Skippable { get; private set; }
        public bool IsExistBranch { get; private set; }
        public bool IsExistShowLetter { get; private set; }

        /// <summary>
        /// Index of the following sequence as given by the info; Next itself is not resolved here.
        /// </summary>
        public int NextIndex { get; private set; }

        /// <summary>
        /// Only the starting capacity of the branch list; AddBranchCommand does not stop at three.
        /// </summary>
        private const int MaxBranchCountInSequence = 3;
        /// <summary>
        /// Created on the first AddBranchCommand call and null until then.
        /// </summary>
        private IList<StorySequenceCommand> BranchNext;

        public StorySequenceCommand(StorySequenceInfo info)
        {
            Index = info.Index;
            Skippable = info.Skippable;
            IsExistBranch = info.Actions.Any(a => a.ActionType == StoryActionType.Branch);
            IsExistShowLetter = info.Actions.Any(a => a.ActionType == StoryActionType.ShowLetter);
            NextIndex = info.NextIndex;
            Next = null;
            // Commands keep the order of info.Actions; an action type that CreateCommand does not
            // handle throws and fails the whole constructor.
            Commands = info.Actions.Select(CreateCommand).ToArray();
        }

        /// <summary>
        /// Adds a candidate target; SelectBranch later looks these up by their Index.
        /// </summary>
        public void AddBranchCommand(StorySequenceCommand command)
        {
            if (BranchNext == null)
            {
                BranchNext = new List<StorySequenceCommand>(MaxBranchCountInSequence);
            }

            BranchNext.Add(command);
        }

        /// <summary>
        /// 選択されたブランチを登録する
        /// どう分岐するか決めたら、実行するコマンドはそれしか許容しない
        /// </summary>
        public void SelectBranch(StoryBranchInfo branchInfo)
        {
            // Needs AddBranchCommand to have run first, since BranchNext is null until then. Picks
            // the first target whose Index equals JumpIndex: with targets 12 and 15 and a
            // JumpIndex of 15, the second is picked, and a JumpIndex with no target sets Next to
            // null.
            Next = BranchNext.FirstOrDefault(c => c.Index == branchInfo.JumpIndex);
        }

        /// <summary>
        /// コマンド実行インスタンスの生成
        /// </summary>
        /// <param name="info">コマンド情報</param>
        /// <returns></returns>
        private static IStoryCommand CreateCommand(StoryActionInfo info)
        {
            // Maps each action type to its own command class; ShowBg gives the background command,
            // Serif the dialogue line, and StopBgm a sound command that carries no asset.
            switch (info.ActionType)
            {
                case StoryActionType.PlayBgm:
                    return new StoryPlayBgmCommand(info);

                case StoryActionType.StopBgm:
                    return new StoryStopBgmCommand(info);

                case StoryActionType.PlaySe:
                    return new StoryPlaySeCommand(info);

                case StoryActionType.ShowBg:
                    return new StoryBackgroundCommand(info);

                case StoryActionType.Serif:
                    return new StorySerifCommand(info);

                case StoryActionType.CharaActive:
                    return new StoryCharacterActiveCommand(info);

                case StoryActionType.Branch:
                    return new StoryBranchCommand(info);

                case StoryActionType.FadeIn:
                    return new StoryCharacterFadeInCommand(info);

                case StoryActionType.FadeOut:
                    return new StoryCharacterFadeOutCommand(info);

                case StoryActionType.SlideIn:
                    return new StoryCharacterSlideInCommand(info);

                case StoryActionType.SlideOut:
                    return new StoryCharacterSlideOutCommand(info);

                case StoryActionType.Slide:
                    return new StoryCharacterSlideCommand(info);

                case StoryActionType.SlideFadeIn:
                    return new StoryCharacterSlideFadeInCommand(info);

                case StoryActionType.SlideFadeOut:
                    return new StoryCharacterSlideFadeOutCommand(info);

                case StoryActionType.YoketsuSlideIn:
                    return new StoryCharacterYoketsuSlideInCommand(info);

                case StoryActionType.YoketsuSlideOut:
                    return new StoryCharacterYoketsuSlideOutCommand(info);

                case StoryActionType.Search:
                    return new StoryCharacterSearchCommand(info);

                case StoryActionType.Jump:
                    return new StoryCharacterJumpCommand(info);

                case StoryActionType.YoketsuIn:
                    return new StoryCharacterYoketsuInCommand(info);

                case StoryActionType.YoketsuOut:
                    return new StoryCharacterYoketsuOutCommand(info);

                case StoryActionType.ChangePose:
                    return new StoryCharacterChangePoseCommand(info);

                case StoryActionType.ShowItem:
                    return new StoryItemShowCommand(info);

                case StoryActionType.HideItem:
                    return new StoryItemHideCommand(info);

                case StoryActionType.ShowLetter:
                    return new StoryLetterShowCommand(info);

                case StoryActionType.HideLetter:
                    return new StoryLetterHideCommand(info);

                case StoryActionType.Flash:
                    return new StoryScreenFlashCommand(info);

                case StoryActionType.Shake:
                    return new StoryScreenShakeCommand(info);
                    
                default:
                    // Unmapped action types throw NotImplementedException with the type in the
                    // message, so adding a StoryActionType also needs a case here.
                    throw new NotImplementedException("not implements " + info.ActionType);
            }
        }
    }
}
