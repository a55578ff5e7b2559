// Plays Word's part for the add-in, and no more: opens a text file into the Word stand-in, points
// the service and update addresses at the stand-in server, creates and starts ThisAddIn, creates
// Ribbon1 and raises its Load, activates the document's window, and shows one button per ribbon
// button beside the document's text.
//   WordHost.exe TEXTFILE SERVER      for example: WordHost.exe sample.txt http://127.0.0.1:8080/
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;
using 华融校对Api;
using 文本纠错;

namespace WordHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Option.Instance.UrlBase = args[1];
            文本纠错.Properties.Settings.Default.UpdateUrl = args[1] + "api/update.php";

            var word = new Word.Application();
            var document = word.Documents.Open(args[0]);
            new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), word).Start();
            var ribbon = new Ribbon1();
            ribbon.PerformLoad();
            word.ActiveWindow.Activate();

            var form = new Form { Text = "WordHost - " + args[0], Width = 900, Height = 600 };
            var box = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, HideSelection = false };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 130, FlowDirection = FlowDirection.TopDown };
            foreach (var ribbonButton in ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>().Where(b => b.Visible))
            {
                var button = new Button { Text = ribbonButton.Label, Width = 120 };
                button.Click += (s, e) => ribbonButton.PerformClick();
                buttons.Controls.Add(button);
            }
            form.Controls.Add(box);
            form.Controls.Add(buttons);
            new DocumentView(word, document, box);
            Application.Run(form);
        }
    }

    /// <summary>
    /// Shows the document's text with the marks' colour and underline, a paragraph end as a line
    /// end (so offsets match), and passes selections between the box and Word's selection.
    /// </summary>
    class DocumentView
    {
        readonly Word.Application word;
        readonly Word.Document document;
        readonly RichTextBox box;
        string shown;
        int start = -1, end = -1;
        bool showing;

        public DocumentView(Word.Application word, Word.Document document, RichTextBox box)
        {
            this.word = word;
            this.document = document;
            this.box = box;
            box.SelectionChanged += (s, e) =>
            {
                if (showing)
                    return;
                start = box.SelectionStart;
                end = start + box.SelectionLength;
                document.Range(start, end).Select();
            };
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => Refresh();
            timer.Start();
        }

        void Refresh()
        {
            showing = true;
            var text = document.Content.Text;
            var state = text + "|" + document.Bookmarks.Count;
            if (state != shown)
            {
                shown = state;
                box.Text = text.Replace('\r', '\n');
                for (int i = 0; i < text.Length; i++)
                {
                    var font = document.Range(i, i + 1).Font;
                    if (font.Underline == Word.WdUnderline.wdUnderlineNone)
                        continue;
                    var color = (int)font.Color;
                    box.Select(i, 1);
                    box.SelectionColor = Color.FromArgb(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
                    box.SelectionFont = new Font(box.Font, FontStyle.Underline);
                }
                start = -1;
            }
            var selection = word.Selection;
            if (selection.Start != start || selection.End != end)
            {
                start = selection.Start;
                end = selection.End;
                box.Select(start, end - start);
            }
            showing = false;
        }
    }
}
