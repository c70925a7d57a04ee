/*
 * Path plus header dictionary for a static download; WebStaticCall adds its version header to
 * RequestHeaders and appends Path to the static host URL.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class WebRequestData
	{
		string path = null;
		public Dictionary<string, string> RequestHeaders = new Dictionary<string, string>();

		public WebRequestData(string path)
		{
			this.path = path;
		}
		public virtual string Path => path;
	}
}
