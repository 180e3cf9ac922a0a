using System.Windows.Forms;

namespace CyvoZo
{
    partial class LogServer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            stop();
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBox_Log = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox_Log
            // 
            this.richTextBox_Log.BackColor = System.Drawing.Color.White;
            this.richTextBox_Log.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.richTextBox_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_Log.Location = new System.Drawing.Point(0, 0);
            this.richTextBox_Log.Name = "richTextBox_Log";
            this.richTextBox_Log.ReadOnly = true;
            this.richTextBox_Log.Size = new System.Drawing.Size(402, 71);
            this.richTextBox_Log.TabIndex = 5;
            this.richTextBox_Log.Text = "";
            // 
            // logServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox_Log);
            this.Name = "logServer";
            this.Size = new System.Drawing.Size(402, 71);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.RichTextBox richTextBox_Log;
    }
}
