namespace ZendeRel.Text.RtfRead
{
    public enum RtfTokenType
    {
        None,
        Keyword,
        Control,
        Text,
        Eof,
        GroupStart,
        GroupEnd,
    }

    public enum RtfNodeType
    {
        Root,
        Keyword,
        Control,
        Text,
        Group,
        None
    }

}
