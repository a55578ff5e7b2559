/*
 * Builds an empty, centred About window of fixed size; other code supplies its contents.
 */
using System.Drawing;
using System.Windows.Forms;

namespace 文本纠错
{
    /// <summary>
    /// 关于窗口，版本信息的标签由 Ribbon1 放入
    /// </summary>
    public class EXPLAIN : Form
    {
        public EXPLAIN()
        {
            this.Text = "关于";
            this.ClientSize = new Size(430, 200);
            // A fixed dialog border with no maximize box keeps the 430×200 client area from being
            // resized.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
