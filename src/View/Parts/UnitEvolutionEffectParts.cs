/*
 * Plays the evolution card effect. Play builds an AnimationEffect from a cached prefab, wires its
 * card images and rarity marks, then loads both card textures behind a loading indicator, plus a
 * voice clip when one is given. A shared counter starts the Open state once every load has
 * reported back. Taps move Open to Skip, and Skip to Close once no voice is playing. Update drives
 * the effect, starts the voice once on entering Skip, and invokes onClosed once Close has ended.
 * Destroy disposes the effect, unloads the card cache and returns this object to the recycle pool.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.UI.Effect;

namespace Product.View.Parts
{
	public class UnitEvolutionEffectParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
	{
        /// <summary>The editor wired a tap on the effect to OnClick.</summary>
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClick(); }

        /// <summary>
        /// State names of the effect animation that OnClick, PlayEffect and Update switch between
        /// and test.
        /// </summary>
        private const string OpenState = "Open";
        private const string SkipState = "Skip";
        private const string CloseState = "Close";

        [SerializeField]
        private Transform effectSpawnRoot;

        //----------------------------------------
		// フィールド
		//----------------------------------------
        private Action onClosed;

        /// <summary>
        /// Looked up in Initialize from the effect prefab, so they are set only once Play has run.
        /// </summary>
        private RawImage beforeCard;
        private RawImage afterCard;
        private GameObject[] beforeCardRarities;
        private GameObject[] afterCardRarities;

        private AnimationEffect effect;

        private string voicePath;
        /// <summary>
        /// Becomes true the first frame Skip is current, so the voice starts once per Play.
        /// </summary>
        private bool isSkipState;

        //----------------------------------------
		// パブリック
		//----------------------------------------
        public void Play(
            string beforeCardAssetPath, 
            string afterCardAssetPath, 
            int beforeRarity, 
            int afterRarity, 
            bool isYokai, 
            string evolutionVoicePath, 
            Action onClosed)
        {
            voicePath = evolutionVoicePath;
            this.onClosed = onClosed;
            // Must run before the loops below because it creates the rarity arrays.
            Initialize(afterRarity, isYokai);
            
            for (int i = 0; i < beforeCardRarities.Length; i++)
            {
                beforeCardRarities[i].SetActive(i < beforeRarity);
            }
            for (int i = 0; i < afterCardRarities.Length; i++)
            {
                afterCardRarities[i].SetActive(i < afterRarity);
            }

            ScreenManager.ShowLoadingIndicator(true);

            var array = new string[] { beforeCardAssetPath, afterCardAssetPath };
            int count = 0;
            int total = array.Length;
            // Counts finished loads against total. Total starts at the two textures and is raised
            // to 3 before any load starts when there is a voice, so PlayEffect runs on the last
            // callback either way.
            var callback = new Action(() =>
            {
                if (++count == total)
                {
                    ScreenManager.HideLoadingIndicator();
                    PlayEffect();
                }
            });

            if(!string.IsNullOrEmpty(evolutionVoicePath))
            {
                ++total;
                ResourceManager.LoadAsync(evolutionVoicePath, ResourceCacheKey.UnitVoice, (s) =>
                {
                    callback();
                });
            }

            ResourceManager.LoadAsync<Texture2D>(array, ResourceCacheKey.CardViewer, (path) =>
            {
                // The loader reports each path as it finishes. A path contained in the before path
                // gets the before texture, and any other path gets the after texture.
                if (beforeCardAssetPath.Contains(path))
                {
                    beforeCard.texture = ResourceManager.GetSync<Texture2D>(beforeCardAssetPath, ResourceCacheKey.CardViewer);
                }
                else
                {
                    afterCard.texture = ResourceManager.GetSync<Texture2D>(afterCardAssetPath, ResourceCacheKey.CardViewer);
                }
                callback();
            });
        }

        public void OnClick()
        {
            // In Skip, a tap closes only after voice playback has ended. In Open, a tap skips
            // ahead. Taps in other states do nothing.
            if (effect.IsCurrentState(SkipState))
            {
                if (!SoundManager.IsPlayingVoice)
                {
                    effect.Play(CloseState);
                }
            }
            else if (effect.IsCurrentState(OpenState))
            {
                effect.Play(SkipState);
            }
        }

        public void Destroy()
        {
            effect.Dispose();
            effect = null;
            ResourceManager.UnloadCache(ResourceCacheKey.CardViewer);
            ResourceManager.ReturnRecyclePool(gameObject);
        }

        //----------------------------------------
		// プライベート
		//----------------------------------------
        private void Initialize(int afterRarity, bool isYokai)
        {

            // Child 1 of this prefab object holds the card images. The badge sprites below are
            // also assigned on this prefab object.
            var prefab = ResourceManager.GetSync<GameObject>("anim_strengthen|EvolutionEffect", ScreenManager.CurrentScreen.CacheKey);

            effect = new AnimationEffect(prefab, ScreenManager.CurrentScreen.CacheKey);
            effect.Initialize(effectSpawnRoot);
            var root = prefab.transform.GetChild(1);

            var beforeCardRoot = root.FindChild("BeforeCard");
            var afterCardRoot = root.FindChild("AfterCard");

            beforeCard = beforeCardRoot.GetComponent<RawImage>();
            afterCard = afterCardRoot.GetComponent<RawImage>();

            var beforeCardRarityRoot = beforeCardRoot.FindChild("Rarity");
            beforeCardRarities = new GameObject[beforeCardRarityRoot.childCount];
            for (int i = 0; i < beforeCardRarities.Length; i++)
            {
                beforeCardRarities[i] = beforeCardRarityRoot.GetChild(i).gameObject;
            }

            var afterCardRarityRoot = afterCardRoot.FindChild("Rarity");
            afterCardRarities = new GameObject[afterCardRarityRoot.childCount];
            for (int i = 0; i < afterCardRarities.Length; i++)
            {
                afterCardRarities[i] = afterCardRarityRoot.GetChild(i).gameObject;
            }

            // Yokai units use the m format and others the s format. Rarity below 5 uses 04 and
            // otherwise 05, so a non-yokai with afterRarity 3 loads kakusei_s04.
            var badgePathFormat = isYokai ? "anim_strengthen|kakusei_m{0}" : "anim_strengthen|kakusei_s{0}";
            var rarityNumber = afterRarity < 5 ? 4 : 5;
            var sprite = ResourceManager.GetSync<Sprite>(string.Format(badgePathFormat, rarityNumber.ToString("00")), ScreenManager.CurrentScreen.CacheKey);

            var prefabRoot = prefab.transform;
            // The same badge sprite is placed at four spots in the prefab: two Image components
            // and two SpriteRenderers.
            prefabRoot.FindChild("EffectRoot/AfterCard/Badge").GetComponent<Image>().sprite = sprite;
            prefabRoot.FindChild("EffectRoot/Badge").GetComponent<SpriteRenderer>().sprite = sprite;
            prefabRoot.FindChild("EffectRoot/Badge2").GetComponent<SpriteRenderer>().sprite = sprite;
            prefabRoot.FindChild("FrontEffect/CircleEffect/Badge").GetComponent<Image>().sprite = sprite;
        }

        private void PlayEffect()
        {
            isSkipState = false;
            effect.Play(OpenState);
        }

        void Update()
        {
            // Nothing runs before Play creates the effect or after Destroy nulls it.
            if (effect == null) return;
            effect.Update();

            if (!string.IsNullOrEmpty(voicePath) && !isSkipState)
            {
                // The |= records that Skip was reached, so the voice plays only on the first frame
                // Skip is current and the outer check skips it afterward.
                if (isSkipState |= effect.IsCurrentState(SkipState))
                {
                    SoundManager.PlayVoice(voicePath, ResourceCacheKey.UnitVoice);
                }
            }

            // onClosed is cleared after the call, so it fires once even while the ended Close
            // state persists over later frames.
            if (effect.IsCurrentState(CloseState) && effect.IsEnd)
            {
                onClosed.SafeInvoke();
                onClosed = null;
            }
        }
    }
}
