using NScribe.Rendering;
using ZendeRel.Utils;

namespace ZendeRel.Text
{
    public enum DocumentChangeType
    {
        TextChange,
        StyleChange,
        LineStyleChange,
        DocumentGraphicAttached
    }

    public delegate ScriptAnalysisEventArgs GraphicSource(DocumentUI docUI);
}
