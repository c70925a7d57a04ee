/*
 * Copies a BackgroundVO's id, type, name and thumbnail path into a read-only display entry;
 * AssetPath holds the thumbnail path.
 */
using Product.DM;

namespace Product.View.Model
{
    public class MenuUserProfileBackgroundInfo : IMenuUserProfileElementListInfo
    {
        public MenuUserProfileBackgroundInfo(BackgroundVO vo)
        {
            Id = vo.Id;
            Type = vo.Type;
            Name = vo.Name;
            AssetPath = vo.ThumbnailAssetPath;
        }

        public int Id { get; private set; }

        public BackgroundType Type { get; private set; }

        public string Name { get; private set; }

        public string AssetPath { get; private set; }
    }
}
