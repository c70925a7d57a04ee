/*
 * Shows a two-tab profile menu backed by one UserProfileModel: tab 0 edits user settings and any
 * other tab edits home settings. The nested Preloader builds that model and loads the screen's
 * assets, and OnPreactive takes the model from it on first activation. Tab changes go through
 * OnPageChange into ResetView, which shows one setting part, hides the other and initializes the
 * shown one with model data and model callbacks. Both the success and the failure callback of a
 * save hide the loading indicator.
 */
using System.Linq;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Screen {
  public class MenuUserProfileScreen : BaseScreen {
    [SerializeField] private BasicTab menuTab;
    [SerializeField] private MenuUserSettingParts userSetting;
    [SerializeField] private MenuHomeSettingParts homeSetting;
    [SerializeField] private BasicButton saveButton, infoButton;
    /// <summary>
    /// Starts at -1, meaning no page has been chosen yet, because OnPageChange only stores page
    /// numbers of 0 or more.
    /// </summary>
    private int currentPage = -1;
    private UserProfileModel model;

    // The editor wired the save and info buttons to OnSaveProfile and OnClickInfo.
    void Awake() {
      saveButton.ClickHandler.AddListener(OnSaveProfile); infoButton.ClickHandler.AddListener(OnClickInfo);
    }

    public override void OnPreactive() {
      ScreenManager.AddBackground("bg001|bg_blur", CacheKey);
      // Model is null only on the first activation, so the tab listener is added once and later
      // activations don't stack duplicate handlers. Those later activations reuse the model and
      // open tab 0.
      if (model == null) {
        var preload = Preload as Preloader;
        model = preload.Model;
        // The editor wired the tab to OnPageChange (its prefab opens on no page until this first SetActive).
        menuTab.ChangePageHandler.AddListener(OnPageChange);
        menuTab.SetActive(preload.FirstTab, true);
      } else {
        menuTab.SetActive(0, true);
      }
    }

    public void OnPageChange(int pageNo) {
      // A negative page number is ignored, which leaves currentPage and the shown parts unchanged.
      if (pageNo < 0) return;
      currentPage = pageNo;
      ResetView();
    }

    public void OnSaveProfile() {
      ScreenManager.ShowLoadingIndicator();
      model.SaveUserProfile(
        () => {
          ResetView();
          ScreenManager.HideLoadingIndicator();
          PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_SETTINGS_SAVE");
        },
        ngWordInfo => {
          ScreenManager.HideLoadingIndicator();
          PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, ngWordInfo.ErrorMessage);
        });
    }

    public void OnClickInfo() {
      PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, new NotificationContent(model.GetInformation()));
    }

    private void ResetView() {
      // Page 0 is the user-setting page, and any other page number, such as 1, shows the
      // home-setting parts instead.
      var isPageHead = currentPage == 0;
      userSetting.gameObject.SetActive(isPageHead);
      homeSetting.gameObject.SetActive(!isPageHead);
      if (isPageHead) {
        userSetting.Initialize(
          model.UserSetting,
          (firstName, lastName) => { model.ValidateStroyName(firstName, lastName); },
          model.SelectIconCharacter,
          model.SelectFavoriteCharacter,
          model.SelectTag,
          model.ReadTag);
        model.UserSetting.UpdateIcon();
        userSetting.UpdateIcon();
      } else {
        homeSetting.Initialize(
          model.HomeSetting,
          model.SelectHomeCharacter,
          model.SelectBackground);
      }
    }

    /// <summary>
    /// 最初に開くタブ (タブの番号)
    /// </summary>
    public enum ScreenFunctionType {
      Character = 0,  // ユーザー設定 (アイコン・お気に入りキャラクター)
      Background = 1, // ホーム設定 (ホームキャラクター・背景)
    }

    public class Preloader : IPreload {
      private int count, total;

      /// <summary>
      /// The enum value is cast to its tab number, so Background gives a FirstTab of 1.
      /// </summary>
      public Preloader(ScreenFunctionType firstTab = ScreenFunctionType.Character) {
        FirstTab = (int)firstTab;
      }

      #region from IPreload

      /// <summary>
      /// Before Load runs, both fields are zero, so Done reads true.
      /// </summary>
      public bool Done {
        get { return count == total; }
      }

      #endregion

      public UserProfileModel Model { get; private set; }

      public int FirstTab { get; private set; }

      /// <summary>
      /// The initial 3 covers the fixed loads: ui_item, the blurred background and the empty card.
      /// Each path in the three arrays adds one, and the new badge adds one when a new tag exists.
      /// With 2 character, 1 background and 4 icon paths plus a new tag, total is 3 + 7 + 1 = 11.
      /// Total is raised before each load starts, so a callback that fires at once cannot make
      /// count reach total early.
      /// </summary>
      public void Load() {
        count = 0;
        total = 3;
        Model = new UserProfileModel();
        string[] CharacterPaths = Model.GetCharacterBundlePaths();
        string[] BackgroundPaths = Model.GetBackgroundBundlePaths();
        string[] IconPaths = PathUtil.GetIconBundlePaths();
        total += CharacterPaths.Length + BackgroundPaths.Length + IconPaths.Length;
        ResourceManager.LoadAsync("ui_item", ScreenManager.CurrentScreen.CacheKey, _ => { ++count; });
        if (Model.UserSetting.ExistNewTag) {
          ++total;
          ResourceManager.LoadAsync("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey, _ => { ++count; });
        }
        ResourceManager.LoadAsync(CharacterPaths, ScreenManager.CurrentScreen.CacheKey, _ => { ++count; });
        ResourceManager.LoadAsync(BackgroundPaths, ScreenManager.CurrentScreen.CacheKey, _ => { ++count; });
        ResourceManager.LoadAsync(IconPaths, ScreenManager.CurrentScreen.CacheKey, _ => { ++count; });
        ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, _ => { ++count; });
        ResourceManager.LoadAsync("ui_menu|empty_card", ScreenManager.CurrentScreen.CacheKey, _ => { ++count; });
      }
    }
  }
}
