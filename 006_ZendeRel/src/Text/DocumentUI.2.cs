using NScribe.Rendering;

namespace ZendeRel.Text
{
}
