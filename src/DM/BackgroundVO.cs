/*
 * Wraps background master rows as read-only value objects whose fields are set once at
 * construction. The public constructor copies a BackgroundMaster row and marks it Normal, while
 * the protected one lets subclasses pass any BackgroundType. BackgroundItemCollectionEventVO
 * extends BackgroundEventVO and decides its gained flag from an ItemCollectEventRewardVO built
 * from the same event master.
 */
using System;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM
{
    public class BackgroundVO
    {
        public BackgroundVO (BackgroundMaster master)
            : this (
                master.Id,
                master.Name,
                master.AssetPath,
                master.ThumbnailAssetPath,
                BackgroundType.Normal) {
        }

        protected BackgroundVO (
            int id,
            string name,
            string assetPath,
            string thumbnailAssetPath,
            BackgroundType type) {
            this.Id = id;
            this.Type = type;
            this.Name = name;
            this.AssetPath = assetPath;
            this.ThumbnailAssetPath = thumbnailAssetPath;
        }

        public int Id { get; private set; }
        public BackgroundType Type { get; private set; }
        public string Name{ get; private set; }
        public string AssetPath{ get; private set; }
        public string ThumbnailAssetPath{ get; private set; }
    }


    public class BackgroundItemCollectionEventVO : BackgroundEventVO
    {
        private bool isGained;

        public BackgroundItemCollectionEventVO (BackgroundEventMaster master) : base (master) {
            // The gained state is captured once here, so a reward gained later shows only in a
            // newly built instance.
            this.isGained = new ItemCollectEventRewardVO (master).IsGained;
        }

        public override bool IsGained {
            get { return isGained; }
        }
    }
}
