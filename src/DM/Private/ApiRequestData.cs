/*
 * Base for API request payloads: subclasses give the endpoint path and opt into auth or the
 * master-version check.
 */
namespace Product.DM.Private
{
	public abstract class ApiRequestData : ApiParamBase
	{
		public abstract string Path { get; }

		protected ApiRequestData() { }

		public virtual bool IsCheckMasterVersion => true;
		public virtual bool IsRequireAuth => false;
	}
}
