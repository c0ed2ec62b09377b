namespace SyvoRa.Preference
{
	/// <summary>
	/// Screenplay page breaks: the defaults of documents that do not set their own.
	/// </summary>
	public class SWPreference : KeyedPreferencePage
	{
		public SWPreference()
		{
			AddHeader("Dialogue breaks");
			AddCheck("IsSwDialogueBOPage", "At the bottom of the page:");
			AddText("SwDialogueBOPageText");
			AddCheck("IsSwDialogueTONPage", "At the top of the next page:");
			AddText("SwDialogueTONPageText");
			AddCheck("IsSwDialogueAutoChar", "Add (cont'd) to the character");
			AddHeader("Scene breaks");
			AddCheck("IsSwSceneBOPage", "At the bottom of the page:");
			AddText("SwSceneBOPageText");
			AddCheck("IsSwSceneTONPage", "At the top of the next page:");
			AddText("SwSceneTONPageText");
			AddCheck("IsSceneContNoSwitch", "Number continued scenes");
		}
	}
}
