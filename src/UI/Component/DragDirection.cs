/*
 * Two drag axes; Horizontal is 0, which makes it the default.
 */
namespace Product.UI.Component
{
    public enum DragDirection
    {
        Horizontal =0,
        Vertical =1
    }
}
