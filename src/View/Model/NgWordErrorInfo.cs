/*
 * Builds an error message listing every input field flagged in a UserInputType bit set.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    public class NgWordErrorInfo
    {
        public NgWordErrorInfo(UserInputType inputType)
        {
            var errors = new HashSet<string>();
            var inputTypes = System.Enum.GetValues(typeof(UserInputType));
            foreach (var t in inputTypes)
            {
                var typeValue = (UserInputType)t;
                // Each enum value sharing any bit with inputType is added; a zero-valued member
                // never matches, and the set drops duplicate keys.
                if ((inputType & typeValue) != 0)
                {
                    errors.Add(EnumExtentions.ToNameDicKey(typeValue));
                }
            }
            ErrorMessage = string.Format(Localizer.Localize("UI_DES_INPUT_CONTAINS_NG"), string.Join("\n", errors.Select(Localizer.Localize).ToArray()));
        }

        public string ErrorMessage { get; private set; }
    }
}
