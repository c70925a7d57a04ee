/*
 * Shows header and footer and adds one of three dormitory screens chosen from the transition data,
 * marking the scene ready when that screen's add completes; the static helpers build the
 * dictionaries it reads.
 */
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// 寮シーン
    /// </summary>
    public class DormitoryScene : BaseScene
    {
        /// <summary>
        /// Key shared by OnRegister and both parameter helpers.
        /// </summary>
        private const string IsTargetStudentParamKey = "isTargetStudent";

        /// <summary>
        /// Cleared before base.Awake registers the scene, so the manager keeps waiting until the
        /// screen add completes.
        /// </summary>
        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            ScreenManager.ShowHeader();
            ScreenManager.ShowFooter();

            //対象生徒が存在したら
            if (data != null && data.ContainsKey(IsTargetStudentParamKey))
            {
                //対象生徒にフォーカスする
                if ((bool)data[IsTargetStudentParamKey])
                {
                    // Key present and true opens the student room list, key present and false
                    // opens the yokai room list, and null data or no key falls to the dormitory
                    // top screen. The stored value must be a boxed bool for the cast.
                    var param = new DormitoryRoomListScreen.Preloader(true);
                    ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/DormitoryRoomListScreen", ResourceCacheKey.Dormitory, () =>
                    {
                        this.IsReady = true;
                    });
                }
                //対象妖怪にフォーカスする
                else
                {
                    var param = new YokaiRoomListScreen.Preloader(true);
                    ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/YokaiRoomListScreen", ResourceCacheKey.Dormitory, () =>
                    {
                        this.IsReady = true;
                    });
                }
            }
            else
            {
                //寮TOp
                var param = new DormitoryTopScreen.Preloader();
                ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/DormitoryTopScreen", ResourceCacheKey.Dormitory, () =>
                {
                    this.IsReady = true;
                });
            }
        }

        public override void OnActive()
        {
        }

        public override void OnUnregister()
        {
        }

        /// <summary>
        /// Returns the same dictionary as CreateParam(true), so the banner route opens the student
        /// room list.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateBannerTransitionParam()
        {
            return new System.Collections.Generic.Dictionary<string, object> { { IsTargetStudentParamKey, true } };
        }

        public static System.Collections.Generic.Dictionary<string, object> CreateParam(bool isTargetStudent)
        {
            return new System.Collections.Generic.Dictionary<string, object> { { IsTargetStudentParamKey, isTargetStudent } };
        }
    }
}
