namespace ZendeRel.Utils.Trees
{
}
