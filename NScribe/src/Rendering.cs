namespace NScribe.Rendering
{
	// ZendeRel's text layout imports this namespace but uses no type of it.
	internal static class NamespaceDoc
	{
	}
}
