/*
 * Names the four corners of a rectangle, clockwise from top left.
 */
using System.Drawing.Drawing2D;

namespace ZendeRel.Utils
{
    public enum RectangleVertex
    {
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft
    }
}
