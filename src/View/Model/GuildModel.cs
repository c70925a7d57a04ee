/*
 * Backs a guild screen for members, holding the current GuildInfo snapshot, the view and sub-view
 * modes, and a rolling list of received chat messages. Most operations forward to GuildDM. On
 * success, and on several server-side errors that carry a guild value object, they replace
 * GuildInfo with a fresh snapshot before calling back, so the view sees the server's latest state.
 * Chat works as a subscription: InitializeReceiver must run before SetChatReceiver because it
 * replaces the Chats container, and FinalizeReceiver removes the GuildChatDM subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
	public class GuildModel : GuildBaseModel
	{
		/// <summary>
		/// Replaced wholesale by InitializeReceiver, so handlers added before that call stay on the
		/// discarded instance.
		/// </summary>
		private BindableObject<List<ChatInfo>> Chats;

		public GuildModel(GuildViewMode mode, GuildInfo guild)
			: base()
		{
			this.GuildInfo = guild;
			Mode = new BindableObject<GuildViewMode>(mode);
			SubMode = new BindableObject<GuildInfoSubMode>(GuildInfoSubMode.Top);
			Chats = new BindableObject<List<ChatInfo>>(new List<ChatInfo>());
		}

		public BindableObject<GuildViewMode> Mode { get; private set; }
		public BindableObject<GuildInfoSubMode> SubMode { get; private set; }
		public GuildInfo GuildInfo { get; private set; }
		public int GuildMaxApplicantNum { get { return AppParameter.GuildMaxApplicantNum; } }
		public bool HasNewApplicant { get { return GuildDM.IsNewApplicant; } }
		public bool HasNewMember { get { return GuildDM.IsNewMember; } }
		public bool HasNewChat { get { return GuildChatDM.IsNewChat; } }

		public void UpdateBbs(string bbs, Action onSuccess, Action guildNotFoundError, Action<NgWordErrorInfo> onNgWordError, Action permissionDeniedError)
		{
			GuildDM.UpdateBbs(bbs, (GuildVO vo) => {
				// Success and permission-denied both return the guild, so GuildInfo is refreshed
				// in either case before the callback runs.
				this.GuildInfo = GuildInfo.Create(vo);
				onSuccess.SafeInvoke();
			}, guildNotFoundError, (UserInputType ngWardType) => {
				onNgWordError.SafeInvoke(new NgWordErrorInfo(ngWardType));
			}, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				permissionDeniedError.SafeInvoke();
			});
		}

		public void UpdateSetting(GuildSettingInfo info, Action onSuccess, Action onNothingInputError, Action guildNotFoundError, Action<NgWordErrorInfo> onNgWordError, Action permissionDeniedError)
		{
			// A null or empty name fails locally through onNothingInputError and no server call is
			// made; the other fields are not checked here.
			if (string.IsNullOrEmpty(info.Name))
			{
				onNothingInputError.SafeInvoke();
				return;
			}

			GuildDM.UpdateSetting(
				info.Name,
				info.MoodType1,
				info.MoodType2,
				info.AutoApproval,
				info.Introduction,
				(GuildVO vo) => {
					this.GuildInfo = GuildInfo.Create(vo);
					onSuccess.SafeInvoke();
				},
				guildNotFoundError,
				(UserInputType ngWardType) => {
					onNgWordError.SafeInvoke(new NgWordErrorInfo(ngWardType));
				},
				(GuildVO vo) => {
					this.GuildInfo = GuildInfo.Create(vo);
					permissionDeniedError.SafeInvoke();
				}
			);
		}

		public void GetApplicants(Action<OtherUserInfo[]> onSuccess, Action guildNotFoundError, Action permissionDeniedError)
		{
			GuildDM.GetApplicants((List<OtherUserVO> vo) => {
				onSuccess.SafeInvoke(vo.Select(OtherUserInfo.Create).ToArray());
			}, guildNotFoundError, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				permissionDeniedError.SafeInvoke();
			});
		}

		public void Approve(OtherUserInfo user, Action<string, OtherUserInfo[]> onSuccess, Action guildNotFoundError, Action<OtherUserInfo[]> alreadyProcessedError, Action alreadyMaxMemberError, Action permissionDeniedError)
		{
			// Both success and the already-processed error return the remaining applicant list so
			// the caller can redraw it; the success message fills the localized template with the
			// applicant's TotalName.
			GuildDM.Approve(user.Id, (GuildVO guild, List<OtherUserVO> applicants) => {
				this.GuildInfo = GuildInfo.Create(guild);
				onSuccess.SafeInvoke(
					string.Format(Localizer.Localize("UI_DES_COMPLETE_APPROVE"), user.TotalName),
					applicants.Select(OtherUserInfo.Create).ToArray()
				);
			}, guildNotFoundError, (GuildVO guild, List<OtherUserVO> applicants) => {
				this.GuildInfo = GuildInfo.Create(guild);
				alreadyProcessedError.SafeInvoke(applicants.Select(OtherUserInfo.Create).ToArray());
			}, (GuildVO guild) => {
				this.GuildInfo = GuildInfo.Create(guild);
				alreadyMaxMemberError.SafeInvoke();
			}, (GuildVO guild) => {
				this.GuildInfo = GuildInfo.Create(guild);
				permissionDeniedError.SafeInvoke();
			});
		}

		public void Reject(OtherUserInfo user, Action<string, OtherUserInfo[]> onSuccess, Action guildNotFoundError, Action alreadyProcessedError, Action permissionDeniedError)
		{
			GuildDM.Reject(user.Id, (GuildVO guild, List<OtherUserVO> applicants) => {
				this.GuildInfo = GuildInfo.Create(guild);
				onSuccess.SafeInvoke(
					string.Format(Localizer.Localize("UI_DES_COMPLETE_REJECT"), user.TotalName),
					applicants.Select(OtherUserInfo.Create).ToArray()
				);
			}, guildNotFoundError, (GuildVO guild) => {
				// Unlike Approve, the already-processed error here carries no applicant list.
				this.GuildInfo = GuildInfo.Create(guild);
				alreadyProcessedError.SafeInvoke();
			}, (GuildVO guild) => {
				this.GuildInfo = GuildInfo.Create(guild);
				permissionDeniedError.SafeInvoke();
			});
		}

		/// <summary>
		/// Leader and sub-leader changes report only a missing-member error, and GuildInfo is
		/// refreshed from the returned guild on both outcomes.
		/// </summary>
		public void TransferLeader(GuildUserInfo user, Action<string> onSuccess, Action notExistMemberError)
		{
			GuildDM.TransferLeader(user.Id, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				onSuccess.SafeInvoke(string.Format(Localizer.Localize("UI_DES_COMPLETE_TRANSFER_LEADER"), user.TotalName));
			}, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				notExistMemberError.SafeInvoke();
			});
		}

		public void SetSubLeader(GuildUserInfo user, Action<string> onSuccess, Action notExistMemberError)
		{
			GuildDM.SetSubLeader(user.Id, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				onSuccess.SafeInvoke(string.Format(Localizer.Localize("UI_DES_COMPLETE_APPOINT_TO_SUBLEADER"), user.TotalName));
			}, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				notExistMemberError.SafeInvoke();
			});
		}

		public void Kick(GuildUserInfo user, Action<string> onSuccess, Action guildNotFoundError, Action notExistMemberError, Action permissionDeniedError)
		{
			GuildDM.Kick(user.Id, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				onSuccess.SafeInvoke(string.Format(Localizer.Localize("UI_TITLE_KICK_COMPLETE"), user.TotalName));
			}, guildNotFoundError, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				notExistMemberError.SafeInvoke();
			}, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				permissionDeniedError.SafeInvoke();
			});
		}

		public void Leave(Action<string> onSuccess, Action leaderError, Action alreadyLeavedError)
		{
			// The success path gets no guild object, so the message uses the name from the
			// GuildInfo held before leaving.
			GuildDM.Leave(()=> {
				onSuccess.SafeInvoke(string.Format(Localizer.Localize("UI_TITLE_LEAVE_COMPLETE"), this.GuildInfo.Setting.Name));
			}, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				leaderError.SafeInvoke();
			}, alreadyLeavedError);
		}

		public void Dissolve(Action<string> onSuccess, Action existMemberError)
		{
			// As with Leave, the name comes from the snapshot held before the call; if members
			// remain, the returned guild replaces GuildInfo.
			GuildDM.Dissolve(() => {
				onSuccess.SafeInvoke(string.Format(Localizer.Localize("UI_TITLE_DISSOLVE_COMPLETE"), this.GuildInfo.Setting.Name));
			}, (GuildVO vo) => {
				this.GuildInfo = GuildInfo.Create(vo);
				existMemberError.SafeInvoke();
			});
		}

		/// <summary>
		/// Starts each subscription with an empty chat list, dropping messages kept from an earlier
		/// session, then routes incoming chat batches to ReceiveChat.
		/// </summary>
		public void InitializeReceiver()
		{
			Chats = new BindableObject<List<ChatInfo>>(new List<ChatInfo>());
			GuildChatDM.AddReceiveEvent(GuildChatDM.ReceiveEventType.Chat, ReceiveChat);
		}

		public void FinalizeReceiver()
		{
			GuildChatDM.RemoveReceiveEvent(GuildChatDM.ReceiveEventType.Chat);
		}

		public void SetChatReceiver(Action<List<ChatInfo>> receiver)
		{
			// The receiver is invoked at once with the current list, so it sees messages already
			// received, not only later ones.
			Chats.AddHandler(receiver, false);
			receiver.SafeInvoke(Chats.Value);
		}

		public void RemoveChatReceiver(Action<List<ChatInfo>> receiver)
		{
			Chats.RemoveHandler(receiver);
		}

		public List<StampInfo> GetStamps()
		{
			return StampDM.GetList(null, true).Select(StampInfo.Create).ToList();
		}

		public void Send(string message, Action onSuccess, Action<NgWordErrorInfo> onNgWordError, Action notJoinGuildError)
		{
			// The caller's onSuccess runs only after the new chats are marked read, since it is
			// handed to ReadNewChat rather than called directly.
			GuildChatDM.Send(message, () => {
				GuildChatDM.ReadNewChat(onSuccess);
			}, (UserInputType ngWardType) => {
				onNgWordError.SafeInvoke(new NgWordErrorInfo(ngWardType));
			}, notJoinGuildError);
		}

		public void Send(StampInfo stamp, Action onSuccess, Action notJoinGuildError)
		{
			GuildChatDM.Send(stamp.StampType, stamp.Id, () => {
				GuildChatDM.ReadNewChat(onSuccess);
			}, notJoinGuildError);
		}

		public void ReadNewMember(Action onSuccess)
		{
			GuildDM.ReadNewMember(onSuccess);
		}

		public void ReadNewChat(Action onSuccess)
		{
			GuildChatDM.ReadNewChat(onSuccess);
		}

		public string LocalizeWithGroup(string formatkey, GuildInfo info)
		{
			return string.Format(Localizer.Localize(formatkey), info.Setting.Name);
		}

		public string[] GetResourcePaths()
		{
			List<string> paths = new List<string> ();
			List<GuildUserInfo> userInfos = this.GuildInfo.Members;
			// Collects two paths per member; null slots in Members are skipped, and duplicate
			// paths are kept.
			foreach (GuildUserInfo info in userInfos) {
				if (info == null) {
					continue;
				}
				paths.Add (info.ProfileCardStatus.StripAssetPath);
				paths.Add (info.ProfileCardStatus.AssetPath);
			}
			return paths.ToArray ();
		}


		private void ReceiveChat(List<ChatVO> vo)
		{
			// A null or empty batch returns early, leaving Chats.Value untouched.
			if (vo == null || vo.Count == 0)
			{
				return;
			}
			// Copies the current list instead of appending to it, so the list already handed to
			// receivers is not changed.
			List<ChatInfo> list = new List<ChatInfo>(Chats.Value);
			list.AddRange(vo.Select(ChatInfo.Create).ToList());
			// Keeps only the newest GuildChatMaxCount entries. With a limit of 100, 95 held plus
			// 10 new gives 105, so the first 5 are skipped and the last 100 kept; below the limit
			// the skip count clamps to 0.
			Chats.Value = list.Skip(Mathf.Max(0, list.Count() - AppParameter.GuildChatMaxCount)).ToList();
		}
	}
}
