namespace ZendeRel.Text
{
}
