/*
 * Shared base for guild screens. It reports the Guild information type and turns GuildDM calls
 * about guilds and greetings into calls that hand view-side Info objects to the caller's
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
	public abstract class GuildBaseModel : InformationModel
	{
		protected GuildBaseModel() : base() { }

		protected override InformationType InformationType { get { return InformationType.Guild; } }

		/// <summary>
		/// Static, so it can be called without an instance, and it touches no model state.
		/// </summary>
		public static void GetMyGuild(Action<GuildInfo> onSuccess)
		{
			GuildDM.GetMyGuild((GuildVO guild) => {
				onSuccess.SafeInvoke(GuildInfo.Create(guild));
			});
		}

		public void SearchGuild(long guildId, Action<GuildInfo> callback)
		{
			GuildDM.SearchGuild(guildId, (GuildVO vo) => {
				callback.SafeInvoke(GuildInfo.Create(vo));
			});
		}

		public void GetGreet(GuildUserInfo userInfo, Action<List<GreetInfo>, List<GreetInfo>> onSuccess, Action guildNotFoundError, Action notJoinGuildError)
		{
			GuildDM.GetGreet(userInfo.Id, (List<GreetVO> guildGreets, List<GreetVO> otherGreets) => {
				onSuccess.SafeInvoke(
					guildGreets.Select(g => new GreetInfo(g)).ToList(),
					otherGreets.Select(g => new GreetInfo(g)).ToList()
				);
			}, guildNotFoundError, notJoinGuildError);
		}

		public void Greet(GuildUserInfo userInfo, string greet, Action onSuccess, Action guildNotFoundError, Action<NgWordErrorInfo> onNgWordError, Action canNotSendError)
		{
			// The NG-word callback receives the rejected input type, which is rewrapped as
			// NgWordErrorInfo; the other callbacks pass through as given.
			GuildDM.Greet(userInfo.Id, greet, onSuccess, guildNotFoundError, (UserInputType ngWardType) => {
				onNgWordError.SafeInvoke(new NgWordErrorInfo(ngWardType));
			}, canNotSendError);
		}

		public void Greet(GuildInfo guild, string greet, Action onSuccess, Action guildNotFoundError, Action<NgWordErrorInfo> onNgWordError, Action canNotSendError)
		{
			// Sends to every member except the current user; null entries in Members are skipped
			// before their Id is read.
			GuildDM.Greet(
				guild.Members.Where(m => m != null && !m.IsMe).Select(userInfo => userInfo.Id).ToList(),
				greet,
				onSuccess,
				guildNotFoundError,
				(UserInputType ngWardType) => {
					onNgWordError.SafeInvoke(new NgWordErrorInfo(ngWardType));
				},
				canNotSendError
			);
		}
	}
}
