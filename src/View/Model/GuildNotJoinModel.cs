/*
 * Backs the guild screen for a player not in a guild, with guild creation, recommended and
 * filtered search, direct join, and applying to or cancelling an application. Each action forwards
 * to GuildDM with success and failure callbacks, wraps the returned records in GuildInfo and
 * builds localized messages for the caller. ApplyingGuild is the model's shared state: Apply sets
 * it on success, CancelApply clears it on success, and IsAble2JoinRequest is true only while it is
 * null.
 */
using System;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    public class GuildNotJoinModel : GuildBaseModel
    {
        /// <summary>
        /// 作成したいギルド名
        /// </summary>
        public GuildCreateInfo CreateInfo { get; private set; }

        /// <summary>
        /// 申請中のギルド
        /// </summary>
        public GuildInfo ApplyingGuild { get; private set; }

        public BindableObject<GuildNotJoinViewMode> Mode { get; private set; }

        /// <summary>
        /// 加入申請・加入申請取り下げ出来るか
        /// </summary>
        public bool IsAble2JoinRequest { get { return ApplyingGuild == null; } }

        public GuildSeachInfo SearchInfo { get; private set; }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="applyingGuild"></param>
        public GuildNotJoinModel(GuildNotJoinViewMode mode, GuildInfo applyingGuild)
        {
            // A null applyingGuild means no application is pending, so IsAble2JoinRequest starts
            // out true.
            this.ApplyingGuild = applyingGuild;

            // Wraps the starting mode in a BindableObject so views can bind to it.
            this.Mode = new BindableObject<GuildNotJoinViewMode>(mode);
            this.CreateInfo = new GuildCreateInfo();
            // Builds the character list once, from every character CharacterDM returns, so
            // SearchInfo does not change when characters change later.
            this.SearchInfo = new GuildSeachInfo(CharacterDM.GetCharacters().Select(vo => new CharacterInfo(vo)).ToArray());
        }

        /// <summary>
        /// ギルドを作成する
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onNothingInputError"></param>
        /// <param name="onNgWordError"></param>
        /// <param name="onAlreadyJoinGuildError"></param>
        public void Create(Action<string> onSuccess, Action onNothingInputError, Action<NgWordErrorInfo> onNgWordError, Action onAlreadyJoinGuildError)
        {
            // 入力チェック
            if (string.IsNullOrEmpty(this.CreateInfo.Name))
            {
                // A null or empty name stops here before any request is sent, but a name of only
                // spaces passes this check.
                onNothingInputError.SafeInvoke();
                return;
            }

            // The CreateInfo fields are read when the request is sent, but the success message
            // reads CreateInfo.Name only when the response arrives.
            GuildDM.Create(this.CreateInfo.Name, this.CreateInfo.MoodType1, this.CreateInfo.MoodType2, this.CreateInfo.AutoApproval, this.CreateInfo.Introduction, () =>
            {
                string message = string.Format(Localizer.Localize("UI_TITLE_CREATE_GROUP_FORMAT"), this.CreateInfo.Name);
                onSuccess.SafeInvoke(message);

            }, (inputType) =>
            {
                // The input type from the rejection is wrapped in NgWordErrorInfo so the caller
                // can tell which input held the banned word.
                onNgWordError.SafeInvoke(new NgWordErrorInfo(inputType));

            }, onAlreadyJoinGuildError);
        }

        /// <summary>
        /// おすすめのギルドを検索する
        /// </summary>
        /// <param name="callback"></param>
        public void SearchGuild(Action<GuildInfo> callback)
        {
            // Returns one recommended guild per call, wrapped in GuildInfo.
            GuildDM.GetRecommendGuild((vo) =>
            {
                callback.SafeInvoke(GuildInfo.Create(vo));
            });
        }

        /// <summary>
        /// ギルドを検索する
        /// </summary>
        /// <param name="info"></param>
        /// <param name="callback"></param>
        public void SearchGuilds(GuildSeachInfo info, Action<GuildInfo[]> callback)
        {
            // Uses the filters in the info argument, not this.SearchInfo, so the caller chooses
            // which filter set to send.
            GuildDM.SearchGuilds(info.MoodType1, info.MoodType2, info.AutoApproval, info.FavoriteCharacterMId, info.IsExistCharacter, info.SortType, info.IsIncludeFullMember, (vos) =>
            {
                callback.SafeInvoke(vos.Select(GuildInfo.Create).ToArray());
            });
        }

        /// <summary>
        /// ギルドに参加する
        /// </summary>
        /// <param name="guild"></param>
        /// <param name="onSuccess"></param>
        /// <param name="guildNotFoundError"></param>
        /// <param name="changeSettingCallback"></param>
        /// <param name="maxMemberCallback"></param>
        public void Join(GuildInfo guild, Action<GuildInfo> onSuccess, Action guildNotFoundError, Action<string, GuildInfo> changeSettingCallback, Action<string, GuildInfo> maxMemberCallback)
        {
            // Every outcome except guild-not-found hands back a fresh GuildInfo built from the
            // server's current record. The error messages name that record, so they show the
            // guild's current name.
            GuildDM.DirectJoin(guild.Id, (newVo) =>
            {
                onSuccess.SafeInvoke(GuildInfo.Create(newVo));

            }, guildNotFoundError, (newVo) =>
            {
                string message = string.Format(Localizer.Localize("UI_DES_GROUP_SETTINGS_CHANGE_ERROR_FORMAT"), newVo.Name);
                changeSettingCallback.SafeInvoke(message, GuildInfo.Create(newVo));

            }, (newVo) =>
            {
                string message = string.Format(Localizer.Localize("UI_DES_GROUP_MAX_MEMBER_COUNT_ERROR_FORMAT"), newVo.Name);
                maxMemberCallback.SafeInvoke(message, GuildInfo.Create(newVo));
            });
        }

        /// <summary>
        /// ギルドに加入申請する
        /// </summary>
        /// <param name="guild"></param>
        /// <param name="onSuccess"></param>
        /// <param name="guildNotFoundError"></param>
        /// <param name="changeSettingCallback"></param>
        /// <param name="maxApplicantCallback"></param>
        public void Apply(GuildInfo guild, Action<string> onSuccess, Action guildNotFoundError, Action<string, GuildInfo> changeSettingCallback, Action<string, GuildInfo> maxApplicantCallback)
        {
            GuildDM.Apply(guild.Id, (vo) =>
            {
                // Replacing ApplyingGuild with the server's record makes IsAble2JoinRequest false,
                // so later apply or cancel requests are blocked in the view until CancelApply
                // succeeds.
                this.ApplyingGuild = GuildInfo.Create(vo);

                string message = string.Format(Localizer.Localize("UI_DES_COMPLETE_APPLY_GROUP_FORMAT"), this.ApplyingGuild.Setting.Name);
                onSuccess.SafeInvoke(message);

            }, guildNotFoundError, (vo) =>
            {
                string message = string.Format(Localizer.Localize("UI_DES_GROUP_SETTINGS_CHANGE_ERROR_FORMAT"), vo.Name);
                changeSettingCallback.SafeInvoke(message, GuildInfo.Create(vo));

            }, (vo) =>
            {
                // Unlike the other failure messages, this one has no format argument, so the guild
                // name is not included.
                string message = Localizer.Localize("UI_DES_GROUP_MAX_APPLYING_COUNT_ERROR");
                maxApplicantCallback.SafeInvoke(message, GuildInfo.Create(vo));
            });
        }

        /// <summary>
        /// ギルドへの加入申請をキャンセルする
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onAlreadyProcessedError"></param>
        public void CancelApply(Action<string> onSuccess, Action<GuildInfo> onAlreadyProcessedError)
        {
            GuildDM.CancelApply(() =>
            {
                // The message is built before ApplyingGuild is cleared because it reads the
                // pending guild's name. Swapping these two lines would dereference null.
                string message = string.Format(Localizer.Localize("UI_TITLE_SUCCESS_CANCEL_APPLYING_FORMAT"), this.ApplyingGuild.Setting.Name);
                this.ApplyingGuild = null;
                onSuccess.SafeInvoke(message);

            }, (vo) =>
            {
                // When the application was already processed, ApplyingGuild is left as it was.
                // Only the server's current record is passed on.
                onAlreadyProcessedError.SafeInvoke(GuildInfo.Create(vo));
            });
        }

        /// <summary>
        /// ギルド情報を埋め込んだ文字列に翻訳する
        /// </summary>
        /// <returns></returns>
        public string LocalizeWithGroup(string formatkey, GuildInfo info)
        {
            string format = Localizer.Localize(formatkey);
            // The localized format must have a {0} slot, which is filled with the guild's name.
            return string.Format(format, info.Setting.Name);
        }
    }
}
