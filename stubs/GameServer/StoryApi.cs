// Stand-in for the game's server: the story area. story/read_main_story, read_character_story,
// read_letter_story and read_event_story mark an episode of the master read for the caller; the
// first read puts the episode's reward into the present box. An episode the master lacks, one
// still locked for the player, or one whose previous episode is unread is refused.
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class StoryApi
    {
        public static void Register(Api api)
        {
            api.Add<ReadMainStoryRequest>(ReadMain);
            api.Add<ReadCharacterStoryRequest>(ReadCharacter);
            api.Add<ReadLetterStoryRequest>(ReadLetter);
            api.Add<ReadEventStoryRequest>(ReadEvent);
        }

        static ApiResponseData ReadMain(ReadMainStoryRequest req, Session s)
        {
            var a = s.Account;
            var story = req.Story ?? throw new ApiException(ApplicationError.InvalidInputData);
            var episodes = s.Master.Table("m_story_main_episode")
                .OrderBy(r => r.Int("story_chapter_m_id")).ThenBy(r => r.Int("story_index")).ToList();
            var at = episodes.FindIndex(r => r.Int("story_chapter_m_id") == story.StoryChapterMId && r.Int("story_index") == story.StoryIndex);
            if (at < 0) { throw new ApiException(ApplicationError.InvalidInputData); }
            // Main episodes are read in order (chapter, then index), each once the level allows.
            var previous = at == 0 ? null : episodes[at - 1];
            if (a.Level < episodes[at].Int("require_user_lv")
                || (previous != null && !a.HasReadMainStory(previous.Int("story_chapter_m_id"), previous.Int("story_index"))))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            AccountApi.ReadMainStory(s.World, a, story.StoryChapterMId, story.StoryIndex);
            return new ReadMainStoryResponse();
        }

        static ApiResponseData ReadCharacter(ReadCharacterStoryRequest req, Session s)
        {
            var a = s.Account;
            var story = req.Story ?? throw new ApiException(ApplicationError.InvalidInputData);
            var episodes = s.Master.Table("m_story_character_episode")
                .Where(r => r.Int("character_m_id") == story.CharacterMId).OrderBy(r => r.Int("story_index")).ToList();
            var at = episodes.FindIndex(r => r.Int("story_index") == story.StoryIndex);
            if (at < 0) { throw new ApiException(ApplicationError.InvalidInputData); }
            var episode = episodes[at];
            bool Read(int index) => a.CharacterStories.Any(x => x.CharacterMId == story.CharacterMId && x.StoryIndex == index);
            // In order, and only once the character's intimacy (its album) reaches the episode's.
            if ((at > 0 && !Read(episodes[at - 1].Int("story_index"))) || Intimacy(s, a, story.CharacterMId) < episode.Int("require_intimacy_point"))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            if (!Read(story.StoryIndex))
            {
                a.CharacterStories.Add(new UserCharacterStory(story.CharacterMId, story.StoryIndex));
                Reward(s, a, episode, ItemHistoryReason.CharacterStory, story.CharacterMId, story.StoryIndex);
            }
            return new ReadCharacterStoryResponse();
        }

        static ApiResponseData ReadLetter(ReadLetterStoryRequest req, Session s)
        {
            var a = s.Account;
            var story = req.Story ?? throw new ApiException(ApplicationError.InvalidInputData);
            var letter = s.Master.Table("m_story_letter_episode")
                .FirstOrDefault(r => r.Int("character_m_id") == story.CharacterMId && r.Int("story_index") == story.StoryIndex);
            if (letter == null) { throw new ApiException(ApplicationError.InvalidInputData); }
            // A letter that asks for an item opens only while the player holds that many.
            var item = letter.IntOrNull("require_item_m_id");
            if (item != null && Inventory.Held(a, s.Master, item.Value) < (letter.IntOrNull("require_item_ammount") ?? 0))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            if (!a.LetterStories.Any(x => x.CharacterMId == story.CharacterMId && x.StoryIndex == story.StoryIndex))
            {
                a.LetterStories.Add(new UserLetterStory(story.CharacterMId, story.StoryIndex));
                Reward(s, a, letter, ItemHistoryReason.LetterStory, story.CharacterMId, story.StoryIndex);
            }
            return new ReadLetterStoryResponse();
        }

        static ApiResponseData ReadEvent(ReadEventStoryRequest req, Session s)
        {
            var a = s.Account;
            var story = req.Story ?? throw new ApiException(ApplicationError.InvalidInputData);
            var episodes = s.Master.Table("m_story_event_episode")
                .Where(r => r.Int("event_kind") == (int)story.EventKind && r.Int("event_id") == story.EventId).OrderBy(r => r.Int("story_index")).ToList();
            var at = episodes.FindIndex(r => r.Int("story_index") == story.StoryIndex);
            var chapter = s.Master.Table("m_story_event_chapter").FirstOrDefault(r => r.Int("event_kind") == (int)story.EventKind && r.Int("event_id") == story.EventId);
            if (at < 0 || chapter == null || chapter.Long("start_at") > s.Now) { throw new ApiException(ApplicationError.InvalidInputData); }
            bool Read(int index) => a.EventStories.Any(x => x.EventKind == story.EventKind && x.EventId == story.EventId && x.StoryIndex == index);
            if (at > 0 && !Read(episodes[at - 1].Int("story_index"))) { throw new ApiException(ApplicationError.InvalidInputData); }
            // An item collect event's episode opens once the player holds require_variable1 of the event's item.
            if (story.EventKind == EventKind.ItemCollect)
            {
                var collect = s.Master.Table("m_quest_event_item_collect").FirstOrDefault(r => r.Int("event_id") == story.EventId);
                int.TryParse(episodes[at].Str("require_variable1"), out var need);
                if (collect == null || Inventory.Held(a, s.Master, collect.Int("item_m_id")) < need) { throw new ApiException(ApplicationError.InvalidInputData); }
            }
            // A guild battle event's episode opens once the player holds require_variable2 of the item require_variable1.
            if (story.EventKind == EventKind.GvgPoint)
            {
                int.TryParse(episodes[at].Str("require_variable1"), out var item);
                int.TryParse(episodes[at].Str("require_variable2"), out var need);
                if (Inventory.Held(a, s.Master, item) < need) { throw new ApiException(ApplicationError.InvalidInputData); }
            }
            if (!Read(story.StoryIndex))
            {
                a.EventStories.Add(new UserEventStory(story.EventKind, story.EventId, story.StoryIndex));
                Reward(s, a, episodes[at], ItemHistoryReason.EventStory, story.EventId, story.StoryIndex);
            }
            return new ReadEventStoryResponse();
        }

        /// <summary>The episode's reward (reward_item_m_id, reward_item_amount) into the present box.</summary>
        static void Reward(Session s, Account a, Row episode, ItemHistoryReason reason, long id, long index)
        {
            var item = episode.IntOrNull("reward_item_m_id");
            if (item != null && episode.Int("reward_item_amount") > 0)
            {
                s.World.AddPresent(a, item.Value, episode.Int("reward_item_amount"), reason, id, index);
            }
        }

        /// <summary>A character's intimacy, as the client counts it: each of its student cards at the album's
        /// MAX_INTIMACY adds its rarity's RAREn_INTIMACY_POINT; yokai have none.</summary>
        static int Intimacy(Session s, Account a, int characterMId)
        {
            var m = s.Master;
            return a.StudentAlbums.Values
                .Select(al => new { al, card = m.StudentCard(al.StudentCardMId) })
                .Where(x => x.card != null && x.card.Int("character_m_id") == characterMId && x.al.Intimacy >= m.IntParam("MAX_INTIMACY"))
                .Sum(x => m.IntParam("RARE" + x.card.Int("rare") + "_INTIMACY_POINT"));
        }
    }
}
