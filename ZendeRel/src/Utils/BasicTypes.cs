/*
 * Two delegates that take no arguments and return nothing.
 */
namespace ZendeRel.Utils
{
    public delegate void SimpleAction();

    public delegate void UIMessage();
}
