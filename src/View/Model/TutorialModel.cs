/*
 * Works out where an unfinished tutorial resumes and passes tutorial actions to the data managers:
 * ending it with name registration, starting the tutorial quest with the main deck, and wrapping
 * the three tutorial stories. The progress is computed once in the constructor and is not
 * refreshed afterwards.
 */
using System;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// チュートリアルのModel
    /// </summary>
    public class TutorialModel
    {
        /// <summary>
        /// チュートリアル進捗
        /// </summary>
        public TutorialProgress TutorialProgress { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TutorialModel()
        {
            // Steps are checked in tutorial order and the first unfinished one wins. For example,
            // with story 1 and story 2 read but the quest not cleared, progress becomes Quest. A
            // finished tutorial skips all other checks.
            if(AccountDM.IsEndTutorial)
            {
                TutorialProgress = TutorialProgress.End;
                return;
            }

            if(!StoryDM.GetTutorialStory1().IsRead)
            {
                TutorialProgress = TutorialProgress.Story1;
                return;
            }

            if(!StoryDM.GetTutorialStory2().IsRead)
            {
                TutorialProgress = TutorialProgress.Story2;
                return;
            }

            if(!QuestDM.GetTutorialQuest().IsClear)
            {
                TutorialProgress = TutorialProgress.Quest;
                return;
            }

            if(!StoryDM.GetTutorialStory3().IsRead)
            {
                TutorialProgress = TutorialProgress.Story3;
                return;
            }

            // Reached only when every tutorial story is read and the quest is cleared, so name
            // input is all that remains.
            TutorialProgress = TutorialProgress.InputUserName;
        }

        /// <summary>
        /// チュートリアルを終了する
        /// </summary>
        /// <param name="userName">ユーザ名</param>
        /// <param name="storyFirstName">ストーリー名（苗字）</param>
        /// <param name="storyLastName">ストーリー名（名前）</param>
        /// <param name="onSuccess">APIの成功時にコールバック</param>
        /// <param name="onNgWordError">NGワードがひっかかったときにコールバック</param>
        public void EndTutorial(string userName, string storyFirstName, string storyLastName, Action onSuccess, Action<NgWordErrorInfo> onNgWordError)
        {
            // The raw NG word type from the account manager is wrapped in an NgWordErrorInfo
            // before it reaches the caller.
            AccountDM.EndTutorial(userName, storyFirstName, storyLastName, onSuccess, (ngWardType) => onNgWordError.SafeInvoke(new NgWordErrorInfo(ngWardType)));
        }

        /// <summary>
        /// チュートリアルクエスト開始
        /// </summary>
        /// <param name="successCallback">クエスト情報取得成功</param>
        /// <param name="errorCallback">クエスト情報取得失敗</param>
        public void StartTutorialQuest(Action<BattleVO> successCallback, Action errorCallback)
        {
            var quest = QuestDM.GetTutorialQuest();
            var deck = DeckDM.GetDeck(DeckDM.MainDeckIndex);

            // The same errorCallback fills all three failure slots, so the caller handles every
            // failure path in one place.
            BattleQuestDM.Start(
                quest,
                deck,
                successCallback,
                errorCallback,
                errorCallback,
                errorCallback
            );
        }

        /// <summary>
        /// チュートリアルのストーリー1取得
        /// 【以下についても同じ方法で取得可能】
        /// ストーリー2,ストーリー3
        /// </summary>
        /// <returns>ストーリー1</returns>
        public StoryMainEpisodeInfo GetTutorialStory1()
        {
            // Each call looks the story up again, so the result reflects its current read state.
            return new StoryMainEpisodeInfo(StoryDM.GetTutorialStory1());
        }
        public StoryMainEpisodeInfo GetTutorialStory2()
        {
            return new StoryMainEpisodeInfo(StoryDM.GetTutorialStory2());
        }
        public StoryMainEpisodeInfo GetTutorialStory3()
        {
            return new StoryMainEpisodeInfo(StoryDM.GetTutorialStory3());
        }
    }
}
