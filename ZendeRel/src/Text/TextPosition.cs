/*
 * Names a vertical place: above, below, or in the middle.
 */
namespace ZendeRel.Text
{
    public enum TextPosition
    {
        Above,
        Below,
        Middle
    }
}
