/*
 * Reports whether terms-of-use agreement is still needed, gives the terms URL and records
 * agreement through AccountDM.
 */
namespace Product.View.Model
{

	using Product.DM;

	public class OpeningModel
	{
		public bool IsNeedTermsOfUse { get { return !AccountDM.DidAgreeTermsOfUse; } }
		public string TermsOfUseUrl { get { return TermsDM.Get(TermsType.TermsOfUse).Url; } }

		public void AgreeTermsOfUse()
		{
			AccountDM.AgreeTermsOfUse();
		}
	}
}
