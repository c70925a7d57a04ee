/*
 * Maps each TermsType to a TermsVO whose URL comes from a lambda, so the URL is read when the
 * lambda runs, not when the dictionary is built. Trade, RandomItem and Privacy use AppParameter
 * URLs directly. Payment, TermsOfUse and License join AppConfig.StaticUrl with a path whose {0}
 * becomes the locale identifier.
 */
using System.Collections.Generic;

namespace Product.DM
{
	public static class TermsDM
	{
		private static Dictionary<TermsType, TermsVO> terms = new Dictionary<TermsType, TermsVO>()
		{
			{ TermsType.Trade, new TermsVO(TermsType.Trade, () => AppParameter.TermsTradeUrl) },
			{ TermsType.Payment, new TermsVO(TermsType.Payment, () => AppConfig.StaticUrl + LocalizeUrl(TermsType.Payment, "html/{0}/law_payment.html")) },
			{ TermsType.RandomItem, new TermsVO(TermsType.RandomItem, () => AppParameter.TermsRamdomItemUrl) },
			{ TermsType.TermsOfUse, new TermsVO(TermsType.TermsOfUse, () => AppConfig.StaticUrl + LocalizeUrl(TermsType.TermsOfUse, "html/{0}/terms_of_use.html")) },
			{ TermsType.Privacy, new TermsVO(TermsType.Privacy, () => AppParameter.TermsPrivacyUrl) },
			{ TermsType.License, new TermsVO(TermsType.License, () => AppConfig.StaticUrl + LocalizeUrl(TermsType.License, "html/{0}/license.html")) }
		};

		public static TermsVO Get(TermsType termsType)
		{
			// A TermsType missing from the dictionary throws a KeyNotFoundException.
			return terms[termsType];
		}

		/// <summary>
		/// For example, "html/{0}/license.html" becomes
		/// "html/&lt;Localizer.UrlIdentifer&gt;/license.html".
		/// </summary>
		private static string LocalizeUrl(TermsType type, string baseUrl)
		{
			switch (type)
			{
				case TermsType.Trade:
				case TermsType.RandomItem:
				case TermsType.Privacy:
					return baseUrl;

				default:
					return string.Format(baseUrl, Localizer.UrlIdentifer);
			}
		}
		
	}
}
