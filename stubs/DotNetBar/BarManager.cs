// Stand-in for DevComponents DotNetBar's BarManager, the base of toolbar handlers, on the stand-in's bars.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>
	/// The program's base of toolbar handlers: routes the clicks, popups and control loads of the
	/// items on a DotNetBarManager's bars to overridable handlers, and finds items by name.
	/// HDefinitionLoaded runs once the bars' form has loaded.
	/// </summary>
	public class BarManager
	{
		readonly DotNetBarManager manager;

		public BarManager(DotNetBarManager manager)
		{
			this.manager = manager;
			foreach (Bar bar in manager.Bars)
				Hook(bar.Items);
			if (manager.ParentForm != null)
				manager.ParentForm.Load += HDefinitionLoaded;
		}

		void Hook(SubItemsCollection items)
		{
			foreach (BaseItem item in items)
			{
				item.Click += HItemClicked;
				ButtonItem button = item as ButtonItem;
				if (button != null && button.PopupType == ePopupType.Container)
					button.ExpandChange += delegate(object sender, EventArgs e)
					{
						if (button.Expanded) HLoadPopup(sender, e); else HUnloadPopup(sender, e);
					};
				if (item is ControlContainerItem)
					((ControlContainerItem)item).ContainerLoadControl += HLoadContainerControl;
				Hook(item.SubItems);
			}
		}

		static BaseItem Find(SubItemsCollection items, string name)
		{
			foreach (BaseItem item in items)
			{
				if (item.Name == name)
					return item;
				BaseItem sub = Find(item.SubItems, name);
				if (sub != null)
					return sub;
			}
			return null;
		}

		BaseItem Find(string name)
		{
			foreach (Bar bar in manager.Bars)
			{
				BaseItem item = Find(bar.Items, name);
				if (item != null)
					return item;
			}
			return null;
		}

		public ButtonItem GetButton(string name)
		{
			return Find(name) as ButtonItem;
		}

		public ComboBoxItem GetComboBox(string name)
		{
			return Find(name) as ComboBoxItem;
		}

		protected virtual void HDefinitionLoaded(object sender, EventArgs e) { }
		protected virtual void HItemClicked(object sender, EventArgs e) { }
		protected virtual void HLoadContainerControl(object sender, EventArgs e) { }
		protected virtual void HLoadPopup(object sender, EventArgs e) { }
		protected virtual void HUnloadPopup(object sender, EventArgs e) { }
	}
}
