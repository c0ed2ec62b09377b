/*
 * Carries why a context menu was requested, the control it concerns and a point in that control's
 * client coordinates. The point is converted to screen coordinates on demand.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZendeRel.Controls;
using ZendeRel.Grid;

namespace ZendeRel.Controls
{
    /// <summary>
    /// コンテキストメニューイベント用の情報を格納したクラスです。
    /// </summary>
    public class ContextMenuEventArgs : EventArgs
    {
        private Point location;
        private Control control;
        private ContextMenuReason reason;

        public ContextMenuEventArgs(ContextMenuReason reason, Control control, Point ctrlLocation)
        {
            // A null control is refused because ScreenLocation needs it for the coordinate
            // conversion.
            if (control == null)
                throw new ArgumentNullException("control");

            this.reason = reason;
            this.control = control;
            this.location = ctrlLocation;
        }

        /// <summary>
        /// コントロール用座標を取得します。
        /// </summary>
        public Point ControlLocation
        {
            get
            {
                return location;
            }
        }

        /// <summary>
        /// スクリーン用座標を取得します。
        /// </summary>
        public Point ScreenLocation
        {
            get
            {
                // The point is converted on every read, so the result follows the control if it
                // has moved since the event was created. For example, location (10,5) on a control
                // whose client origin is at screen (200,300) gives (210,305).
                return control.PointToScreen(location);
            }
        }

        /// <summary>
        /// 受け取ったコントロールを取得します。
        /// </summary>
        public Control Control
        {
            get
            {
                return control;
            }
        }

        /// <summary>
        /// コンテキストメニューの起動理由を取得します。
        /// </summary>
        public ContextMenuReason Reason
        {
            get
            {
                return reason;
            }
        }
    }
}
