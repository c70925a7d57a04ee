/*
 * Copies the title key and description from an information master row, and throws at construction
 * when the row is null.
 */
using System;
using Product.DM.Private;

namespace Product.DM
{
	public class InformationVO
	{
		public string TitleKey { get; private set; }

		public string Description { get; private set; }

		public InformationVO(InformationMaster master)
		{
			if (master == null)
			{
				throw new Exception("Invalid data.");
			}
			TitleKey = master.title;
			Description = master.Description;
		}
	}
}
