using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyvoRa.Preference
{
	/// <summary>
	/// Saving: the backup copy written beside the file, and autosave with its delay, which is kept
	/// between runs and applied at the start.
	/// </summary>
	public class SavePreference : KeyedPreferencePage
	{
		/// <summary>What the settings store keeps.</summary>
		public class Stored
		{
			public bool Autosave;
			public int Minutes = 30;
		}

		readonly CheckBox checkAutosave;
		readonly NumericUpDown numMinutes;

		public SavePreference()
		{
			AddHeader(MsgStr.SaveAndPrint);
			AddCheck("SaveBackup", "Keep a backup copy (.nmbak) when saving");
			checkAutosave = AddCheck("Autosave every (minutes):");
			numMinutes = new NumericUpDown() { Minimum = 1, Maximum = 60, Width = 50, Location = new Point(checkAutosave.Left + checkAutosave.PreferredSize.Width + 8, checkAutosave.Top) };
			Controls.Add(numMinutes);
			checkAutosave.CheckedChanged += HAutosaveChanged;
			numMinutes.ValueChanged += HAutosaveChanged;
		}

		public override void Setup()
		{
			base.Setup();
			loading = true;
			numMinutes.Value = AutoSaveManager.Delay;
			checkAutosave.Checked = AutoSaveManager.AutoSave;
			loading = false;
		}

		void HAutosaveChanged(object sender, EventArgs e)
		{
			if (loading)
				return;
			AutoSaveManager.Delay = (int)numMinutes.Value;
			AutoSaveManager.AutoSave = checkAutosave.Checked;
			ZendeRel.Utils.SettingsWriter.Save(new Stored() { Autosave = checkAutosave.Checked, Minutes = (int)numMinutes.Value });
		}

		/// <summary>
		/// Applies the stored autosave settings (at the start of the program).
		/// </summary>
		public static void ApplyAutosave()
		{
			Stored stored;
			if (!ZendeRel.Utils.SettingsWriter.TryLoad(out stored) || stored == null)
				return;
			AutoSaveManager.Delay = stored.Minutes;
			AutoSaveManager.AutoSave = stored.Autosave;
		}
	}
}
