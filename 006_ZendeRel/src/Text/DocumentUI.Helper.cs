using System.Drawing.Drawing2D;

using NScribe.Rendering;


using ZendeRel.Utils;

namespace ZendeRel.Text
{
}
