/*
 * Holds one shared set of game data containers, created on first read of Instance and discarded by
 * Reset. The constructor builds a fresh object for each of the sixteen data properties, so every
 * container exists as soon as the store does. The setters are private, so outside code can read
 * the containers but cannot replace them. After Reset, the next Instance read builds a new store
 * with new containers, while references taken earlier still point at the old ones.
 */
using UnityEngine;

namespace Product.DM.Private
{
    public class DataStore
    {
        private static DataStore instance = null;

        /// <summary>
        /// Because this constructor is public, code can also build separate stores that Instance
        /// never returns.
        /// </summary>
        public DataStore()
        {
            this.UserData = new UserData();
            this.ItemData = new ItemData();
            this.QuestData = new QuestData();
            this.CharacterData = new CharacterData();
            this.PatData = new PatData();
            this.DeckData = new DeckData();
            this.OptionData = new OptionData();
            this.EasyTutorialData = new EasyTutorialData();
            this.StoryData = new StoryData();
            this.PresentBoxData = new PresentBoxData();
            this.LoginBonusData = new LoginBonusData();
            this.GuildData = new GuildData();
            this.ChatData = new ChatData();
            this.NotificationData = new NotificationData();
            this.StampData = new StampData();
            this.MissionData = new MissionData();
        }

        public static DataStore Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DataStore();
                }
                return instance;
            }
        }

        public static void Reset()
        {
            // This only clears the static reference, and the next Instance read rebuilds every
            // container.
            instance = null;
        }

        public UserData UserData { get; private set; }
        public ItemData ItemData{ get; private set; }
        public QuestData QuestData { get; private set; }
        public CharacterData CharacterData { get; private set; }
        public PatData PatData { get; private set; }
        public DeckData DeckData { get; private set; }
        public OptionData OptionData { get; private set; }
        public EasyTutorialData EasyTutorialData { get; private set; }
        public StoryData StoryData { get; private set; }
        public PresentBoxData PresentBoxData { get; private set; }
        public LoginBonusData LoginBonusData { get; private set; }
        public GuildData GuildData { get; private set; }
        public ChatData ChatData { get; private set; }
        public NotificationData NotificationData { get; private set; }
        public StampData StampData { get; private set; }
        public MissionData MissionData { get; private set; }
    }
}
