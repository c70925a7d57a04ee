/*
 * Edits the user's profile and home screen choices, held in two setting objects, and submits them
 * in one UserDM.Update call. Each Select method moves the single IsSelected mark in its list: it
 * clears the first selected entry, then sets the chosen one. Name entry is checked by a dry run
 * whose returned pair overwrites the stored names. After a successful save both setting objects
 * are rebuilt.
 */
namespace Product.View.Model
{
	using System.Collections.Generic;
	using Product.DM;
	
	public class UserProfileModel: InformationModel
	{
		public UserProfileModel()
		{
			UserSetting = new MenuUserSettingInfo();
			HomeSetting = new MenuHomeSettingInfo();
		}

		public MenuUserSettingInfo UserSetting { get; private set; }
		public MenuHomeSettingInfo HomeSetting { get; private set; }

		protected override InformationType InformationType { get { return InformationType.UserSetting; } }

		public string[] GetCharacterBundlePaths()
		{
			// Duplicate part paths from different characters are merged, so each bundle path
			// appears once.
			return CharacterDM.GetCharacters()
							  .Select(PathUtil.GetCharacterPartPath)
				              .Distinct()
				              .ToArray();
		}

		public string[] GetBackgroundBundlePaths()
		{
			var paths = new HashSet<string>();
			foreach (var background in HomeSetting.Backgrounds)
			{
				paths.Add(ResourceManager.GetBundlePath(background.AssetPath));
			}
			return paths.ToArray();
		}

		public void ValidateStroyName(string firstName, string lastName)
		{
			// The dry-run result, not the raw input, is written back, so the stored names are
			// whatever UserDM returns for these inputs.
			var dryrun = UserDM.UpdateStroyNameDryrun(firstName, lastName);
			UserSetting.FirstName = dryrun.A;
			UserSetting.LastName = dryrun.B;
		}

		public void SelectIconCharacter(MenuUserProfileSelectableCharacterInfo selectedCharacter)
		{
			UserSetting.IconCharacterInfos
				.FirstOrDefault(c => c.IsSelected)
				.IsSelected = false;
			selectedCharacter.IsSelected = true;
		}

		public void SelectFavoriteCharacter(MenuUserProfileSelectableCharacterInfo selectedCharacter)
		{
			// At zero no existing favorite entry is cleared; only the new one is marked.
			if (UserSetting.CurrentSelectedFavoriteCharacterMId > 0)
			{
				UserSetting.FavoriteCharacterInfos
					.FirstOrDefault(c => c.IsSelected)
					.IsSelected = false;
			}
			selectedCharacter.IsSelected = true;
		}

		public void SelectHomeCharacter(MenuUserProfileSelectableHomeCharacterInfo selectedCharacter)
		{
			HomeSetting.HomeCharacters
				.FirstOrDefault(c => c.IsSelected)
				.IsSelected = false;
			selectedCharacter.IsSelected = true;
		}

		public void SelectBackground(MenuUserProfileBackgroundSelectableInfo selectedBackground)
		{
			HomeSetting.Backgrounds
				.FirstOrDefault(b => b.IsSelected)
				.IsSelected = false;
			selectedBackground.IsSelected = true;
		}

		public void SelectTag(MenuUserProfileTagSelectableInfo selectedTag)
		{
			UserSetting.Tags
				.FirstOrDefault(t => t.IsSelected)
				.IsSelected = false;
			selectedTag.IsSelected = true;
		}

		public void ReadTag(System.Action callback)
		{
			UserDM.ReadTag(callback);
		}		
		
		public void SaveUserProfile(System.Action callback, System.Action<NgWordErrorInfo> ngWordErrorCallback)
		{
			int? leftCharacterId = HomeSetting.LeftCharacter.Id;
			// An id of 0 is sent to UserDM.Update as null instead of 0; the right side below
			// follows the same rule.
			if (HomeSetting.LeftCharacter.Id == 0) leftCharacterId = null;
			int? rightCharacterId = HomeSetting.RightCharacter.Id;
			if (HomeSetting.RightCharacter.Id == 0) rightCharacterId = null;
			// 投稿成功時の挙動
			System.Action success = () =>
			{
				// Replacing both settings means later reads do not see the edited instances.
				this.UserSetting = new MenuUserSettingInfo();
				this.HomeSetting = new MenuHomeSettingInfo();
				callback.SafeInvoke();
			};

			var backgrounds = HomeSetting.HomeBackground;
			// A selected tag flagged IsNotSetInfo is sent as a null tag id.
			var tag = UserSetting.Tags.FirstOrDefault(t => t.IsSelected);
			UserDM.Update(UserSetting.UserNameAfterAt, 
				             UserSetting.Message,
				             tag.IsNotSetInfo ? null : (int?)tag.Id,
				             UserSetting.FirstName,
				             UserSetting.LastName,
			              	 UserSetting.CurrentSelectedFavoriteCharacterMId,
			             	 leftCharacterId, rightCharacterId,
			             	 backgrounds.Type, backgrounds.Id,
				             success, inputType => ngWordErrorCallback.SafeInvoke(new NgWordErrorInfo(inputType))); 
		}
	}
}
