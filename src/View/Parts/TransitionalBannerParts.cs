/*
 * Shows a banner image that, when tapped, moves to the screen or scene its BannerInfo names. The
 * banner stays transparent until its asset loads; then Set receives the tap handler and the banner
 * turns opaque. A tap on a banner whose transition is locked shows the info's error message
 * instead and skips the caller's callback.
 */
using System;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Scene;
using Product.View.Screen;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class TransitionalBannerParts : SimpleBannerParts
    {
        [SerializeField]
        private BasicButton bannerButton;

        private BannerInfo info;

        // The editor wired the banner button to OnClick.
        void Awake() { bannerButton.ClickHandler.AddListener(OnClick); }

        public void Initialize(BannerInfo info, Vector2 size, Action onClick = null)
        {
            this.info = info;
            banner.color = new Color(1, 1, 1, 0);

            ResourceManager.LoadAsync(info.AssetPath, ScreenManager.CurrentScreen.CacheKey, _ =>
            {
                Set(info.AssetPath, ScreenManager.CurrentScreen.CacheKey, size, () =>
                {
                    OnClickBanner(onClick);
                });

                banner.color = Color.white;
            });

            // The button is enabled only when a transition is set, and IsSettingTransition is read
            // once here, not on each tap.
            bannerButton.IsEnabled = info.IsSettingTransition;
        }

        private void OnClickBanner(Action onClick)
        {
            // ロック中のバナーを押した場合はエラーを表示する。
            if (!info.EnableTransition)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, info.ErrorMessage, true, true);
                return;
            }

            // バナーに設定されている情報にもとづいて、遷移先を決める
            switch (info.TransitionType)
            {
                case BannerTransitionType.GachaTop:
                    SceneManager.MoveScene(SceneName.Gacha);
                    break;
                // The three quest-select kinds share one scene and differ only in the category
                // passed to it.
                case BannerTransitionType.QuestSelectTop:
                case BannerTransitionType.ChallengeQuestSelectTop:
                case BannerTransitionType.EventQuestSelectTop:
                    SceneManager.MoveScene(SceneName.QuestSelect, QuestSelectScene.CreateParam(info.QuestCategory));
                    break;
                case BannerTransitionType.DormitoryTop:
                    SceneManager.MoveScene(SceneName.Dormitory, DormitoryScene.CreateBannerTransitionParam());
                    break;
                case BannerTransitionType.UnitTop:
                    SceneManager.MoveScene(SceneName.Unit);
                    break;
                case BannerTransitionType.ShopTop:
                    // Shop and support open as screens over the content root with a loading step,
                    // not as scene moves, and both hide the notification list; the shop uses its
                    // own cache key, while support uses the current screen's key.
                    ScreenManager.AddScreenWithLoading(
                        ScreenRoot.Content,
                        new ShopScreen.Loader(),
                        "Screen/ShopScreen",
                        ResourceCacheKey.Shop);
                    NotificationListParts.Hide();
                    break;
                case BannerTransitionType.StoryTop:
                    SceneManager.MoveScene(SceneName.StoryList);
                    break;
                case BannerTransitionType.SupportTop:
                    ScreenManager.AddScreenWithLoading(
                        ScreenRoot.Content,
                        new SupportScreen.Preloader(false),
                        "Screen/SupportScreen",
                        ScreenManager.CurrentScreen.CacheKey);
                    NotificationListParts.Hide();
                    break;
            }

            // Runs after any transition starts, and also for kinds the switch does not list, which
            // cause no move.
            onClick.SafeInvoke();
        }
    }
}
