/*
 * Exposes a list of T to the grid as rows, with one column per named public property or field,
 * resolved by reflection when the model is built. Cell reads and writes go through the cached
 * MemberInfo for each column. A column is editable only when its user flag is set and its member
 * can be written. Each change made through the model raises GridChanged via Fire. With no field
 * names, the model has one column whose cell is the whole row element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ZendeRel.Grid;

namespace ZendeRel.Controls
{
	public class ListGridModel<T> : IGridListModel, IGridModel
	{
		/// <summary>
		/// Resolved members in column order; an empty array means the single whole-element column.
		/// </summary>
		private MemberInfo[] visible;
		private bool[] userEdit;
		private IList<T> datas;
		
		public ListGridModel(IList<T> datas, params string[] fields) : this(fields)
		{
			this.Datas = datas;
		}
		
		public ListGridModel(params string[] fields)
		{
			if (fields == null || fields.Length == 0)
			{
				visible = new MemberInfo[0];
				// Keeps one flag even with no members, so NumColumns reports 1 and IsEditable(0)
				// has a slot to read.
				userEdit = new bool[1];
				return;
			}
			visible = new MemberInfo[fields.Length];
			for (int i = 0; i < fields.Length; ++i)
			{
				visible[i] = GetMember(fields[i]);
			}
			userEdit = new bool[fields.Length];
		}

		public string GetColumnName(int col)
		{
			return null;
		}
		
		private MemberInfo GetMember(string name)
		{
			Type guide = typeof(T);
			// A readable public property wins over a public field of the same name, and a property
			// without a getter throws instead of falling back to a field.
			PropertyInfo pi = guide.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			if (pi != null)
			{
				if (!pi.CanRead)
				{
					throw new ArgumentException("Can't read property named '" + name + "'.");
				}
				return pi;
			}
			// Walks the type and then its base types one by one, checking each for a public
			// instance field.
			while (guide != null)
			{
				FieldInfo fi = guide.GetField(name, BindingFlags.Instance | BindingFlags.Public);
				if (fi != null)
				{
					return fi;
				}
				guide = guide.BaseType;
			}
			throw new ArgumentException("No public member named '" + name + "'.");
		}
		
		/// <summary>
		/// Allows us to find out which fields / properties are retrieved for
		/// this model.
		/// </summary>
		public IEnumerable<MemberInfo> GetColumns()
		{
			// Returns a copy so callers can't reorder or replace the model's resolved members.
			return (MemberInfo[])(this.visible.Clone());
		}
		
		/// <summary>
		/// Gets / sets the data to model.
		/// </summary>
		public virtual IList<T> Datas
		{
			get { return this.datas; }
			set
			{
				// Assigning the same list instance does nothing and raises no event.
				if (this.datas == value) return;
				this.datas = value;
				Fire(new GridEventArgs());
			}
		}

		object IGridListModel.this[int row]
		{
			get { return this[row]; }
			set { this[row] = (T)value; }
		}
		
		IList IGridListModel.Data
		{
			get { return (IList)this.Datas; }
			set { this.Datas = (IList<T>)value; }
		}

		public virtual int NumRows
		{
			get { return this.datas == null ? 0 : this.datas.Count; }
		}
		
		public virtual int NumColumns
		{
			get { return this.userEdit.Length; }
		}

		public virtual object GetCellType(int row, int col)
		{
			return null;
		}

		public void SetEditable(int col, bool value)
		{
			this.userEdit[col] = value;
		}
		
		public bool IsEditable(int col)
		{
			if (this.visible.Length == 0)
			{
				return this.userEdit[0];
			}
			// A readonly field or a property without a setter reports false even when the user
			// flag is set.
			if (!this.userEdit[col])
			{
				return false;
			}
			if (this.visible[col] is FieldInfo)
			{
				FieldInfo fi = (FieldInfo)this.visible[col];
				if (fi.IsInitOnly)
				{
					return false;
				}
			} else
			{
				PropertyInfo pi = (PropertyInfo)this.visible[col];
				if (!pi.CanWrite)
				{
					return false;
				}
			}
			return true;
		}
		
		public virtual bool IsEditable(int row, int col)
		{
			return IsEditable(col);
		}

		public virtual T this[int row]
		{
			get { return this.Datas[row]; }
			set
			{
				this.Datas[row] = value;
				Fire(new GridEventArgs(row));
			}
		}
		
		public virtual object this[int row, int col]
		{
			get
			{
				if (this.visible.Length == 0)
				{
					// With no members, the cell value is the row element itself, and setting the
					// cell replaces that element.
					return this[row];
				}
				T temp = this.datas[row];
				if (this.visible[col] is FieldInfo)
				{
					FieldInfo fi = (FieldInfo)this.visible[col];
					return fi.GetValue(temp);
				} else
				{
					PropertyInfo pi = (PropertyInfo)this.visible[col];
					return pi.GetValue(temp, null);
				}
			}
			set
			{
				if (this.visible.Length == 0)
				{
					this[row] = (T)value;
					return;
				}
				T temp = this.datas[row];
				if (this.visible[col] is FieldInfo)
				{
					FieldInfo fi = (FieldInfo)this.visible[col];
					fi.SetValue(temp, value);
				} else
				{
					PropertyInfo pi = (PropertyInfo)this.visible[col];
					pi.SetValue(temp, value, null);
				}
				// The event is raised only after the member write returns, so a throwing setter
				// raises no event.
				Fire(new GridEventArgs(row, row, col));
			}
		}
		
		public event GridEventHandler GridChanged;
		
		public void Fire(GridEventArgs e)
		{
			OnGridEvent(e);
		}

		protected virtual void OnGridEvent(GridEventArgs e)
		{
			if (this.GridChanged != null) this.GridChanged(this, e);
		}
	}
}
