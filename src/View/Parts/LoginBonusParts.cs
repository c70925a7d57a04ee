/*
 * Shows queued login bonuses one popup at a time. ShowAll dequeues one info and opens a popup for
 * it. That popup's close callback calls ShowAll again, and once the queue is empty the login bonus
 * cache is unloaded and the final callback runs. Each popup fills the calendar slots and plays the
 * stamp and received-item animation after a short delay. Close and taps are ignored until that
 * animation finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Product.View.Parts
{
    /// <summary>
    /// ログインボーナスPartsクラス
    /// </summary>
    public class LoginBonusParts : BasePopupParts, IPointerClickHandler
    {
        [SerializeField] private RawImage loginBonusBackground;
        [SerializeField] private BasicText titleText;
        [SerializeField] private BasicText descriptionText;
        [SerializeField] private LoginBonusReceivedItemParts receivedItem;
        [SerializeField] private LoginBonusItemParts[] items;
        [SerializeField] private GameObject lowerItemArea;

        /// <summary>
        /// All login bonus resources share this key, so ShowAll can unload them together at the
        /// end.
        /// </summary>
        private static readonly ResourceCacheKey CacheKey = ResourceCacheKey.LoginBonus;

        private System.Action onClosed;
        private bool isCompleteStampEffect;
        private LoginBonusItemParts currentReceiveItem;

        /// <summary>
        /// The queue is consumed one item per popup. For example, 3 infos give three popups in
        /// turn, then the cache unload, then onClosed; an empty queue skips straight to the unload
        /// and callback.
        /// </summary>
        public static void ShowAll(Queue<LoginBonusInfo> receivedInfos, System.Action onClosed)
        {
            if (receivedInfos.Count == 0)
            {
                ResourceManager.UnloadCache(ResourceCacheKey.LoginBonus);
                onClosed.SafeInvoke();
                return;
            }
            
            Show(receivedInfos.Dequeue(), () => {
                                                    ShowAll(receivedInfos, onClosed);
                                                }
                );
        }
        
        private static void Show(LoginBonusInfo info, System.Action onClosed)
        {
            var parts = ScreenManager.AddParts<LoginBonusParts>(
                                                                ScreenRoot.Popup,
                                                                "Parts/LoginBonus/LoginBonusParts",
                                                                CacheKey
                                                               );
            // The close callback must be set before Open, because OnClosed invokes it.
            parts.onClosed = onClosed;
            parts.Initialize(info);
            parts.Open();
        }

        private void Initialize(LoginBonusInfo info)
        {
            this.loginBonusBackground.texture = ResourceManager.GetSync<Texture2D>(info.BackgroundAssetPath, CacheKey);
            this.titleText.text = info.Title;
            this.descriptionText.text = info.Description;
            // More than 4 rewards turn on the lower area and use every slot. Otherwise only the
            // first 4 slots are touched. For example, 3 rewards activate slots 0–2 and hide slot
            // 3.
            var existLowerItemArea = info.Items.Count > 4;
            this.lowerItemArea.SetActive(existLowerItemArea);
            var itemMax = existLowerItemArea ? this.items.Length : 4;
            for (var index = 0; index < itemMax; index++)
            {
                var item = this.items[index];
                var existItem = index < info.Items.Count;
                item.gameObject.SetActive(existItem);
                if (!existItem)
                {
                    continue;
                }
                var itemInfo = info.Items[index];
                item.Initialize(itemInfo, CacheKey);
                // The reward marked as received today becomes the animated cell and also fills the
                // separate received-item display. If several are marked, the last one wins.
                if (itemInfo.IsTodayReceived)
                {
                    this.currentReceiveItem = item;
                    this.receivedItem.Initialize(itemInfo, CacheKey);
                }
            }

            // Reset for each popup, so Close stays blocked until this popup's animation completes.
            this.isCompleteStampEffect = false;
        }

        protected override void OnOpened()
        {
            this.StartCoroutine(this.PlayEffect());
        }
        
        private IEnumerator PlayEffect()
        {
            // NOTE: ログインボーナス演出
            // 開始位置でちらつくので一時待つ
            yield return new WaitForSeconds(0.25f);
            var loginBonusEffect = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            // Both parts add to one flow. The stamp starts at time 0, and the received-item
            // timeline is nested at 0.5 seconds.
            this.currentReceiveItem.SetEffect(loginBonusEffect);
            this.receivedItem.SetEffect(loginBonusEffect);
            // The completion flag is what unlocks Close.
            loginBonusEffect.setOnCompleteHandler(_ => { this.isCompleteStampEffect = true; });
            loginBonusEffect.play();
        }

        /// <summary>
        /// Close does nothing until the stamp effect completes, so taps during the animation are
        /// dropped.
        /// </summary>
        public override void Close()
        {
            // NOTE:スタンプが収まる前に閉じれる関係で、ループのポヤポヤが残ったりする場合があるため対処
            if (this.isCompleteStampEffect)
            {
                // Stops the looping tweens and resets the received item before the popup closes.
                this.receivedItem.Destroy();
                base.Close();
            }
        }
        
        /// <summary>A tap anywhere on the popup closes it (the editor wired the popup's tap to Close).</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Routes the tap through the gated Close.
            this.Close();
        }

        protected override void OnClosed()
        {
            // Clears the animated cell, then runs the callback. In ShowAll, that callback opens
            // the next queued bonus.
            this.currentReceiveItem = null;
            this.onClosed.SafeInvoke();
        }
    }
}
