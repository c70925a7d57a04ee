/*
 * Builds support data for the UI: help, FAQ and easy-tutorial lists are read from master tables in
 * a fixed order and wrapped in view objects, and a mailto link is built for contacting support.
 * GetMailerUrl picks a subject and body localization key from the MailType, then FormatParameter
 * fills the localized body template with device and user details. The subject and body are escaped
 * into the query of the mailto URL.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.DM.Private;

namespace Product.DM
{
	public static class SupportDM
	{
		#region Enum

		/// <summary>
		/// Each value picks one pair of subject and body localization keys in GetMailerUrl.
		/// </summary>
		public enum MailType
		{
			Bug,
			Demand,
			Charge,
			DataRecovery,
			Other,
		}

		#endregion

		#region Project Specific Code


		/// <summary>
		/// サポートパラメーター：ヘルプ一覧を返す
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<HelpVO> GetHelpList()
		{
			return HelpMaster.GetList("ORDER BY id ASC").Select(h => new HelpVO(h));
		}

		/// <summary>
		/// サポートパラメーター：よくあるご質問一覧を返す
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<HelpVO> GetFaqList()
		{
			return FaqMaster.GetList("ORDER BY id ASC").Select(f => new HelpVO(f));
		}

		/// <summary>
		/// サポートパラメータ：メールで問い合わせのメイラー情報URLを返す
		/// </summary>
		/// <returns></returns>
		public static string GetMailerUrl(MailType mailType)
		{
			var mailSubjectKey = string.Empty;
			var mailBodyKey = string.Empty;

			switch (mailType)
			{
				case MailType.Bug:
					mailSubjectKey = "MAIL_SUBJECT_BUG_REPORT";
					mailBodyKey = "MAIL_BODY_BUG_REPORT";
					break;
				case MailType.Demand:
					mailSubjectKey = "MAIL_SUBJECT_OPINIONS_AND_REQUESTS";
					mailBodyKey = "MAIL_BODY_OPINIONS_AND_REQUESTS";
					break;
				case MailType.Charge:
					mailSubjectKey = "MAIL_SUBJECT_CHARGE_ERROR";
					mailBodyKey = "MAIL_BODY_CHARGE_ERROR";
					break;
				case MailType.DataRecovery:
					mailSubjectKey = "MAIL_SUBJECT_DATA_RECOVERY";
					mailBodyKey = "MAIL_BODY_DATA_RECOVERY";
					break;
				case MailType.Other:
					mailSubjectKey = "MAIL_SUBJECT_OTHER_CONTACT";
					mailBodyKey = "MAIL_BODY_OTHER_CONTACT";
					break;
				// Reached only by an integer cast to MailType that matches no declared value.
				default:
					throw new Exception("Invalid MailType !!");
			}

			// レイアウト用追加引数
			var extraParams = new List<string>();
			// Only Charge and DataRecovery pass a fifth format argument, so only their body
			// templates can use {4}.
			if (mailType == MailType.Charge || mailType == MailType.DataRecovery)
			{
				extraParams.Add(Localizer.Localize("MAIL_ANDROID_RECEIPT"));
			}

			// Uri.EscapeDataString keeps spaces, line breaks and '&' in localized text from
			// breaking the query; the address is inserted unescaped.
			var url = string.Format(
						"mailto:{0}?subject={1}&body={2}",
						Localizer.Localize("MAIL_SUPPORT_ADDRESS"),
						// 件名
						Uri.EscapeDataString(Localizer.Localize(mailSubjectKey)),
						// 本文
						Uri.EscapeDataString(FormatParameter(mailBodyKey, extraParams.ToArray()))
					);

			return url;
		}

		/// <summary>
		/// Positional arguments are {0} device model, {1} OS, {2} user id, {3} app version, then
		/// extras from {4}. For example, Charge yields five arguments, and a template that uses an
		/// index past those makes string.Format throw a FormatException.
		/// </summary>
		private static string FormatParameter(string mailBodyKey, string[] extraParams)
		{
			var args = new List<object>();
			args.Add(SystemInfo.deviceModel);
			args.Add(SystemInfo.operatingSystem);
			UserData userData = DataStore.Instance.UserData;
			// "----" stands in for the id while user data has not been created.
			args.Add(userData.IsCreated ? userData.UserId.ToString() : "----");
			args.Add(AppConst.AppVersion);

			if (extraParams.Length > 0)
			{
				args.AddRange(extraParams);
			}

			return string.Format(Localizer.Localize(mailBodyKey), args.ToArray());
		}

		/// <summary>
		/// サポートパラメーター：かんたんチュートリアル一覧を返す
		/// </summary>
		/// <returns></returns>
		public static SupportEasyTutorialVO[] GetEasyTutorialList()
		{
			// Sorted by order_num rather than id, and turned into an array.
			return SupportEasyTutorialMaster.GetList("ORDER BY order_num ASC")
				.Select(m => new SupportEasyTutorialVO(m))
				.ToArray();
		}

		#endregion
	}
}
