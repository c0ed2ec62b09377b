/*
 * Offers four toggle buttons that act as a radio group for choosing one ORDER_GRAPHICS mode. A
 * mouse-up or a Space key on any button maps that button to a mode and assigns it to OrderMode. A
 * real change raises OrderModeChanged, then checks the matching button and unchecks the others.
 * All four buttons share the same two handlers.
 */
#region

using System;
using System.Windows.Forms;
using MineTro.GUI;

#endregion

namespace SyvoRa.Panels
{
	/// <summary>
	/// Summary description for OutlineNumberingModeControl.
	/// </summary>
	public partial class OutlineNumberingModeControl : UserControl
	{
		/// <summary>
		/// Starts as unknown, so no button is checked until a mode is assigned.
		/// </summary>
		ORDER_GRAPHICS _orderMode = ORDER_GRAPHICS.ORDER_UNKNOWN;

		public OutlineNumberingModeControl()
		{
			InitializeComponent();
		}

		public event EventHandler<OrderModeChangedEventArgs> OrderModeChanged;

		private void FireOrderModeChangedEvent()
		{
			if (OrderModeChanged != null) {
				OrderModeChanged(this, new OrderModeChangedEventArgs(OrderMode));
			}
		}

		public ORDER_GRAPHICS OrderMode {
			get { return this._orderMode; }
			set {
				// Assigning the current value does nothing: no event and no UI update. Listeners
				// are notified before the buttons are updated.
				if (this._orderMode != value) {
					this._orderMode = value;
					FireOrderModeChangedEvent();
					this.UpdateUI();
				}
			}
		}

		void UpdateUI()
		{
			ORDER_GRAPHICS o = this.OrderMode;

			// This pairing must stay the reverse of GetModeForButton: the button named LeftFirst
			// stands for the RIGHTFIRST mode, and the one named RightFirst stands for LEFTFIRST.
			switch (o) {
				case ORDER_GRAPHICS.ORDER_CLOCKWISE_FROMTOP:
					CheckButton(this.buttonXBaseClockWiseFromTop);
					break;
				case ORDER_GRAPHICS.ORDER_CLOCKWISE_OUTWARD:
					CheckButton(this.buttonXBaseClockWiseFromHorizontal);
					break;
				case ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_LEFTFIRST:
					CheckButton(this.buttonXBaseDownBothSidesRightFirst);
					break;
				case ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_RIGHTFIRST:
					CheckButton(this.buttonXBaseDownBothSidesLeftFirst);
					break;
				default: // ORDER_UNKNOWN
					buttonXBaseClockWiseFromHorizontal.Checked =
						buttonXBaseClockWiseFromTop.Checked =
						buttonXBaseDownBothSidesLeftFirst.Checked =
						buttonXBaseDownBothSidesRightFirst.Checked = false;
					break;
			}
		}

		void CheckButton(ButtonXBase button)
		{
			// Every ButtonXBase child other than the given one is unchecked, which gives the
			// buttons their radio behaviour.
			for (int i = 0; i < Controls.Count; i++) {
				if (Controls[i] is ButtonXBase) {
					ButtonXBase b = Controls[i] as ButtonXBase;
					if (b == button) {
						b.Checked = true;
					} else {
						b.Checked = false;
					}
				}
			}
		}

		ORDER_GRAPHICS GetModeForButton(ButtonXBase item) {
			if (item == buttonXBaseClockWiseFromHorizontal) {
				return ORDER_GRAPHICS.ORDER_CLOCKWISE_OUTWARD;
			} else if (item == buttonXBaseClockWiseFromTop) {
				return ORDER_GRAPHICS.ORDER_CLOCKWISE_FROMTOP;
			} else if (item == buttonXBaseDownBothSidesLeftFirst) {
				return ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_RIGHTFIRST;
			} else if (item == buttonXBaseDownBothSidesRightFirst) {
				return ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_LEFTFIRST;
			}

			// Any other control yields ORDER_UNKNOWN, which clears every button once assigned.
			return ORDER_GRAPHICS.ORDER_UNKNOWN;
		}

		private void buttonXBaseDownBothSidesLeftFirst_Click(object sender, EventArgs e) {
			if (sender is ButtonXBase) {
				this.OrderMode = GetModeForButton(sender as ButtonXBase);
			}
		}

		private void buttonXBaseDownBothSidesLeftFirst_KeyUp(object sender, KeyEventArgs e) {
			// KeyData must equal Space exactly, so Space pressed with a modifier such as Shift is
			// ignored.
			if (sender is ButtonXBase && e.KeyData == Keys.Space) {
				this.OrderMode = GetModeForButton(sender as ButtonXBase);
			}
		}
	}

	/// <summary>
	/// Summary description for OrderModeChangedEventArgs.
	/// </summary>
	public class OrderModeChangedEventArgs : EventArgs
	{
		ORDER_GRAPHICS _orderMode;

		public OrderModeChangedEventArgs(ORDER_GRAPHICS mode) {
			this._orderMode = mode;
		}

		public ORDER_GRAPHICS OrderMode {
			get { return this._orderMode; }
			set { this._orderMode = value; }
		}
	}
}
