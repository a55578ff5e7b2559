/*
 * Creates a centred, fixed-size, non-maximizable window that other code fills with progress
 * content.
 */
using System.Drawing;
using System.Windows.Forms;

namespace 文本纠错
{
    /// <summary>
    /// 整篇校对的进度窗口，进度条与提示文字由 Ribbon1 放入
    /// </summary>
    public class progress_bar : Form
    {
        public progress_bar()
        {
            this.Text = "文档处理进度";
            this.ClientSize = new Size(674, 300);
            // A fixed border with no maximize box keeps the 674×300 layout that the added controls
            // depend on.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
