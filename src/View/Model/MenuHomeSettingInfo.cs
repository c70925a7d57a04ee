/*
 * Holds the home-screen setup being edited: the left and right characters, and a background list
 * with one flagged entry. SelectHomeCharacterModel builds the pick list for one side, callers set
 * IsSelected on its entries, and UpdateHomeCharacter writes the selected entry back to that side,
 * so the calls must come in that order. HomeBackground is rebuilt on each read from the selected
 * background entry.
 */
using Product.DM;
using System.Collections.Generic;
using System.Linq;

namespace Product.View.Model
{
    public class MenuHomeSettingInfo
    {
        private readonly List<CharacterVO> selectableCharacters;
        private readonly List<BackgroundVO> backgrounds;

        private MenuUserProfileSelectableHomeCharacterInfo emptyCharacter;
        private bool isHomeCharacterSelectLeftMode;

        public MenuHomeSettingInfo()
        {
            selectableCharacters = UserDM.GetHomeCharacters();
            emptyCharacter = MenuUserProfileSelectableHomeCharacterInfo.CreateEmpty(false);

            // A missing stored id becomes the placeholder's id, which the next lines map to the
            // placeholder itself instead of a lookup.
            var leftId = UserDM.Character1MId.HasValue ? UserDM.Character1MId.Value : emptyCharacter.Id;
            var rightId = UserDM.Character2MId.HasValue ? UserDM.Character2MId.Value : emptyCharacter.Id;
            LeftCharacter = leftId == emptyCharacter.Id ? emptyCharacter : new MenuUserProfileCharacterInfo(selectableCharacters.FirstOrDefault(c => c.Id == leftId));
            RightCharacter = rightId == emptyCharacter.Id ? emptyCharacter : new MenuUserProfileCharacterInfo(selectableCharacters.FirstOrDefault(c => c.Id == rightId));

            var currentSelectBg = UserDM.Background;
            backgrounds = new List<BackgroundVO>();
            backgrounds.AddRange(UserDM.GetBackgrounds());
            // Event backgrounds follow the normal ones in one list, and entries are matched on id
            // and type together.
            backgrounds.AddRange(UserDM.GetGainedEventBackgrounds().Select(vo => (BackgroundVO)vo));
            Backgrounds = backgrounds
                .Select(b => new MenuUserProfileBackgroundSelectableInfo(b, b.Id == currentSelectBg.Id && b.Type == currentSelectBg.Type))
                .ToArray();
        }

        public MenuUserProfileCharacterInfo LeftCharacter { get; private set; }

        public MenuUserProfileCharacterInfo RightCharacter { get; private set; }

        public MenuUserProfileSelectableHomeCharacterInfo[] HomeCharacters { get; private set; }

        public MenuUserProfileBackgroundInfo HomeBackground
        {
            get
            {
                var currentBg = Backgrounds.FirstOrDefault(b => b.IsSelected);
                // The flagged entry supplies only id and type; the full BackgroundVO is looked up
                // again in the combined list.
                return new MenuUserProfileBackgroundInfo(backgrounds.FirstOrDefault(b => b.Id == currentBg.Id && b.Type == currentBg.Type));
            }
        }

        public MenuUserProfileBackgroundSelectableInfo[] Backgrounds { get; private set; }

        public void SelectHomeCharacterModel(bool isLeft)
        {
            isHomeCharacterSelectLeftMode = isLeft;
            var left = LeftCharacter.Id;
            var right = RightCharacter.Id;
            var currentSelectId = isLeft ? left : right;
            var oppositeId = isLeft ? right : left;

            // Handlers on the old placeholder are cleared before it is replaced, and its Id is
            // read before the reassignment.
            emptyCharacter.RemoveSelectedHandler();
            emptyCharacter = MenuUserProfileSelectableHomeCharacterInfo.CreateEmpty(currentSelectId == emptyCharacter.Id);
            var charaList = new List<MenuUserProfileSelectableHomeCharacterInfo>();
            charaList.Add(emptyCharacter);
            // The placeholder comes first; each character is flagged selected for this side and
            // opposite-selected when it is already on the other side.
            charaList.AddRange(selectableCharacters.Select(c => new MenuUserProfileSelectableHomeCharacterInfo(c, c.Id == currentSelectId, c.Id == oppositeId)));
            HomeCharacters = charaList.ToArray();
        }

        public void UpdateHomeCharacter()
        {
            var t = HomeCharacters.FirstOrDefault(c => c.IsSelected);
            if (isHomeCharacterSelectLeftMode)
            {
                LeftCharacter = t;
            }
            else
            {
                RightCharacter = t;
            }
        }
    }
}
