/*
 * A DotNetBar button whose container popup is shown and hidden through the ZendeRel popup manager
 * instead of by the base button. The popup record is built on first use. Expanding creates the
 * container, raises NMPopupContainerLoad so handlers can fill it, then positions and shows it.
 * When the manager reports the popup closed, the item collapses, raises NMPopupContainerUnload and
 * disposes the container's child controls.
 */
using System;
using DevComponents.DotNetBar;
using ZendeRel.Controls;
using System.Windows.Forms;
using System.Drawing;
using Point = System.Drawing.Point;

namespace ZendeRel.DotNetBar
{
    /// <summary>
    /// ZendeRelポップアップ機能を使用したボタンコントロールです。
    /// </summary>
    public class NMPopupButtonItem : ButtonItem
    {
        /// <summary>
        /// NMPopupContainerControlが初期化された時の振る舞いを表します。
        /// </summary>
        protected virtual void OnNMPopupContainerLoad()
        {
            if (containerLoad != null)
                containerLoad(this, EventArgs.Empty);
        }

        private EventHandler containerLoad;
        /// <summary>
        /// The synchronized accessors lock on this instance while combining delegates.
        /// </summary>
        public event EventHandler NMPopupContainerLoad
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                containerLoad += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                containerLoad -= value;
            }
        }

        /// <summary>
        /// NMPopupContainerControlが破棄された時の振る舞いを表します。
        /// </summary>
        protected virtual void OnNMPopupContainerUnload()
        {
            if (containerUnload != null)
                containerUnload(this, EventArgs.Empty);
        }

        private EventHandler containerUnload;
        public event EventHandler NMPopupContainerUnload
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                containerUnload += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                containerUnload -= value;
            }
        }

        private PopupInfo popupInfo;

        private PopupInfo PopupInfo
        {
            get
            {
                // Built once; later reads return the same record, with its PoppingChanged handler
                // already attached.
                if(popupInfo == null)
                {
                    // とりあえずポップアップコントロールだけアクセスして作ってみる
                    CreatePopupContainer(true);

                    // GWL_EXSTYLE に WS_EX_TOOLWINDOW を設定
                    NativeFunctions.SetWindowLong(
                        PopupContainerControl.Handle,
                        -20,
                        (IntPtr)128);

                    // The cast throws if ContainerControl is not a Control.
                    popupInfo = new PopupInfo(PopupContainerControl, (Control)ContainerControl);

                    // ポップアップが閉じる時に、ポップコントロールを削除する
                    popupInfo.PoppingChanged += delegate(object sender, EventArgs e)
                    {
                        // Clean-up runs only when the popup closes; the repaint below runs on both
                        // opening and closing.
                        if (!popupInfo.Popping)
                        {
                            Expanded = false; // ドロップダウン上ではEmbeddedContainerでContextMenuStripの表示状態が管理されているので合わせた
                            OnNMPopupContainerUnload();
                            // The children are copied into an ArrayList first because disposing a
                            // control removes it from Controls, which would break enumeration of
                            // the live collection; Clear then empties anything left.
                            foreach (Control c in new System.Collections.ArrayList(PopupContainerControl.Controls))
                                c.Dispose(); // 手動で壊す
                            PopupContainerControl.Controls.Clear();
                        }
                        Control c2 = ContainerControl as Control;
                        if (c2 != null)
                            c2.Invalidate(DisplayRectangle); // ZendeRel関係の描画が残らないように再描画
                    };
                }
                return popupInfo;
            }
        }

        /// <summary>
        /// NMPopupButtonItemのポップアップボタンとしての振る舞いを表します。
        /// </summary>
        protected override void OnExpandChange()
        {
            // Other popup types keep the base behaviour.
            if (PopupType != ePopupType.Container)
            {
                base.OnExpandChange();
                return;
            }

            // Read before branching, so the setup, including the close handler, exists before the
            // first show or popdown.
            PopupInfo pop = PopupInfo;

            if (Expanded)
            {
                CreatePopupContainer(true);
                // Handlers run before positioning, so any size they give the container is used
                // when the location is calculated.
                OnNMPopupContainerLoad();

                // ポップアップを表示する位置を決定する
                Control ctrl = ContainerControl as Control;
                Rectangle rcItem = this.DisplayRectangle;
                Rectangle rcScreen = ctrl.RectangleToScreen(rcItem);
                Rectangle workingArea = Screen.FromControl(ctrl).WorkingArea;
                // The item bounds are converted to screen coordinates, and the placement is worked
                // out against the working area of the screen that shows the host control.
                PopupContainerControl.Location = PopupControl.GetPopupLocation(rcScreen, PopupSide.BottomRight, PopupContainerControl.Size, workingArea);

                PopupManager.Shared.ShowPopup(pop);
            }
            else
            {
                PopupManager.Shared.Popdown(pop.Popup);
            }
        }

        protected override void OnClick()
        {
            // Expanded is read before the base click, so a click that the base already turned into
            // an expansion is not handled a second time.
            bool expanded = Expanded;
            base.OnClick();

            // If the click left the item collapsed while auto-expand is on for a container popup,
            // the item is expanded here.
            if (!expanded && !Expanded && AutoExpandOnClick && PopupType == ePopupType.Container)
            {
                Expanded = true;
            }
        }
    }
}
