/*
 * Collects a password in a small modeless form while making the caller wait for it.
 * showInputDialog shows the form and polls two flags, pumping window messages with
 * Application.DoEvents between 1 ms sleeps, so the caller blocks yet the form keeps responding.
 * The OK and Cancel buttons set those flags and hide the form, and Enter, Esc and closing the
 * window are routed through the same buttons. Keyboard input is limited to letters, digits and
 * backspace, while Ctrl+V appends clipboard text directly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CyvoZo
{
    /// <summary>
    /// 密码输入对话框
    /// 支持明文粘贴
    /// </summary>
    public class TPasswordInputDialog : Form
    {
        TableLayoutPanel mTlp;
        Label mLblHint;
        TextBox mTbPassword;
        Button mBtnOk;
        Button mBtnCancel;

        /// <summary>
        /// Written by the button handlers and read by the polling loop in showInputDialog, all on
        /// the UI thread.
        /// </summary>
        bool mIsInputFinished = false;
        bool mIsCancelClicked = false;

        public TPasswordInputDialog(string aTitle, Action<Control> aStyleSetAction = null)
        {
            initializeComponent(aTitle);

            // Runs after the controls exist so the action can style them; the border and maximize
            // settings below come afterwards and so win over anything it sets.
            aStyleSetAction?.Invoke(this);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
        }

        /// <summary>
        /// Returns the text box contents after OK, or the literal "Cancel!" after Cancel, Esc or
        /// closing; typed input cannot contain '!' because KeyPress discards it.
        /// </summary>
        public string showInputDialog(Control aFatherControl = null)
        {
            // 相对于父窗口居中
            if (aFatherControl != null)
            {
                // For example, a parent at X 100 with width 500 and this 300-wide form gives X =
                // 100 + (500 - 300) / 2 = 200; Y is worked out the same way from the heights.
                StartPosition = FormStartPosition.Manual;
                Location = new Point(
                    aFatherControl.Location.X + (aFatherControl.Width - Width) / 2,
                    aFatherControl.Location.Y + (aFatherControl.Height - Height) / 2);
            }

            TopMost = true;
            mIsInputFinished = false;
            mIsCancelClicked = false;
            Show();

            // Only a set flag leaves this loop, so the call does not return until OK or Cancel is
            // triggered.
            while (true)
            {
                if (mIsInputFinished)
                    return mTbPassword.Text;

                if (mIsCancelClicked)
                    return "Cancel!";

                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        void initializeComponent(string aTitle)
        {
            mTlp = new TableLayoutPanel();
            mLblHint = new Label();
            mTbPassword = new TextBox();
            mBtnOk = new Button();
            mBtnCancel = new Button();
            // 
            // TPasswordInputDialog
            // 
            Controls.Add(mTlp);
            Size = new Size(300, 150);
            Text = aTitle;

            // Closing turns into Cancel. A user's close is vetoed, so the form is only hidden;
            // an application exit or a shutdown goes on.
            FormClosing += (sender, e) =>
            {
                mBtnCancel.PerformClick();
                e.Cancel = e.CloseReason == CloseReason.UserClosing;
            };

            // 
            // mTlp
            // 
            mTlp.SuspendLayout();
            mTlp.ColumnCount = 2;
            mTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            mTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            mTlp.RowCount = 3;
            mTlp.RowStyles.Add(new RowStyle(SizeType.Percent, 33.3333321F));
            mTlp.RowStyles.Add(new RowStyle(SizeType.Percent, 33.3333321F));
            mTlp.RowStyles.Add(new RowStyle(SizeType.Percent, 33.3333321F));
            mTlp.Dock = DockStyle.Fill;
            mTlp.Location = new Point(0, 0);
            mTlp.Margin = new Padding(4);
            mTlp.Controls.Add(mLblHint, 0, 0);
            mTlp.Controls.Add(mTbPassword, 0, 1);
            mTlp.Controls.Add(mBtnOk, 0, 2);
            mTlp.Controls.Add(mBtnCancel, 1, 2);
            // 
            // lblHint
            // 
            mTlp.SetColumnSpan(mLblHint, 2);
            mLblHint.Dock = DockStyle.Fill;
            mLblHint.TextAlign = ContentAlignment.MiddleLeft;
            mLblHint.Margin = new Padding(4);
            mLblHint.Text = "请输入密码：";
            // 
            // tbPassword
            // 
            mTlp.SetColumnSpan(mTbPassword, 2);
            mTbPassword.Name = "tbPassword";
            mTbPassword.Dock = DockStyle.Fill;
            mTbPassword.PasswordChar = '*';
            mTbPassword.KeyPress += (sender, e) =>
            {
                // Enter and Esc are then also marked handled below, since neither is a letter,
                // digit or backspace.
                if (e.KeyChar == '\r')  // Enter
                    mBtnOk.PerformClick();

                if (e.KeyChar == (char)Keys.Escape)  // Esc
                    mBtnCancel.PerformClick();

                //过滤字母数字退格（ascii：8）之外的键盘事件，数字是0-9，还可编辑
                if (e.KeyChar != 8 && !char.IsLetterOrDigit(e.KeyChar))
                    e.Handled = true;
            };
            // 响应手动的 ctrl+v 键盘事件
            mTbPassword.KeyDown += (sender, e) =>
            {
                if (e.Control && e.KeyCode == Keys.V)
                {
                    IDataObject iData = Clipboard.GetDataObject();
                    // The clipboard text is appended at the end of the current text, whatever the
                    // caret position or selection, and skips the letter-and-digit filter.
                    if (iData != null && iData.GetDataPresent(DataFormats.Text))
                        mTbPassword.Text += (string)iData.GetData(DataFormats.Text);
                    else
                        MessageBox.Show("当前剪切板内容无法粘贴！", "提示");
                }
            };
            // 
            // btnOk
            // 
            mBtnOk.Dock = DockStyle.Fill;
            mBtnOk.Name = "btnOk";
            mBtnOk.Text = "确定";
            mBtnOk.Click += (sender, e) =>
            {
                // Set before the delay so the polling loop can already see it; the form is hidden
                // only after about 100 ms of message pumping.
                mIsInputFinished = true;

                // 延时等 DoEvents 中取出 mTbPassword.Text
                Stopwatch sw = new Stopwatch();
                sw.Start();
                while (sw.ElapsedMilliseconds < 100)
                {
                    Application.DoEvents();
                    Thread.Sleep(1);
                }

                Visible = false;
            };
            // 
            // btnCancel
            // 
            mBtnCancel.Dock = DockStyle.Fill;
            mBtnCancel.Name = "btnCancel";
            mBtnCancel.Text = "取消";
            mBtnCancel.Click += (sender, e) =>
            {
                // showInputDialog clears the flags, so the dialog can be shown again.
                mIsCancelClicked = true;
                Visible = false;
            };
            mTlp.ResumeLayout(false);
            mTlp.PerformLayout();
        }
    }

}
