/*
 * Lists the pending join applicants of a guild and lets the user approve or reject each one
 * through a confirmation popup. ParameterContainer preloads shared bundles, the blurred background
 * and each applicant's profile card asset, and it carries the GuildModel and the applicant array
 * to OnPreactive. Initialize fills the header and a fixed-size list whose CellProvider forwards
 * each cell's buttons to Approve or Reject. Both actions show a loading indicator and call the
 * model, and every outcome hides the indicator and shows an alert. Some outcomes then rebuild the
 * list from the applicants the model returns, and a lost membership moves to the Guild scene.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;
using System;
using UnityEngine;

namespace Product.View.Screen
{
	/// <summary>
	/// ギルドへの入団申請者一覧画面
	/// </summary>
    public class GuildCheckApplicantsScreen : BaseScreen
    {
        [SerializeField]
        private BasicText guildName;

        [SerializeField]
        private BasicText applyingCount;

        [SerializeField]
        private BasicFixedSizeList list;

        [SerializeField]
        private BasicButton backButton;

        private GuildModel model;

        // The editor wired the back button to OnClickBack.
        private void Awake()
        {
            // Subscribes the back button to OnClickBack once per component instance.
            backButton.ClickHandler.AddListener(OnClickBack);
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnPreactive()
        {
            base.OnPreactive();

            // Preload must be a ParameterContainer; its Model and Applicants are read right away.
            var parameter = Preload as ParameterContainer;
            model = parameter.Model;
            Initialize(parameter.Applicants);

            //背景追加
            ScreenManager.AddBackground("bg001|bg_blur", CacheKey);
        }

        /// <summary>
        /// 前のシーンへ戻る
        /// </summary>
        public void OnClickBack()
        {
            ScreenManager.BackScreen();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="applicants">入団申請者</param>
        private void Initialize(OtherUserInfo[] applicants)
        {
            guildName.text = model.GuildInfo.Setting.Name;
            // Shows the applicant count against the model's maximum. Example: 3 applicants and a
            // maximum of 10 display "3/10".
            applyingCount.text = string.Format("{0}/{1}", applicants.Length, model.GuildMaxApplicantNum);

            // Replaces the provider on every call and repopulates from index 0, so after an
            // approve or reject the list shows the returned applicants from the top.
            list.Provider = new CellProvider(applicants, Approve, Reject);
            list.Populate(0);
        }

        /// <summary>
        /// 承認
        /// </summary>
        /// <param name="info">申請者情報</param>
        private void Approve(OtherUserInfo info)
        {
            // Nothing is sent until the user confirms. The confirm callback shows the loading
            // indicator and calls model.Approve.
            var content = new ConfirmWithUserNameContent(
                "UI_TITLE_CONFIRM_APPROVE",
                info.TotalName,
                "UI_DES_CONFIRM_APPROVE",
                () =>
                {
                    ScreenManager.ShowLoadingIndicator(true);

                    // model.Approve gets five callbacks in this order: success with a message and
                    // the new applicants, not a member, already processed with the applicants,
                    // guild full, and no permission. Each hides the indicator first.
                    model.Approve(
                        info,
                        (message, applicants) =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            // Shows the message returned by the model and rebuilds the list with
                            // the updated applicants when the alert closes.
                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup, 
                                message, 
                                () =>
                                {
                                    Initialize(applicants);
                                },
                                false,
                                true);
                        },
                        () =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup,
                                "UI_DES_NOT_MEMBER_ERROR",
                                () =>
                                {
                                    // The user is no longer a member of this guild, so closing the
                                    // alert moves to the Guild scene with no parameter.
                                    SceneManager.MoveScene(SceneName.Guild, null, true);
                                },
                                true, 
                                true);
                        },
                        (applicants) =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup,
                                "UI_DES_APPLYING_ALREDY_PROCESSED_ERROR",
                                () =>
                                {
                                    // Another action already handled this applicant, so the list
                                    // is rebuilt from the applicants this callback receives.
                                    Initialize(applicants);
                                },
                                true,
                                true);
                        },
                        () =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            // With a full guild the alert has no close action, so the list is left
                            // as it was and the applicant stays in it.
                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup,
                                "UI_DES_GROUP_MAX_MEMBER_COUNT_ERROR",
                                (System.Action)null,
                                true,
                                true);
                        },
                        () =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup,
                                "UI_DES_PERMISSION_ERROR",
                                (System.Action)null,
                                true,
                                true);
                        });
                });

            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, content);
        }

        /// <summary>
        /// 却下
        /// </summary>
        /// <param name="info">申請者情報</param>
        private void Reject(OtherUserInfo info)
        {
            var content = new ConfirmWithUserNameContent(
                "UI_TITLE_CONFIRM_REJECT",
                info.TotalName,
                "UI_DES_CONFIRM_REJECT",
                () =>
                {
                    ScreenManager.ShowLoadingIndicator(true);

                    // model.Reject gets four callbacks: success with a message and applicants, not
                    // a member, already processed, and no permission. Unlike in Approve, the
                    // already-processed callback receives no list.
                    model.Reject(
                        info,
                        (message, applicants) =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup, 
                                message, 
                                () =>
                                {
                                    Initialize(applicants);
                                },
                                false,
                                true);
                        },
                        () =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup,
                                "UI_DES_NOT_MEMBER_ERROR",
                                () =>
                                {
                                    SceneManager.MoveScene(SceneName.Guild, null, true);
                                },
                                true,
                                true);
                        },
                        () =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup,
                                "UI_DES_APPLYING_ALREDY_PROCESSED_ERROR",
                                () =>
                                {
                                    // With no updated list to show, the already-processed case
                                    // returns to the previous screen instead of rebuilding.
                                    OnClickBack();
                                },
                                true,
                                true);
                        },
                        () =>
                        {
                            ScreenManager.HideLoadingIndicator();

                            PopupBaseParts.CreateSimpleAlert(
                                ScreenRoot.Popup,
                                "UI_DES_PERMISSION_ERROR",
                                (System.Action)null,
                                true,
                                true);
                        });
                });

            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, content);
        }

        /// <summary>
        /// 入団申請者情報表示の初期化を行うクラス
        /// </summary>
        private class CellProvider : ICellProvider
        {
            /// <summary>
            /// Fixed cell size handed to the list through Size; every row uses the same size.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(610f, 302f);

            private readonly OtherUserInfo[] applicants;
            private readonly Action<OtherUserInfo> apploveAction;
            private readonly Action<OtherUserInfo> rejectAction;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="applicants">申請者情報</param>
            /// <param name="apploveAction">承認時のアクション</param>
            /// <param name="rejectAction">却下時のアクション</param>
            public CellProvider(
                OtherUserInfo[] applicants,
                Action<OtherUserInfo> apploveAction,
                Action<OtherUserInfo> rejectAction)
            {
                this.applicants = applicants;
                this.apploveAction = apploveAction;
                this.rejectAction = rejectAction;
            }

            /// <summary>
            /// セルの数
            /// </summary>
            public int Len
            {
                get
                {
                    return applicants.Length;
                }
            }

            /// <summary>
            /// セルのサイズ
            /// </summary>
            public Vector2 Size
            {
                get
                {
                    return CellSize;
                }
            }

            /// <summary>
            /// セルの取得
            /// </summary>
            /// <param name="index">インデックス</param>
            public RectTransform GetCell(int index)
            {
                // Indexes outside 0 to Len - 1 yield null instead of a cell.
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                // Cells come from ResourceManager under the current screen's cache key. ResetView
                // fills each cell with the applicant and both actions, and ReturnCell hands cells
                // back to the recycle pool.
                var cell = ResourceManager.GetSync<GameObject>(
                    "Parts/Guild/ApplicantInfoParts",
                    ScreenManager.CurrentScreen.CacheKey).GetComponent<ApplicantInfoParts>();

                cell.ResetView(applicants[index], apploveAction, rejectAction);
                return cell.CachedRectTransform;
            }

            /// <summary>
            /// セルの削除
            /// </summary>
            /// <param name="cell">削除するセル</param>
            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }

        #region Preload

        /// <summary>
        /// 初期化処理用クラス
        /// </summary>
        public class ParameterContainer : IPreload
        {
            private int total;
            private int count;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="model">モデル</param>
            /// <param name="applicants">入団申請者</param>
            public ParameterContainer(GuildModel model, OtherUserInfo[] applicants)
            {
                Model = model;
                Applicants = applicants;
            }

            /// <summary>
            /// 読み込み終了しているかどうか
            /// </summary>
            public bool Done
            {
                get
                {
                    return total == count;
                }
            }

            /// <summary>
            /// モデル
            /// </summary>
            public GuildModel Model { get; private set; }

            /// <summary>
            /// 入団申請者
            /// </summary>
            public OtherUserInfo[] Applicants { get; private set; }

            /// <summary>
            /// total starts at 4 for the fixed loads and grows by one per applicant. Example: 3
            /// applicants give a total of 7, and Done turns true after seven callbacks. The
            /// background and card assets are cached under whichever screen is current when Load
            /// runs.
            /// </summary>
            public void Load()
            {
                total = 4;
                count = 0;

                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (path) => { count++; });
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (path) => { count++; });
                ResourceManager.LoadAsync("ui_menu", ResourceCacheKey.Common, (path) => { count++; });
                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, (path) => { count++; });

                // One path per applicant, with no de-duplication: two applicants with the same
                // card asset add two entries, and the count relies on one callback per entry.
                string[] paths = Applicants.Select(a => a.ProfileCardStatus.AssetPath).ToArray();
                total += paths.Length;
                ResourceManager.LoadAsync(paths, ScreenManager.CurrentScreen.CacheKey, (path) => { count++; });
            }
        }

        #endregion
    }
}
