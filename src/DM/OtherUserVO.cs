/*
 * Builds a read-only profile of another player from either an OtherUser or an ApplicantUser
 * record. Both public constructors pass the same fields to one protected constructor. That
 * constructor also turns an optional tag item id into a TagVO. IsMe is checked against the
 * logged-in user on each read.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class OtherUserVO
    {
        /// <summary>
        /// Shared target of both public constructors. It keeps the field copying in one place, so a
        /// new field only has to be added here and in each call.
        /// </summary>
        protected OtherUserVO(int id, string name, string nameAfterAt, string message, int? tagItemMId,
            int favoriteCharacterMId, CharacterType profileCharacterType, int profileCardMId, int level,
            int lastLoginAt)
        {
            Id = id;
            Name = name;
            NameAfterAt = nameAfterAt;
            Message = message;
            // Tag is null when the user has no tag item. Otherwise it wraps the item master looked
            // up by id.
            Tag = tagItemMId.HasValue ? new TagVO(false, ItemMaster.Get(tagItemMId.Value), 1) : null;
            FavoriteCharacterMId = favoriteCharacterMId;
            ProfileCharacterType = profileCharacterType;
            ProfileCardMId = profileCardMId;
            Level = level;
            LastLoginAt = lastLoginAt;
        }

        public OtherUserVO(OtherUser otherUser) :
            this(otherUser.Id, otherUser.Name, otherUser.NameAfterAt, otherUser.Message, otherUser.TagItemMId,
                otherUser.FavoriteCharacterMId, otherUser.ProfileCharacterType, otherUser.ProfileCardMId,
                otherUser.Level, otherUser.LastLoginAt)
        {
        }

        public OtherUserVO(ApplicantUser applicantUser) :
            this(applicantUser.Id, applicantUser.Name, applicantUser.NameAfterAt, applicantUser.Message,
                applicantUser.TagItemMId,
                applicantUser.FavoriteCharacterMId, applicantUser.ProfileCharacterType, applicantUser.ProfileCardMId,
                applicantUser.Level, applicantUser.LastLoginAt)
        {
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string NameAfterAt { get; private set; }

        public string Message { get; private set; }

        public TagVO Tag { get; private set; }

        public int FavoriteCharacterMId { get; private set; }

        public CharacterType ProfileCharacterType { get; private set; }

        public int ProfileCardMId { get; private set; }

        public int Level { get; private set; }

        public int LastLoginAt { get; private set; }

        /// <summary>
        /// Compares against DataStore's current UserId each time it is read, so there is no cached
        /// value.
        /// </summary>
        public bool IsMe
        {
            get { return Id == DataStore.Instance.UserData.UserId; }
        }
    }
}
