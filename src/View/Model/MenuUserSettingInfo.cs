/*
 * Holds the editable profile settings, read once from UserDM when constructed. One character list
 * feeds two candidate arrays: favorites marked by the favorite's ID, and icon choices marked by
 * the icon card's character ID. Tags get a leading "no tag" entry, then one entry per owned tag.
 * Selection state lives in the candidate objects, so the Tag and favorite-ID getters recompute
 * from them on every read. UpdateIcon runs at the end of construction and can be called again to
 * pick up icon changes.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// プロフィール設定 (ユーザー設定タブ) の情報
    /// 名前・コメント・ストーリー名・アイコン・お気に入りキャラクター・タグを、構築時に UserDM から読む。
    /// 編集した値はここに保持し、保存時に UserProfileModel が送る。
    /// </summary>
    public class MenuUserSettingInfo
    {
        public MenuUserSettingInfo()
        {
            UserName = UserDM.Name;
            UserNameAfterAt = UserDM.NameAfterAt;
            Message = UserDM.Message;
            FirstName = UserDM.FirstName;
            LastName = UserDM.LastName;

            // Both candidate arrays are built from this one list, so they share order and length.
            var characters = CharacterDM.GetCharacters();
            // FavoriteCharacter is dereferenced directly, so reading it here throws if it is null.
            var favoriteId = UserDM.FavoriteCharacter.Id;
            // A candidate is selected when its ID matches the favorite. If none matches, nothing
            // is selected and CurrentSelectedFavoriteCharacterMId reads 0.
            FavoriteCharacterInfos = characters
                .Select(c => new MenuUserProfileSelectableCharacterInfo(c, c.Id == favoriteId))
                .ToArray();

            // The icon is stored as a card ID, so it is turned into a character ID before marking
            // the matching icon candidate.
            var iconCharacterId = GetIconCharacterMId();
            IconCharacterInfos = characters
                .Select(c => new MenuUserProfileSelectableCharacterPopupInfo(c, c.Id == iconCharacterId))
                .ToArray();

            // The "no tag" entry comes first and is selected when no tag is set.
            var currentTag = UserDM.Tag;
            var tags = new List<MenuUserProfileTagSelectableInfo>();
            tags.Add(new MenuUserProfileTagSelectableInfo(currentTag == null));
            // A tag is selected only when its ID equals the current tag's ID. The null check keeps
            // this from throwing when no tag is set.
            tags.AddRange(UserDM.GetTags().Select(t => new MenuUserProfileTagSelectableInfo(currentTag != null && currentTag.Id == t.Id, t)));
            Tags = tags;

            // This fills IconAssetPath, which would otherwise stay null after construction.
            UpdateIcon();
        }

        /// <summary>
        /// プレイヤー名
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// アカウントのユーザー名 (@以降)
        /// </summary>
        public string UserNameAfterAt { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// ストーリー名(姓)
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// ストーリー名(名)
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// アイコンのアセットパス
        /// </summary>
        public string IconAssetPath { get; private set; }

        /// <summary>
        /// アイコン設定で選ぶキャラクター
        /// </summary>
        public MenuUserProfileSelectableCharacterPopupInfo[] IconCharacterInfos { get; private set; }

        /// <summary>
        /// お気に入りキャラクターの候補
        /// </summary>
        public MenuUserProfileSelectableCharacterInfo[] FavoriteCharacterInfos { get; private set; }

        /// <summary>
        /// 選択中のお気に入りキャラクターのID (未選択は 0)
        /// </summary>
        public int CurrentSelectedFavoriteCharacterMId
        {
            get
            {
                // Reads the live flags, so it reflects edits made after construction. If several
                // candidates are flagged, the first one wins.
                var selected = FavoriteCharacterInfos.FirstOrDefault(c => c.IsSelected);
                return selected == null ? 0 : selected.Id;
            }
        }

        /// <summary>
        /// タグの候補 (先頭は「タグなし」)
        /// </summary>
        public IList<MenuUserProfileTagSelectableInfo> Tags { get; private set; }

        /// <summary>
        /// 選択中のタグの表示名
        /// </summary>
        public string Tag
        {
            get
            {
                // Returns an empty string when no entry is selected.
                var selected = Tags.FirstOrDefault(t => t.IsSelected);
                return selected == null ? string.Empty : selected.Name;
            }
        }

        /// <summary>
        /// 新しいタグがあるか
        /// </summary>
        public bool ExistNewTag
        {
            get { return Tags.Any(t => t.IsNew); }
        }

        /// <summary>
        /// アイコンを現在の設定 (アルバムで変更された場合も含む) から読み直す
        /// </summary>
        public void UpdateIcon()
        {
            // Picks the yokai or the student icon path from the profile's character type; every
            // non-yokai type takes the student path.
            IconAssetPath = UserDM.ProfileCharacterType == CharacterType.Yokai
                ? PathUtil.GetYokaiCardIconPath(UserDM.ProfileCardMId)
                : PathUtil.GetStudentCardIconPath(UserDM.ProfileCardMId);
        }

        /// <summary>
        /// タグ一覧でOKされた選択を、現在の設定にする
        /// </summary>
        public void UpdateTags()
        {
            // Each tag commits its own pending choice; this class keeps no separate selection.
            foreach (var tag in Tags)
            {
                tag.UpdateCurrent();
            }
        }

        /// <summary>
        /// タグを既読にする (Newマークを消す)
        /// </summary>
        public void ReadTags()
        {
            // Clears the new state on every tag, which turns ExistNewTag false if Read clears
            // IsNew.
            foreach (var tag in Tags)
            {
                tag.Read();
            }
        }

        /// <summary>
        /// アイコンのカードのキャラクターID
        /// </summary>
        private static int GetIconCharacterMId()
        {
            // Builds a temporary card VO from the profile card ID only to read its character ID.
            // It uses the same type test as UpdateIcon.
            return UserDM.ProfileCharacterType == CharacterType.Yokai
                ? new YokaiCardVO(UserDM.ProfileCardMId).CharacterMId
                : new StudentCardVO(UserDM.ProfileCardMId).CharacterMId;
        }
    }
}
