/*
 * Implements a chain of drill-down panels with a back button. A BackableContent subclass supplies
 * the content prefab path, size and description key plus the parent and the previous object;
 * Create hides that previous object, builds a panel from the pooled prefab, loads the content into
 * it and links itself as the previous panel's NextContent. OnClickBackButton reverses one step: it
 * notifies the settings, returns the content and panel to the recycle pool, shows the previous
 * object and unlinks it. BackToRoot walks to the newest panel and closes panels back to the first
 * object that is not a panel.
 */
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// 戻れるコンテンツインタフェース
    /// </summary>
    public abstract class BackableContent
    {
        /// <summary>
        /// 表示に必要なリソースパス
        /// </summary>
        public abstract string Path { get; }

        /// <summary>
        /// コンテンツの描画サイズ
        /// </summary>
        public abstract Vector2 SizeDelta { get; }

        /// <summary>
        /// 説明テキストの参照キー
        /// </summary>
        public abstract string DescriptionKey { get; }

        /// <summary>
        /// 親
        /// </summary>
        public Transform Parent { get; private set; }

        /// <summary>
        /// 前コンテンツ
        /// </summary>
        public GameObject PrevContent { get; private set; }

        /// <summary>
        /// 次コンテンツ
        /// </summary>
        public BackableContentParts NextContent { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">パーツ親</param>
        /// <param name="prevContent">前コンテンツ</param>
        public BackableContent(Transform parent, GameObject prevContent)
        {
            // Parent and PrevContent are fixed at construction; only NextContent changes later, as
            // Create and OnClickBackButton link and unlink panels.
            this.Parent = parent;
            this.PrevContent = prevContent;
        }

        /// <summary>
        /// 初期化時
        /// </summary>
        /// <param name="go">生成されたオブジェクト</param>
        public virtual void OnInitialize(GameObject go)
        {
        }

        /// <summary>
        /// 戻った時
        /// </summary>
        public virtual void OnBack()
        {
        }
    }

    /// <summary>
    /// 戻れるコンテンツパーツ
    /// </summary>
    public class BackableContentParts : MonoBehaviour
    {
        /// <summary>
        /// 表示コンテンツルート
        /// </summary>
        [SerializeField]
        private Transform contentRoot;

        /// <summary>
        /// 説明テキスト
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText descriptionText;

        /// <summary>
        /// 戻るボタン
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicButton backButton;

        /// <summary>
        /// 自身のコンテンツ
        /// </summary>
        private GameObject content;

        /// <summary>
        /// コンテンツ設定
        /// </summary>
        private BackableContent settings;

        // The editor wired the back button to OnClickBackButton.
        private void Awake()
        {
            // Awake runs once per instance, so this listener is added once however often the panel
            // is set up by Create.
            this.backButton.ClickHandler.AddListener(this.OnClickBackButton);
        }

        /// <summary>
        /// 戻るボタン押下時
        /// </summary>
        public void OnClickBackButton()
        {
            // OnBack runs before anything is returned to the pool, so a subclass can still reach
            // the content object.
            this.settings.OnBack();

            // アンロード
            ResourceManager.ReturnRecyclePool(this.content);
            // Both the loaded content and this panel go back to the recycle pool; settings stays
            // referenced, which BackToRoot relies on to read PrevContent afterwards.
            ResourceManager.ReturnRecyclePool(this.gameObject);

            // 前を表示
            if (this.settings.PrevContent != null)
            {
                this.settings.PrevContent.SetActive(true);
                var prev = this.settings.PrevContent.GetComponent<BackableContentParts>();
                // Unlinks only when the previous panel still points here, so a forward walk from
                // it now stops at it.
                if (prev != null && prev.settings != null && prev.settings.NextContent == this)
                {
                    prev.settings.NextContent = null;
                }
            }
        }

        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="settings">コンテンツ設定</param>
        /// <returns>生成されたインスタンス</returns>
        public static BackableContentParts Create(BackableContent settings)
        {
            // 前コンテンツのルートの表示を切る
            if (settings.PrevContent != null)
            {
                // The previous object is hidden before the new panel is built, so only the newest
                // panel stays active.
                settings.PrevContent.SetActive(false);
            }

            // オブジェクト生成
            var rootGo = ResourceManager.GetSync<GameObject>(
                "Parts/Guild/BackableContentParts",
                ScreenManager.CurrentScreen.CacheKey);
            rootGo.transform.SetParent(settings.Parent);
            rootGo.transform.localPosition = Vector3.zero;
            rootGo.transform.localScale = Vector3.one;
            rootGo.transform.localRotation = Quaternion.identity;
            var rootRt = rootGo.transform as RectTransform;
            // Stretches the panel over its parent: full anchors with zero offsets and a centred
            // pivot.
            rootRt.anchorMin = new Vector2(0F, 0F);
            rootRt.anchorMax = new Vector2(1F, 1F);
            rootRt.offsetMin = new Vector2(0F, 0F);
            rootRt.offsetMax = new Vector2(0F, 0F);
            rootRt.pivot = new Vector2(0.5F, 0.5F);

            // 設定
            var parts = rootGo.GetComponent<BackableContentParts>();

            // コンテンツ設定
            parts.settings = settings;
            parts.descriptionText.DicKey = settings.DescriptionKey;
            var rt = parts.contentRoot as RectTransform;
            // The content area takes the size the settings ask for.
            rt.sizeDelta = settings.SizeDelta;

            // オブジェクト生成
            parts.content = ResourceManager.GetSync<GameObject>(
                settings.Path,
                ScreenManager.CurrentScreen.CacheKey);
            parts.content.transform.SetParent(parts.contentRoot);
            parts.content.transform.localPosition = Vector3.zero;
            parts.content.transform.localScale = Vector3.one;
            parts.content.transform.localRotation = Quaternion.identity;
            rt = parts.content.transform as RectTransform;
            rt.anchoredPosition = new Vector2(0.5F, 0.5F);

            // OnInitialize is called after the content is parented and placed, so the subclass
            // sees it in its final hierarchy.
            settings.OnInitialize(parts.content);

            // 前コンテンツの次コンテンツとしてつなげておく
            var prev = settings.PrevContent != null
                ? settings.PrevContent.GetComponent<BackableContentParts>()
                : null;
            // Linked only when the previous object is itself a panel; a plain GameObject as
            // PrevContent marks the root of the chain.
            if (prev != null)
            {
                prev.settings.NextContent = parts;
            }

            return parts;
        }

        /// <summary>
        /// 一番最初に戻る
        /// </summary>
        public void BackToRoot()
        {
            var cur = this;
            // NextContent is cleared on back, so this walk ends at the last open panel.
            while (cur.settings.NextContent != null)
            {
                cur = cur.settings.NextContent;
            }

            var parts = cur;
            // Closes the current panel before moving to its predecessor and stops when PrevContent
            // is null or has no panel component. Example: root object R with panels A (prev R) and
            // B (prev A); called on A, the walk reaches B, closes B, then A, then finds no panel
            // on R and ends with R visible again.
            do
            {
                parts.OnClickBackButton();

                if (parts.settings.PrevContent != null)
                {
                    parts = parts.settings.PrevContent.GetComponent<BackableContentParts>();
                }
                else
                {
                    parts = null;
                }
            } while (parts != null);
        }
    }
}
