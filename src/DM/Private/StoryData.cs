/*
 * Caches the player's story unlock records in four two-level dictionaries. The outer key groups
 * stories by chapter, character or event, and the inner key is StoryIndex. Each Update overload
 * inserts or overwrites one entry per story and removes nothing. EventStoryKey lets event stories
 * be found both from user records and from StoryEventEpisodeMaster entries, because both produce
 * equal keys for the same kind and event id.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// ストーリーデータ
	/// </summary>
	public class StoryData
	{
		/// <summary>
		/// Implementing IEquatable lets Dictionary compare keys without boxing.
		/// </summary>
		public struct EventStoryKey : System.IEquatable<EventStoryKey>
		{
			private EventKind eventKind;
			private int eventId;

			public EventStoryKey(UserEventStory story)
			{
				this.eventKind = story.EventKind;
				this.eventId = story.EventId;
			}

			public EventStoryKey(StoryEventEpisodeMaster story)
			{
				this.eventKind = story.EventKind;
				this.eventId = story.EventId;
			}

			public override bool Equals(object obj)
			{
				return Equals((EventStoryKey)obj);
			}

			public bool Equals(EventStoryKey other)
			{
				return other.eventKind == this.eventKind && other.eventId == this.eventId;
			}

			public override int GetHashCode()
			{
				// XOR of kind and id: kind 1 with id 3 and kind 3 with id 1 both hash to 2. This
				// is allowed, because Equals still tells them apart.
				return (int)this.eventKind ^ this.eventId;
			}
		}

		/// <summary>
		/// メインストーリー解放データリスト
		/// </summary>
		public Dictionary<int, Dictionary<int, UserMainStory>> MainStories { get; private set; }

		/// <summary>
		/// 限定ストーリーデータリスト
		/// </summary>
		public Dictionary<int, Dictionary<int, UserCharacterStory>> CharacterStories { get; private set; }

		/// <summary>
		/// 思い出ストーリーデータリスト
		/// </summary>
		public Dictionary<int, Dictionary<int, UserLetterStory>> LetterStories { get; private set; }

		/// <summary>
		/// イベントストーリーデータリスト
		/// </summary>
		public Dictionary<EventStoryKey, Dictionary<int, UserEventStory>> EventStories { get; private set; }

		public StoryData()
		{
			MainStories = new Dictionary<int, Dictionary<int, UserMainStory>>();
			CharacterStories = new Dictionary<int, Dictionary<int, UserCharacterStory>>();
			LetterStories = new Dictionary<int, Dictionary<int, UserLetterStory>>();
			EventStories = new Dictionary<EventStoryKey, Dictionary<int, UserEventStory>>();
		}

		/// <summary>
		/// メインストーリー解放データを更新
		/// </summary>
		public void Update(UserMainStory[] stories)
		{
			// Stories (chapter 4, index 1) and then (chapter 4, index 2) give MainStories[4] with
			// keys 1 and 2; a later (4, 1) replaces the first.
			foreach (UserMainStory story in stories)
			{
				if (!MainStories.ContainsKey(story.StoryChapterMId))
				{
					// A new chapter starts with an inner dictionary that already holds this story.
					MainStories.Add(story.StoryChapterMId, new Dictionary<int, UserMainStory>() { { story.StoryIndex, story } });
				}
				else if (!MainStories[story.StoryChapterMId].ContainsKey(story.StoryIndex))
				{
					MainStories[story.StoryChapterMId].Add(story.StoryIndex, story);
				}
				else
				{
					MainStories[story.StoryChapterMId][story.StoryIndex] = story;
				}
			}
		}

		/// <summary>
		/// 限定ストーリー解放データを更新
		/// </summary>
		public void Update(UserCharacterStory[] stories)
		{
			foreach (UserCharacterStory story in stories)
			{
				// Keyed by CharacterMId like LetterStories, but kept in a separate dictionary.
				if (!CharacterStories.ContainsKey(story.CharacterMId))
				{
					CharacterStories.Add(story.CharacterMId, new Dictionary<int, UserCharacterStory>() { { story.StoryIndex, story } });
				}
				else if (!CharacterStories[story.CharacterMId].ContainsKey(story.StoryIndex))
				{
					CharacterStories[story.CharacterMId].Add(story.StoryIndex, story);
				}
				else
				{
					CharacterStories[story.CharacterMId][story.StoryIndex] = story;
				}
			}
		}

		/// <summary>
		/// 思い出ストーリー解放データを更新
		/// </summary>
		public void Update(UserLetterStory[] stories)
		{
			foreach (UserLetterStory story in stories)
			{
				if (!LetterStories.ContainsKey(story.CharacterMId))
				{
					LetterStories.Add(story.CharacterMId, new Dictionary<int, UserLetterStory>() { { story.StoryIndex, story } });
				}
				else if (!LetterStories[story.CharacterMId].ContainsKey(story.StoryIndex))
				{
					LetterStories[story.CharacterMId].Add(story.StoryIndex, story);
				}
				else
				{
					LetterStories[story.CharacterMId][story.StoryIndex] = story;
				}
			}
		}

		/// <summary>
		/// イベントストーリー解放データを更新
		/// </summary>
		public void Update(UserEventStory[] stories)
		{
			foreach (UserEventStory story in stories)
			{
				// The key combines kind and id, so stories with the same event id but different
				// kinds stay apart.
				var storyKey = new EventStoryKey(story);
				if (!EventStories.ContainsKey(storyKey))
				{
					EventStories.Add(storyKey, new Dictionary<int, UserEventStory>() { { story.StoryIndex, story } });
				}
				else if (!EventStories[storyKey].ContainsKey(story.StoryIndex))
				{
					EventStories[storyKey].Add(story.StoryIndex, story);
				}
				else
				{
					EventStories[storyKey][story.StoryIndex] = story;
				}
			}
		}
	}
}
