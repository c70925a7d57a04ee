/*
 * Turns care data from the server into a display object with an id, name, voice type and tap sound
 * effect path. The image path is built from the "ui_dormitory" asset bundle and the id converted
 * to a string. Instances are made only through Create.
 */
namespace Product.View.Model
{
    using Product.DM;

    public class DormitoryCareInfo
    {
        private DormitoryCareInfo(DormitoryCareVO vo)
        {
            Id = vo.Id;
            Name = vo.Name;
            VoiceType = vo.VoiceType;
            SeAssetPath = vo.SeAssetPath;
            ImageAssetPath = ViewConst.GetAssetBundlePath("ui_dormitory", Id.ToString());
        }

        #region --- property ---

        public int Id { get; private set; }

        public string Name { get; private set; }

        public VoiceType VoiceType { get; private set; }

        /// <summary>
        /// タップイベントでのSEパス
        /// </summary>
        public string SeAssetPath { get; private set; }

        public string ImageAssetPath { get; private set; }

        #endregion

        public static DormitoryCareInfo Create(DormitoryCareVO vo)
        {
            return new DormitoryCareInfo(vo);
        }
    }
}
