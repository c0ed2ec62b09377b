/*
 * A single-column grid that shows each row as an image with an optional caption beneath it and
 * lets one item be selected. The grid sets the row height from PicSize and ShowText. Its nested
 * cell type reads PicSize back from the host while painting, to scale images, place the caption
 * below them and draw a translucent highlight for the selected or hovered item.
 */
using System;
using ZendeRel.Cells;
using System.Windows.Forms;
using System.Drawing;
using ZendeRel.Grid;

namespace ZendeRel.Controls
{
    /// <summary>
    /// 画像とテキストを並べて選択させるためのグリッドコントロールです。
    /// </summary>
    public class OptionGrid : GridView
    {
        private int picSize;
        private bool showText = true;

        public OptionGrid()
        {
            // Every cell defaults to OptionCell, so rendering comes from the nested class. picSize
            // starts at 0, so assigning 48 also sets the row height to 48 + 16 = 64.
            CellManager.DefaultValue = new OptionCell();
            PicSize = 48;
            Selection.Mode = GridSelectionMode.Single;
            BackColor = Color.White;
            ShowRowGrid = false;
            ShowColumnGrid = false;
            ColumnWidth.Weights[0] = 1;
        }

        /// <summary>
        /// 画像サイズを指定します。可変でアイコンの拡大縮小に使用されます。
        /// </summary>
        public int PicSize
        {
            get
            {
                return picSize;
            }
            set
            {
                // Values below 16 throw ArgumentOutOfRangeException before anything changes.
                if (value < 16)
                    throw new ArgumentOutOfRangeException();

                if (picSize == value)
                    return;

                picSize = value;
                // The row height reserves 16 pixels for the caption when text is shown: PicSize 32
                // gives rows of 48 pixels with text, or 32 without.
                RowHeight.Sizes.DefaultValue = value + (showText ? 16 : 0);
            }
        }

        /// <summary>
        /// セル下部のテキストを表示するか
        /// </summary>
        public bool ShowText
        {
            get
            {
                return showText;
            }
            set
            {
                if (showText == value)
                    return;

                showText = value;
                // Uses the same formula as PicSize, so toggling the text on a 48-pixel grid
                // switches the rows between 64 and 48 pixels.
                RowHeight.Sizes.DefaultValue = PicSize + (showText ? 16 : 0);
            }
        }

        /// <summary>
        /// コントロール用セルメソッドサポートクラスです。
        /// </summary>
        public class OptionCell : Cell
        {
            /// <summary>
            /// セル上でマウスを移動させた時の振る舞いを表します。
            /// </summary>
            /// <param name="e">有効なCellMouseEventArgsオブジェクト</param>
            public override void OnMouseMove(CellMouseEventArgs e)
            {
                // Moving within the cell, entering it and leaving it all repaint the cell, so the
                // hover highlight drawn by DrawBack follows the pointer.
                InvalidateCell(e);
            }

            /// <summary>
            /// 指定したセルにマウスが入ってきた時の振る舞いを表します。
            /// </summary>
            /// <param name="e">有効なCellMouseEventArgsオブジェクト</param>
            public override void OnMouseEnter(CellMouseEventArgs e)
            {
                InvalidateCell(e);
            }

            /// <summary>
            /// 指定したセルからマウスが離れた時の振る舞いを表します。
            /// </summary>
            /// <param name="e">有効なCellMouseEventArgsオブジェクト</param>
            public override void OnMouseLeave(CellMouseEventArgs e)
            {
                InvalidateCell(e);
            }

            /// <summary>
            /// 指定したセルのペイントを実行する時の振る舞いを表します。
            /// </summary>
            /// <param name="e">有効なCellPaintEventArgsオブジェクト</param>
            public override void Render(CellPaintEventArgs e)
            {
                // The background is drawn first so the image and caption sit on top of the
                // highlight; a value that is not OptionData leaves only the highlight.
                DrawBack(e);

                OptionGridModel.OptionData data = e.Value as OptionGridModel.OptionData;

                if (data == null)
                    return;

                // Falls back to 32 when the host is not an OptionGrid.
                int pSize = 32;
                OptionGrid grid = e.CellInfo.HostControl as OptionGrid;
                if (grid != null)
                    pSize = grid.PicSize;
                Rectangle clientRect = e.CellInfo.ClientCellRect;

                int ix;
                int iy;

                if (data.Image != null)
                {
                    int w = data.Image.Width;
                    int h = data.Image.Height;
                    int ipSize = w > h ? w : h;
                    // Only images larger than pSize are shrunk, and both sides are scaled by pSize
                    // over the longer side, which keeps the aspect ratio. For example, 96x64 with
                    // pSize 48 gives ipSize 96, w = 96*48/96 = 48 and h = 64*48/96 = 32.
                    // Multiplying before dividing keeps integer precision, and smaller images keep
                    // their size.
                    if (ipSize > pSize)
                    {
                        w = w * pSize / ipSize;
                        h = h * pSize / ipSize;
                    }
                    // The horizontal offset comes from the full cell width, the vertical one only
                    // from the pSize band above the caption, and a further 2-pixel top margin is
                    // added.
                    ix = Alignment.Center.GetLocation(clientRect.Width, w);
                    iy = Alignment.Center.GetLocation(pSize, h);
                    e.Graphics.DrawImage(
                        data.Image,
                        e.CellInfo.ClientCellRect.X + ix,
                        e.CellInfo.ClientCellRect.Y + 2 + iy,
                        w,
                        h);
                }
                if (data.Text != null)
                {
                    // The measured width is truncated to int before centring. The caption starts 2
                    // pixels below the image band, inside the 16 pixels that the row height
                    // reserves.
                    int w = (int)e.Graphics.MeasureString(data.Text, e.CellInfo.HostControl.Font).Width;
                    ix = Alignment.Center.GetLocation(clientRect.Width, w);
                    e.Graphics.DrawString(data.Text,
                        e.CellInfo.HostControl.Font,
                        Brushes.Black,
                        clientRect.X + ix,
                        clientRect.Y + pSize + 2
                        );
                }
            }

            /// <summary>
            /// 状態に従いアイテムの上にインジケータを描画します。
            /// </summary>
            /// <param name="e">描画に必要な情報</param>
            private void DrawBack(CellPaintEventArgs e)
            {
                bool selected = e.CellInfo.IsSelected;
                bool hover = e.CellInfo.IsMouseHover;

                if (!selected && !hover)
                    return;

                // Selection takes precedence over hover.
                Color col = selected ? Color.RoyalBlue : Color.LightSteelBlue;

                Rectangle rc = e.CellInfo.ClientCellRect;
                // Shrinks the rectangle by one pixel per side, then by one more in width because
                // DrawRectangle paints one pixel past its width; a 100x64 cell gives 98x62, then
                // 97x62.
                rc.Inflate(-1, -1);  
                rc.Width -= 1;
                
                // The fill uses the same colour at alpha 64 so the item shows through, and a solid
                // border follows; each GDI object is disposed right after use.
                using(Brush brush = new SolidBrush(Color.FromArgb(64,col)))
                    e.Graphics.FillRectangle(brush, rc);
                using (Pen pen = new Pen(col))
                    e.Graphics.DrawRectangle(pen, rc);
            }
        }
    }
}
