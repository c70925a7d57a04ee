/*
 * Joins an item name and an already formatted amount with one space, so Gem and x5 give Gem x5.
 */
using Product.DM;

namespace Product.View.Model
{
    public class PresentReceiveItemInfo
    {
        public PresentReceiveItemInfo(string name, string amount)
        {
            Name = name + " " + amount;
        }

        public string Name { get; private set; }
    }
}
