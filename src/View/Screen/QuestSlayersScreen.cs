/*
 * Shows a scrollable list of slayer entries from an ItemCollectEventSlayerInfo array on an album
 * background. The Loader is built with that array. It loads three shared assets plus each distinct
 * AssetPath the entries name, and counts callbacks until Done. OnPreactive then reads the array
 * back out of Preload and hands it to a CellProvider, which builds each row from a prefab and
 * returns rows to the recycle pool. OnDisactive clears the list, so each activation builds it
 * again.
 */
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Screen
{
    public class QuestSlayersScreen : BaseScreen
    {
        public class Loader : IPreload
        {
            private int total;

            private int count;

            public bool Done
            {
                get
                {
                    return total == count;
                }
            }

            public ItemCollectEventSlayerInfo[] Infos { get; private set; }

            public Loader(ItemCollectEventSlayerInfo[] infos)
            {
                Infos = infos;
            }

            public void Load()
            {
                // total starts at 3 for the three named loads and then grows by the number of
                // distinct asset paths, so Done needs count to reach 3 plus that number; two
                // entries sharing one path and a third with its own give total = 5.
                total = 3;
                count = 0;
                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, delegate
                {
                    count++;
                });
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, delegate
                {
                    count++;
                });
                ResourceManager.LoadAsync<Texture2D>("bg001|album_bg", ResourceCacheKey.QuestSelect, delegate
                {
                    count++;
                });
                // The HashSet drops repeated asset paths, so entries that share art add only one
                // to total and the path is requested once.
                HashSet<string> hashSet = new HashSet<string>();
                for (int i = 0; i < Infos.Length; i++)
                {
                    hashSet.Add(Infos[i].AssetPath);
                }
                total += hashSet.Count;
                ResourceManager.LoadAsync(hashSet.ToArray(), ResourceCacheKey.Gacha, delegate
                {
                    count++;
                });
            }
        }

        private class CellProvider : ICellProvider
        {
            private readonly ItemCollectEventSlayerInfo[] infos;

            /// <summary>
            /// Every row is 544 by 126, and the provider reports this single size for all indexes.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(544f, 126f);

            public int Len
            {
                get
                {
                    return infos.Length;
                }
            }

            public Vector2 Size
            {
                get
                {
                    return CellSize;
                }
            }

            public CellProvider(ItemCollectEventSlayerInfo[] infos)
            {
                this.infos = infos;
            }

            public RectTransform GetCell(int index)
            {
                // An index outside 0 to Len - 1 yields null rather than throwing.
                if (index < 0 || Len <= index)
                {
                    return null;
                }
                // The prefab is fetched under the cache key of the screen current at call time,
                // which is this screen while its list is being filled; ReturnCell later hands the
                // object back to the recycle pool.
                QuestSelectThumbnailInfoParts component = ResourceManager.GetSync<GameObject>("Parts/QuestSelect/QuestSelectThumbnailInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<QuestSelectThumbnailInfoParts>();
                component.Initialize(infos[index]);
                return component.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }

        [SerializeField]
        private BasicFixedSizeList list;

        [SerializeField]
        private BasicButton backButton;

        // The editor wired the back button to OnClickBackButton.
        void Awake() { backButton.ClickHandler.AddListener(OnClickBackButton); }

        public override void OnPreactive()
        {
            base.OnPreactive();
            // The background key matches the texture the Loader fetched. The Infos read assumes
            // this screen was added with a QuestSlayersScreen.Loader; with any other preload the
            // as-cast gives null and the read throws.
            ScreenManager.AddBackground("bg001|album_bg", CacheKey);
            Initialize((Preload as Loader).Infos);
        }

        public override void OnActive()
        {
            base.OnActive();
        }

        public override void OnDisactive()
        {
            base.OnDisactive();
            // Clearing the list on deactivation means the next OnPreactive starts from an empty
            // list with a new provider.
            Reset();
        }

        public void OnClickBackButton()
        {
            ScreenManager.BackScreen();
        }

        private void Initialize(ItemCollectEventSlayerInfo[] slayers)
        {
            // A new provider is built on each activation around the array the Loader carried.
            list.Provider = new CellProvider(slayers);
            list.Populate(0);
        }

        private void Reset()
        {
            list.Clear();
        }
    }
}
