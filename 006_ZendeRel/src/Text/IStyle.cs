using MineTro.Utils;

namespace ZendeRel.Text
{
}
