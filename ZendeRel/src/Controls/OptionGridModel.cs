/*
 * A one-column grid model for OptionGrid whose cells hold OptionData pairs of image and caption.
 * Its indexer creates an empty entry on first read, so callers can assign the entry's fields
 * directly.
 */
using ZendeRel.Grid;
using System.Drawing;

namespace ZendeRel.Controls
{
    /// <summary>
    /// OptionGrid用のGridModelクラスです。
    /// </summary>
    public class OptionGridModel : SimpleGridModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OptionGridModel()
            : this(0)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="row">初期モデルのサイズ</param>
        public OptionGridModel(int row)
            : base(row,1)
        {

        }

        /// <summary>
        /// 行列に該当するセルの値を取得、設定します
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="col">列</param>
        /// <returns>指定した場所にある値、またはnull</returns>
        public new OptionData this[int row, int col]
        {
            get
            {
                // The cast throws InvalidCastException if some other type was stored through the
                // base class.
                OptionData data = (OptionData)base[row, col];
                if (data == null)
                {
                    // The new entry is stored through the base setter, so reading an empty cell
                    // raises GridChanged once; later reads return the same object.
                    base[row, col] = data = new OptionData();
                }
                return data;
            }
            set
            {
                base[row, col] = value;
            }
        }

        /// <summary>
        /// OptionGrid用のデータを格納するクラスです。
        /// </summary>
        public class OptionData
        {
            /// <summary>
            /// These are plain public fields, so changing Image or Text on a stored entry raises no
            /// GridChanged event.
            /// </summary>
            public System.Drawing.Image Image;
            public string Text;
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public OptionData()
            {
            }

            /// <summary>
            /// 設定値付きコンストラクタ
            /// </summary>
            /// <param name="image">画面内に設定する画像オブジェクト</param>
            /// <param name="text">画面内に設定するテキスト</param>
            public OptionData(Image image, string text)
            {
                this.Image = image;
                this.Text = text;
            }
        }
    }
}
