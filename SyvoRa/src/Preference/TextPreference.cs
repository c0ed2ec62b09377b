namespace SyvoRa.Preference
{
	/// <summary>
	/// Text preferences: spell checking while typing, the default of documents that do not set it.
	/// </summary>
	public class TextPreference : KeyedPreferencePage
	{
		public TextPreference()
		{
			AddHeader(MsgStr.Text);
			AddCheck("ContinuousSpellCheck", "Check spelling as you type");
		}
	}
}
