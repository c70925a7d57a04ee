/*
 * Turns help or FAQ master rows into one shape. Both public constructors pass the title key and
 * description to a private one, which also localizes the title.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class HelpVO
	{
		public string Title { get; private set; }

		public string TitleKey { get; private set; }

		public string Description { get; private set; }

		public HelpVO(HelpMaster master)
			: this(master.title, master.Description)
		{
		}

		public HelpVO(FaqMaster master)
			: this(master.title, master.Description)
		{
		}

		private HelpVO(string titleKey, string description)
		{
			TitleKey = titleKey;
			// The title is localized once, at construction, so a later language change does not
			// update it.
			Title = Localizer.Localize(TitleKey);
			Description = description;
		}
	}
}
