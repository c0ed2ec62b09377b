/*
 * Event argument types that the grid passes to cell handlers. The base type carries the cell's
 * info and a copy of its value taken at construction. The mouse, paint and key variants add the
 * raw Windows event data, the point in the cell area, the target Graphics and a DrawCache. Every
 * field is set once in a constructor and is only read through getters, so an instance does not
 * change after it is created.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZendeRel.Controls;

namespace ZendeRel.Cells
{
    /// <summary>
    /// セル用イベントの基底クラスです。
    /// </summary>
    public class CellEventArgs : EventArgs
    {
        private ICellInfo info;
        private object _value;

        /// <summary>
        /// A null info is rejected because Value is read from it straight away; every subclass
        /// passes its info through here, so each one gets the same check.
        /// </summary>
        public CellEventArgs(ICellInfo info)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            this.info = info;
            // The value is captured now, so a handler sees the cell's value as it was when the
            // event was raised, even if info.Value changes later.
            this._value = info.Value;
        }

        /// <summary>
        /// セル情報を取得します。
        /// </summary>
        public ICellInfo CellInfo
        {
            get
            {
                return info;
            }
        }

        /// <summary>
        /// セルに格納されている値を取得します。
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
        }
    }

    /// <summary>
    /// セル用マウスイベントの振る舞いを定義した基底クラスです。
    /// </summary>
    public class CellMouseEventArgs : CellEventArgs
    {
        private PointF clientPoint;
        private MouseEventArgs mouseEvent;
        /// <summary>
        /// Neither e nor clientPoint is checked, so MouseEvent returns null if a caller passes
        /// null.
        /// </summary>
        public CellMouseEventArgs(ICellInfo info, MouseEventArgs e, PointF clientPoint)
            : base(info)
        {
            this.clientPoint = clientPoint;
            this.mouseEvent = e;
        }

        /// <summary>
        /// Windowsから提供されたマウスイベントを取得します。
        /// </summary>
        public MouseEventArgs MouseEvent
        {
            get
            {
                return mouseEvent;
            }
        }

        /// <summary>
        /// セル表領域で見た座標を取得します。
        /// </summary>
        public PointF ClientMousePoint
        {
            get
            {
                return clientPoint;
            }
        }
    }

    /// <summary>
    /// セル用描画イベントの振る舞いを定義した基底クラスです。
    /// </summary>
    public class CellPaintEventArgs : CellEventArgs
    {
        private Graphics graphics;
        private PointF clientPoint;
        private DrawCache drawCache;

        /// <summary>
        /// graphics and cache are stored as given, without null checks, and nothing here disposes
        /// them; this object only hands them on to the cell renderer.
        /// </summary>
        public CellPaintEventArgs(ICellInfo info, Graphics graphics, DrawCache cache, PointF clientMouse)
            : base(info)
        {
            this.graphics = graphics;
            this.clientPoint = clientMouse;
            this.drawCache = cache;
        }

        /// <summary>
        /// 描画先となるGraphicsオブジェクトを取得します。
        /// </summary>
        public Graphics Graphics
        {
            get
            {
                return graphics;
            }
        }

        /// <summary>
        /// セル領域で見たマウス座標の取得をします
        /// </summary>
        public PointF ClientMousePoint
        {
            get
            {
                return clientPoint;
            }
        }

        /// <summary>
        /// DrawCacheクラスを取得します。
        /// </summary>
        public DrawCache DrawCache
        {
            get
            {
                return drawCache;
            }
        }
    }

    /// <summary>
    /// セル用キー押下イベントの振る舞いを定義した基底クラスです。
    /// </summary>
    public class CellKeyEventArgs : CellEventArgs
    {
        Keys keyData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">セル情報</param>
        /// <param name="keyData">Windowsから受け取ったキー押下情報</param>
        public CellKeyEventArgs(ICellInfo info, Keys keyData)
            : base(info)
        {
            // The value is kept exactly as the caller passed it, including any modifier flags
            // combined into it.
            this.keyData = keyData;
        }

        /// <summary>
        /// キー押下情報を取得します。
        /// </summary>
        public Keys KeyData
        {
            get
            {
                return keyData;
            }
        }

    }
}
