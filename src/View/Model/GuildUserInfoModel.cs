/*
 * Backs the view of one guild user's profile, with the user's greetings split into a guild list
 * and an other list, plus sending and deleting greetings and managing the block list. Actions go
 * to GuildDM, and on response the model replaces its greeting lists with new GreetInfo lists built
 * from the returned records. It does not edit the old lists in place. The filter Mode starts on
 * the guild list for the player's own profile and on the other list for anyone else.
 * GetResourcePaths reads the current lists, so call it after they are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
    public class GuildUserInfoModel : GuildBaseModel
    {
        /// <summary>
        /// 現在ユーザー情報表示しているユーザー情報
        /// </summary>
        public GuildUserInfo UserInfo { get; private set; }

        public BindableObject<GuildGreetFilterMode> Mode { get; private set; }

        /// <summary>
        /// Both conditions must hold: the guild feature is open and the player is in a guild.
        /// </summary>
        public bool IsJoinGuild { get { return GuildDM.IsOpen && GuildDM.IsJoinGuild; } }

        /// <summary>
        /// Reassigned as a whole by UpdateGreets and by greet or block responses, so a reference
        /// held by a caller can go stale.
        /// </summary>
        public List<GreetInfo> GuildGreets { get; private set; }

        public List<GreetInfo> OtherGreets { get; private set; }

        /// <summary>
        /// Read from AppParameter on every access, not cached.
        /// </summary>
        public int MaxBlockNum { get { return AppParameter.GuildMaxBlockNum; } }

        public GuildUserInfoModel(GuildUserInfo userInfo, List<GreetInfo> guildGreets, List<GreetInfo> otherGreets)
        {
            this.UserInfo = userInfo;
            this.GuildGreets = guildGreets;
            this.OtherGreets = otherGreets;

            // Own profile (IsMe) starts on the Guild filter, while other users start on Other.
            this.Mode = new BindableObject<GuildGreetFilterMode>(userInfo.IsMe ? GuildGreetFilterMode.Guild : GuildGreetFilterMode.Other);
        }

        /// <summary>
        /// 返歌メッセージを更新する
        /// </summary>
        /// <param name="guildGreets"></param>
        /// <param name="otherGreets"></param>
        public void UpdateGreets(List<GreetInfo> guildGreets, List<GreetInfo> otherGreets)
        {
            // Stores the lists passed in as they are, without copying them.
            this.GuildGreets = guildGreets;
            this.OtherGreets = otherGreets;
        }

        /// <summary>
        /// あいさつを送信する
        /// </summary>
        /// <param name="greet"></param>
        /// <param name="onSuccess"></param>
        /// <param name="guildNotFoundError"></param>
        /// <param name="onNgWordError"></param>
        public void Greet(GuildUserInfo userInfo,string greet, Action onSuccess, Action guildNotFoundError, Action<NgWordErrorInfo> onNgWordError,Action canNotSendError)
        {
            // A successful send refreshes only OtherGreets from the response. GuildGreets stays as
            // it was.
            GuildDM.Greet(userInfo.Id, greet, (greets) =>
            {
                this.OtherGreets = greets.Select(g => new GreetInfo(g)).ToList();
                onSuccess.SafeInvoke();

            }, guildNotFoundError, (ngWardType) =>
            {
                onNgWordError.SafeInvoke(new NgWordErrorInfo(ngWardType));

            }, canNotSendError);
        }

        /// <summary>
        /// あいさつを削除する
        /// </summary>
        /// <param name="greet"></param>
        /// <param name="onSuccess"></param>
        /// <param name="guildNotFoundError"></param>
        /// <param name="alreadyDeleteError"></param>
        public void DeleteGreet(GreetInfo greet, Action onSuccess, Action guildNotFoundError, Action alreadyDeleteError)
        {
            // The success and already-deleted responses both carry fresh lists, and both overwrite
            // the model first. This keeps the model in step with the server even when the delete
            // is refused.
            GuildDM.DeleteGreet(greet.UserId, greet.Id, (guildGreets, otherGreets) =>
            {
                this.GuildGreets = guildGreets.Select(g => new GreetInfo(g)).ToList();
                this.OtherGreets = otherGreets.Select(g => new GreetInfo(g)).ToList();
                onSuccess.SafeInvoke();

            }, guildNotFoundError, (guildGreets, otherGreets) =>
            {
                this.GuildGreets = guildGreets.Select(g => new GreetInfo(g)).ToList();
                this.OtherGreets = otherGreets.Select(g => new GreetInfo(g)).ToList();
                alreadyDeleteError.SafeInvoke();
            });
        }

        /// <summary>
        /// ブロックリスト一覧を表示する
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="notJoinGuildError"></param>
        public void GetBlockList(Action<GuildUserInfo[]> onSuccess, Action notJoinGuildError)
        {
            GuildDM.GetBlockList((blocks) =>
            {
                // Each returned block entry is wrapped with GuildUserInfo.Create.
                onSuccess.SafeInvoke(blocks.Select(GuildUserInfo.Create).ToArray());
            }, notJoinGuildError);
        }

        /// <summary>
        /// ブロックリストに追加する
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="alreadyMaxBlockListError"></param>
        /// <param name="notJoinGuildError"></param>
        public void AddBlockList(GuildUserInfo userInfo, Action<string, GuildUserInfo[]> onSuccess, Action alreadyMaxBlockListError, Action notJoinGuildError)
        {
            GuildDM.AddBlockList(userInfo.Id, (blocks) =>
            {
                // The name in the message comes from the userInfo argument, not from the response.
                string entryMessage = string.Format(Localizer.Localize("UI_TITLE_ADD_BLOCK_LIST_COMPLETE"), userInfo.TotalName);
                onSuccess.SafeInvoke(entryMessage, blocks.Select(GuildUserInfo.Create).ToArray());

            }, alreadyMaxBlockListError, notJoinGuildError);
        }

        /// <summary>
        /// ブロックリストを外す
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="onSuccess"></param>
        /// <param name="notJoinGuildError"></param>
        public void DeleteBlockList(GuildUserInfo userInfo, Action<string, GuildUserInfo[]> onSuccess, Action notJoinGuildError)
        {
            GuildDM.DeleteBlockList(userInfo.Id, (blocks) =>
            {
                string removeMessage = string.Format(Localizer.Localize("UI_TITLE_REMOVE_BLOCK_LIST_COMPLETE"), userInfo.TotalName);
                onSuccess.SafeInvoke(removeMessage, blocks.Select(GuildUserInfo.Create).ToArray());

            }, notJoinGuildError);
        }

        /// <summary>
        /// Works like DeleteBlockList but uses the GuildDM overload that also returns both greeting
        /// lists. Greetings from the unblocked user can then reappear, and both lists are replaced
        /// before onSuccess runs, so the callback sees the refreshed lists.
        /// </summary>
        public void DeleteBlockListAndUpdateGreets(GuildUserInfo userInfo, Action<string, GuildUserInfo[]> onSuccess, Action notJoinGuildError)
        {
            GuildDM.DeleteBlockList(userInfo.Id, (blocks, guildGreets, otherGreets) =>
            {
                this.GuildGreets = guildGreets.Select(g => new GreetInfo(g)).ToList();
                this.OtherGreets = otherGreets.Select(g => new GreetInfo(g)).ToList();

                string removeMessage = string.Format(Localizer.Localize("UI_TITLE_REMOVE_BLOCK_LIST_COMPLETE"), userInfo.TotalName);
                onSuccess.SafeInvoke(removeMessage, blocks.Select(GuildUserInfo.Create).ToArray());

            }, notJoinGuildError);
        }

        /// <summary>
        /// 必要なリソースのパスの一覧を取得する
        /// </summary>
        public string[] GetResourcePaths()
        {
            List<string> paths = new List<string>();

            // Null entries are skipped. Paths are not deduplicated, so a sender with two greetings
            // adds the same profile card path twice.
            for (int i = 0; i < GuildGreets.Count; i++)
            {
                if (GuildGreets[i] == null) { continue; }

                paths.Add(GuildGreets[i].SendUser.ProfileCardStatus.AssetPath);
            }

            // Same walk over the other list, added after the guild list's paths.
            for (int i = 0; i < OtherGreets.Count; i++)
            {
                if (OtherGreets[i] == null) { continue; }

                paths.Add(OtherGreets[i].SendUser.ProfileCardStatus.AssetPath);
            }

            return paths.ToArray();
        }
    }
}
