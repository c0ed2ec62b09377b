/*
 * Extends the date picker so that it can hold no date. Null is shown by switching to a custom
 * format of a single space, which blanks the text, while the base control keeps its last date
 * underneath. The Value setter and the close-up, key and value-changed overrides share bIsNull,
 * the saved format pair and the ignoreChange counter to enter and leave that blank state.
 */
using System;
using System.Windows.Forms;
using ZendeRel.Controls;

namespace ZendeRel.Controls
{
    /// <summary>
    /// 日時セレクタからnull値指定をできるようにしたコントロールです
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        /// <summary>
        /// 日時セレクタの表示形式の指定を復元するための変数
        /// </summary>
        DateTimePickerFormat oldFormat = DateTimePickerFormat.Long;
        /// <summary>
        /// 日時セレクタの表示形式の指定を復元するための変数
        /// </summary>
        string oldCustomFormat = null;
        /// <summary>
        /// null状態にあるかを取得する変数
        /// </summary>
        bool bIsNull = false;
        /// <summary>
        /// Value設定中に値の変更を無視するためのカウンタ
        /// </summary>
        int ignoreChange = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NullableDateTimePicker()
        {
        }

        /// <summary>
        /// ハンドルが作成された時の処理を行います
        /// </summary>
        /// <param name="e">基本イベント情報</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The handler is added once a handle exists and removed in OnHandleDestroyed, so the
            // shared manager keeps no reference to the control while it has no handle.
            PopupManager.Shared.AppActiveChanged += new EventHandler(Shared_AppActiveChanged);
        }

        /// <summary>
        /// ハンドル解放時の処理を行います
        /// </summary>
        /// <param name="e">基本イベント情報</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            PopupManager.Shared.AppActiveChanged -= new EventHandler(Shared_AppActiveChanged);
        }

        /// <summary>
        /// アプリケーションの表示状態が変わった時の振る舞いを表します
        /// </summary>
        /// <param name="sender">イベント発生者の情報</param>
        /// <param name="e">イベントオブジェクト</param>
        private void Shared_AppActiveChanged(object sender, EventArgs e)
        {
            bool appActive = PopupManager.Shared.AppActive;
        }

        /// <summary>
        /// コントロールの値を取得、設定します。
        /// nullを設定すれば空値に、null以外を設定すれば日時の長形式での表示になる
        /// </summary>
        public new DateTime? Value
        {
            get
            {
                // While blank, the getter reports null whatever date the base control still holds.
                if (bIsNull)
                    return null;
                else
                    return base.Value;
            }
            set
            {
                // A counter rather than a flag, so nested sets stay suppressed until the outermost
                // one ends; the finally block keeps the count balanced if the setter throws.
                ignoreChange++;
                try
                {
                    if (value != null)
                    {
                        // Leaving the blank state restores the saved formats before the date is
                        // set, so the new date shows in the earlier format.
                        if (bIsNull)
                        {
                            this.Format = oldFormat;
                            this.CustomFormat = oldCustomFormat;
                            bIsNull = false;
                        }
                        base.Value = value.Value;
                    }
                    else
                    {
                        // The formats are saved only on the first change to null; saving them
                        // again while blank would overwrite them with Custom and a single space.
                        if (!bIsNull)
                        {
                            oldFormat = this.Format;
                            oldCustomFormat = this.CustomFormat;
                            bIsNull = true;
                        }
                        this.Format = DateTimePickerFormat.Custom;
                        this.CustomFormat = " ";
                        // Raised by hand because the base date does not change; ignoreChange is
                        // above zero here, so OnValueChanged does not undo the blank state.
                        this.OnValueChanged(EventArgs.Empty);
                    }
                }
                finally
                {
                    ignoreChange--;
                }
            }
        }

        /// <summary>
        /// 日時セレクタのポップダウンを閉じる時の振る舞いを表します。
        /// </summary>
        /// <param name="eventargs">イベント情報</param>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            // Control.MouseButtons is zero when no button is held. Closing the dropdown while
            // blank then shows the base date again, so the value stops being null.
            if(MouseButtons == 0 && bIsNull)
            {
                this.Format = oldFormat;
                this.CustomFormat = oldCustomFormat;
                bIsNull = false;
            }
            base.OnCloseUp(eventargs);
        }

        /// <summary>
        /// キーが押下された時の振る舞いを表します
        /// </summary>
        /// <param name="e">キーイベント情報</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Delete and Backspace clear the value; Handled is set before the base call, so
                // later handlers see that the key was consumed.
                this.Value = null;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// 日時コントロールの値が変わった時の振る舞いを表します
        /// </summary>
        /// <param name="eventargs">イベント情報</param>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            // A change made while ignoreChange is zero and the value is blank means a date was
            // picked, so the saved format returns and Value stops reporting null.
            if(ignoreChange == 0 && bIsNull)
            {
                this.Format = oldFormat;
                this.CustomFormat = oldCustomFormat;
                bIsNull = false;
            }
            base.OnValueChanged(eventargs);
        }
    }

}
