/*
 * Gives the menu screen its settings and lists by reading and writing static DM stores. Story
 * volumes and text speed are rebuilt on each read and saved field by field on write. Help,
 * notification and stamp lists are turned into view info objects. Favorite stamps are saved as
 * (type, id) pairs.
 */
namespace Product.View.Model
{
	using System.Collections.Generic;
	using System.Linq;
	using Product.DM;

	public class MenuModel
	{
		public string LobiUrl { get { return AppParameter.LobiUrl; } }

		/// <summary>
		/// The getter builds a new StoryMenuInfo on every access, so changes to a returned instance
		/// are kept only if it is assigned back through the setter.
		/// </summary>
		public StoryMenuInfo MenuInfo
		{
			get
			{
				return new StoryMenuInfo(OptionDM.GetStoryOption());
			}
			set
			{
				OptionDM.SaveStoryOption(value.BgmVolume, 
				                         value.SeVolume, 
				                         value.VoiceVolume, 
				                         (int)value.TextSpeed);
			}
		}

		public MenuOtherInfo OtherInfo { get; private set; }
		public int GvgPoint { get { return UserDM.GvgPoint; } }
		
		public bool ExistProfileNewContents
		{
			get { return UserDM.GetTags().Any(t => t.IsNew); }
		}

		public MenuModel()
		{
			this.OtherInfo = new MenuOtherInfo();
		}

		public int FavoriteStampsLimit { get { return StampDM.FavoriteMaxCount; } }

		public string FavoriteStampsLimitError
		{
			get
			{
				return string.Format(Localizer.Localize("UI_DES_STAMP_FAVORITE_LIMIT_FORMAT"), StampDM.FavoriteMaxCount);
			}
		}
		
		public IList<HelpInfo> GetHelpList()
		{
			return SupportDM.GetHelpList().Select( h => new HelpInfo(h) ).ToList();
		}

		/// <summary>
		/// The isNew flag passed back by NotificationDM.GetAll is not used; each converted item is
		/// given true as its second argument.
		/// </summary>
		public void GetNotificationList(System.Action<IList<NotificationInfo>> callback)
		{
			NotificationDM.GetAll((voList, isNew) =>
			                      {
				callback.SafeInvoke(voList.Select( vo => new NotificationInfo(vo, true) ).ToList());
			}, false);
		}
		
		public List<StampInfo> GetStamps()
		{
			return StampDM.GetList(null, true).Select(StampInfo.Create).ToList();
		}

		public void SetFavorite(List<StampInfo> stamps)
		{
			// Stamps not marked favorite are dropped, so a list with no favorites passes an empty
			// sequence to SaveFavorite.
			StampDM.SaveFavorite(stamps.Where(s => s.IsFavorite)
			                           .Select(s => Tuple<StampType, int>.Get(s.StampType, s.Id)));
		}
	}
}
