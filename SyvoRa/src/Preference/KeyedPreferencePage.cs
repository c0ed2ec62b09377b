using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;

namespace SyvoRa.Preference
{
	/// <summary>
	/// A preference page laid out top to bottom, whose check boxes and text boxes each show and
	/// change one value of NMPreferences.
	/// </summary>
	public class KeyedPreferencePage : UserControl, IPreferencePanel
	{
		readonly List<Action> loaders = new List<Action>();
		protected bool loading;
		int top = 12;

		protected void AddHeader(string text)
		{
			Label label = new Label() { Text = text, AutoSize = true, Location = new Point(12, top + 4), Font = new Font(Font, FontStyle.Bold) };
			Controls.Add(label);
			top += 28;
		}

		protected CheckBox AddCheck(string text)
		{
			CheckBox check = new CheckBox() { Text = text, AutoSize = true, Location = new Point(24, top) };
			Controls.Add(check);
			top += 26;
			return check;
		}

		protected CheckBox AddCheck(string key, string text)
		{
			CheckBox check = AddCheck(text);
			loaders.Add(delegate { check.Checked = NMPreferences.Get<bool>(key); });
			check.CheckedChanged += delegate { if (!loading) NMPreferences.Set(key, check.Checked); };
			return check;
		}

		protected TextBox AddText(string key)
		{
			TextBox text = new TextBox() { Location = new Point(44, top), Width = 200 };
			Controls.Add(text);
			top += 28;
			loaders.Add(delegate { text.Text = NMPreferences.Get<NSString>(key).ToString(); });
			text.TextChanged += delegate { if (!loading) NMPreferences.Set(key, new NSString(text.Text)); };
			return text;
		}

		/// <summary>
		/// Shows the stored values; the change handlers ignore what this sets.
		/// </summary>
		public virtual void Setup()
		{
			loading = true;
			try
			{
				foreach (Action load in loaders)
					load();
			}
			finally
			{
				loading = false;
			}
		}
	}

}
