using System;

namespace Product.DM
{
	/// <summary>
	/// Exposes the tutorial type and title of one easy-tutorial master row, read straight from the
	/// master on each access.
	/// </summary>
	public class SupportEasyTutorialVO
	{
        private readonly Private.SupportEasyTutorialMaster master;

		public SupportEasyTutorialVO (Private.SupportEasyTutorialMaster master)
		{
            this.master = master;
		}

        /// <summary>
        /// The type.
        /// </summary>
        public EasyTutorialType Type
        {
            get { return master.EasyTutorialType; }
        }
        public string Title
        {
            get { return master.Title; }
        }

    }

}
