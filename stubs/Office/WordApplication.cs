// Stand-in for Word's application (Microsoft.Office.Interop.Word): the host program, its open
// documents, their windows and the selection. Documents hold plain text.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);

    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; }

        public Document ActiveDocument { get; internal set; }

        public Window ActiveWindow { get; internal set; }

        public Selection Selection => ActiveDocument.Selection;

        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;

        internal void Activate(Window window)
        {
            ActiveWindow = window;
            ActiveDocument = window.Document;
            WindowActivate?.Invoke(window.Document, window);
        }
    }

    public class Documents
    {
        readonly Application application;
        readonly List<Document> documents = new List<Document>();

        internal Documents(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// Opens a text file as a document in a new window, which becomes the active one; line
        /// ends become '\r', and the document ends with one.
        /// </summary>
        public Document Open(string FileName)
        {
            var text = File.ReadAllText(FileName).Replace("\r\n", "\r").Replace('\n', '\r');
            var document = new Document(text.EndsWith("\r") ? text : text + "\r");
            documents.Add(document);
            application.ActiveDocument = document;
            application.ActiveWindow = new Window(application, document, documents.Count);
            return document;
        }
    }

    public class Window
    {
        readonly Application application;

        internal Window(Application application, Document document, int hwnd)
        {
            this.application = application;
            Document = document;
            Hwnd = hwnd;
        }

        public int Hwnd { get; }

        public Document Document { get; }

        /// <summary>
        /// Makes this the active window and raises Application.WindowActivate.
        /// </summary>
        public void Activate()
        {
            application.Activate(this);
        }
    }

    public class Selection
    {
        readonly Document document;

        internal Selection(Document document, int start, int end)
        {
            this.document = document;
            Start = start;
            End = end;
        }

        public int Start { get; }

        public int End { get; }

        public Bookmarks Bookmarks => new Bookmarks(document, Start, End);
    }

    public enum WdColor
    {
        wdColorAutomatic = -16777216,
        wdColorBlack = 0
    }

    public enum WdUnderline
    {
        wdUnderlineNone = 0,
        wdUnderlineThick = 6
    }

    public enum WdInformation
    {
        wdWithInTable = 12
    }
}
