/*
 * Displays a guild summary: the leader's card, the guild name, the member count, two mood types
 * and the introduction, plus two optional buttons. Create takes the prefab from ResourceManager
 * and attaches it under a parent, and ResetView fills the content. The ResetButton methods or
 * HideButton set each button's label, state and callback, and Delete hands the object back to the
 * recycle pool.
 */
using Product.UI;
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;


namespace Product.View.Parts
{
    /// <summary>
    /// ギルド情報パーツ
    /// </summary>
    public class GuildInfoParts : MonoBehaviour
    {
        [SerializeField]
        private CardSmallParts cardImage = null;
        [SerializeField]
        private BasicText guildNameText = null;
        [SerializeField]
        private BasicText memberCountText = null;
        [SerializeField]
        private BasicText moodType1Text = null;
        [SerializeField]
        private BasicText moodType2Text = null;
        [SerializeField]
        private BasicText introductionText = null;
        [SerializeField]
        private ButtonObject button1Obj = null;
        [SerializeField]
        private ButtonObject button2Obj = null;

        
        /// <summary>
        /// Set by ResetButton1 and cleared by HideButton; OnClickButton1 invokes whatever is
        /// current.
        /// </summary>
        private Action onClickButton1;
        private Action onClickButton2;


        private void Awake()
        {
            // The editor wired the two buttons to OnClickButton1/2.
            button1Obj.Button.ClickHandler.AddListener(OnClickButton1);
            button2Obj.Button.ClickHandler.AddListener(OnClickButton2);
        }

        /// <summary>
        /// ボタン１を押したときに呼ばれる
        /// </summary>
        public void OnClickButton1()
        {
            onClickButton1.SafeInvoke();
        }

        /// <summary>
        /// ボタン２を押したときに呼ばれる
        /// </summary>
        public void OnClickButton2()
        {
            onClickButton2.SafeInvoke();
        }


        /// <summary>
        /// 作成
        /// </summary>
        /// <param name="parent">親</param>
        /// <returns>パーツ</returns>
        public static GuildInfoParts Create(Transform parent)
        {
            var obj = ResourceManager.GetSync<GameObject>("Parts/Guild/GuildInfoParts", ScreenManager.CurrentScreen.CacheKey);
            // Local position, scale and rotation are reset after parenting, so the part sits at
            // its parent's origin with no leftover transform.
            obj.transform.SetParent(parent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;

            return obj.GetComponent<GuildInfoParts>();
        }

        /// <summary>
        /// 情報をリセットする
        /// </summary>
        /// <param name="info">ギルド情報</param>
        public void ResetView(GuildInfo info)
        {
            // The card comes from the leader's profile status; the last argument is the negated
            // IsYokai flag.
            cardImage.Setup(info.Leader.ProfileCardStatus.AssetPath, info.Leader.ProfileCardStatus.Rarity, info.Leader.ProfileCardStatus.IsEvolution, !info.Leader.ProfileCardStatus.IsYokai);
            guildNameText.text = info.Setting.Name;
            memberCountText.text = info.MemberCountText;
            moodType1Text.DicKey = info.Setting.MoodType1.GetNameKey();
            moodType2Text.DicKey = info.Setting.MoodType2.GetNameKey();
            introductionText.text = info.Setting.Introduction;
        }

        /// <summary>
        /// ボタン１をリセットする
        /// </summary>
        /// <param name="dicKey">辞書キー</param>
        /// <param name="onClick">クリック時</param>
        /// <param name="isEnabled">有効かどうか</param>
        /// <param name="isGray">グレーにするかどうか</param>
        public void ResetButton1(string dicKey, Action onClick, bool isEnabled, bool isGray)
        {
            // Activating the root again undoes an earlier HideButton.
            button1Obj.Root.SetActive(true);
            button1Obj.ButtonText.DicKey = dicKey;
            // isEnabled and isGray are set independently, so a button can be enabled yet grey, or
            // disabled without being grey.
            button1Obj.Button.IsEnabled = isEnabled;
            button1Obj.Button.IsGray = isGray;
            onClickButton1 = onClick;
        }

        /// <summary>
        /// ボタン２をリセットする
        /// </summary>
        /// <param name="dicKey">辞書キー</param>
        /// <param name="onClick">クリック時</param>
        /// <param name="isEnabled">有効かどうか</param>
        /// <param name="isGray">グレーにするかどうか</param>
        public void ResetButton2(string dicKey, Action onClick, bool isEnabled, bool isGray)
        {
            // Same steps as ResetButton1, applied to the second button.
            button2Obj.Root.SetActive(true);
            button2Obj.ButtonText.DicKey = dicKey;
            button2Obj.Button.IsEnabled = isEnabled;
            button2Obj.Button.IsGray = isGray;
            onClickButton2 = onClick;
        }

        /// <summary>
        /// ボタンを隠す
        /// </summary>
        public void HideButton()
        {
            button1Obj.Root.SetActive(false);
            button2Obj.Root.SetActive(false);
            // Clearing the callbacks means no earlier callback stays attached to the hidden
            // buttons.
            onClickButton1 = null;
            onClickButton2 = null;
        }

        /// <summary>
        /// 消す
        /// </summary>
        public void Delete()
        {
            // The object is returned to the ResourceManager recycle pool instead of being
            // destroyed.
            ResourceManager.ReturnRecyclePool(gameObject);
        }


        /// <summary>
        /// Groups a button's root object, button and label, so both buttons are set up the same way
        /// in the inspector.
        /// </summary>
        [Serializable]
        private class ButtonObject
        {
            public GameObject Root;
            public BasicButton Button;
            public BasicText ButtonText;
        }
    }
}
