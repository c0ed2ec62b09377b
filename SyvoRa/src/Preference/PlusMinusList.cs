/*
 * Presents an editable list of strings as a one-column XPTable table with no header. Items copies
 * rows to and from a string array. AddItem puts an empty row at the top and opens it for editing,
 * and RemoveSelected deletes the chosen rows. Setting Items, removing rows and cell property
 * changes all call OnEdited, which raises ItemsChanged.
 */
using System;
using System.Collections.Generic;

namespace SyvoRa.Preference
{
	public class PlusMinusList : XPTable.Models.Table
	{
		public PlusMinusList()
		{
			columns = new XPTable.Models.ColumnModel();
			XPTable.Models.TextColumn tc01 = new XPTable.Models.TextColumn();
			columns.Columns.Add(tc01);
			base.ColumnModel = columns;

			datas = new XPTable.Models.TableModel();
			base.TableModel = datas;

			base.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.BackColor = System.Drawing.Color.White;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (columns != null)
			{
				// Fits the single column to the width minus one border on each side and one more
				// pixel; the null check skips resize calls that come before columns is assigned.
				columns.Columns[0].Width = base.Width - (base.BorderWidth * 2) - 1;
			}
		}

		public string[] Items
		{
			get
			{
				List<string> strs = new List<string>();

				foreach (XPTable.Models.Row row in base.TableModel.Rows)
				{
					strs.Add(row.Cells[0].Text);
				}

				return strs.ToArray();
			}
			set
			{
				base.BeginUpdate();
				try
				{
					base.TableModel.Rows.Clear();
					// A null array leaves the table empty; the return still passes through
					// finally, so EndUpdate runs, but OnEdited is skipped.
					if (value == null)
						return;

					foreach (string str in value)
					{
						base.TableModel.Rows.Add(new XPTable.Models.Row(new string[] { str }));
					}
				}
				finally
				{
					base.EndUpdate();
				}

				OnEdited();
			}
		}

		/// <summary>
		/// Inserts a new empty row.
		/// </summary>
		public void AddItem()
		{
			base.TableModel.Rows.Insert(0, new XPTable.Models.Row(new string[] { "" }));
			base.EditCell(0, 0);
		}

		/// <summary>
		/// Removes selected rows.
		/// </summary>
		public void RemoveSelected()
		{
			int[] selections = base.SelectedIndicies;
			if (selections == null || selections.Length == 0)
				return;

			// Removing from the highest index down keeps lower indices valid: a selection of {3,
			// 1} sorts to {1, 3}, then row 3 and then row 1 are removed.
			Array.Sort<int>(selections);

			base.BeginUpdate();
			try
			{
				int i = selections.Length;
				while (i-- > 0)
				{
					base.TableModel.Rows.RemoveAt(selections[i]);
				}
			}
			finally
			{
				base.EndUpdate();
			}
			OnEdited();
		}

		protected override void OnCellPropertyChanged(XPTable.Events.CellEventArgs e)
		{
			base.OnCellPropertyChanged(e);
			OnEdited();
		}

		protected virtual void OnEdited()
		{
			if (ItemsChanged != null)
				ItemsChanged(this, EventArgs.Empty);
		}

		public event EventHandler ItemsChanged;

		private XPTable.Models.ColumnModel columns;
		private XPTable.Models.TableModel datas;
	}
}
