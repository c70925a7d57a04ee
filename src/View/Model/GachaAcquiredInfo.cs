using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ガチャで引いた1件
    /// </summary>
    /// <remarks>
    /// A card has Card set (and the character's gacha voice, if any); any other item has Card
    /// null and is shown by Item's thumbnail.
    /// </remarks>
    public class GachaAcquiredInfo
    {
        public GachaAcquiredInfo(GachaAcquiredVO vo)
        {
            Item = new ItemInfo(vo.Item);
            IsNew = vo.IsNew;
            VoicePath = string.Empty;

            CardBaseVO card = null;
            if (vo.Student != null)
            {
                Card = new CardStatusInfo(vo.Student);
                card = vo.Student;
            }
            else if (vo.Yokai != null)
            {
                Card = new CardStatusInfo(vo.Yokai);
                card = vo.Yokai;
            }

            if (card != null)
            {
                // A character without a gacha voice stays silent.
                var voice = VoiceDM.GetVoice(card.CharacterMId, VoiceType.Gacha);
                if (voice != null)
                {
                    VoicePath = voice.AssetPath;
                }
            }
        }

        /// <summary>引いたアイテム</summary>
        public ItemInfo Item { get; private set; }

        /// <summary>カードのステータス（カード以外は null）</summary>
        public CardStatusInfo Card { get; private set; }

        /// <summary>初めて手に入れたか</summary>
        public bool IsNew { get; private set; }

        /// <summary>カード表示時のボイス（無ければ空）</summary>
        public string VoicePath { get; private set; }
    }
}
