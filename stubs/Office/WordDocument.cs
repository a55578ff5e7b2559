// Stand-in for a Word document (Microsoft.Office.Interop.Word): plain text in which a paragraph
// ends at '\r', a font for each character, and bookmarks that follow the text when it changes.
// It holds no tables, fields or comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Keeps a document as one text buffer with a parallel list of per-character formats, which
    /// Replace keeps the same length as the text while shifting bookmark positions. Ranges, fonts,
    /// paragraphs and bookmark collections hold only offsets into that document and read or change
    /// it when used.
    /// </summary>
    public class Document
    {
        internal readonly StringBuilder Text;
        internal readonly List<Font.Format> Formats;
        internal readonly List<Bookmark> Marks = new List<Bookmark>();

        internal Document(string text)
        {
            Text = new StringBuilder(text);
            Formats = Enumerable.Repeat(Font.Format.Default, text.Length).ToList();
            Selection = new Selection(this, 0, 0);
        }

        internal Selection Selection { get; set; }

        public Range Content => Range(0, Text.Length);

        public Paragraphs Paragraphs => new Paragraphs(this);

        public Bookmarks Bookmarks => new Bookmarks(this, 0, int.MaxValue);

        public Range Range(int Start, int End)
        {
            return new Range(this, Start, End);
        }

        public Range Range(ref object Start, ref object End)
        {
            return Range((int)Start, (int)End);
        }

        /// <summary>
        /// Puts text in place of [start, end): the new characters take the font of the first one
        /// replaced, and bookmarks move with the text after them.
        /// </summary>
        internal void Replace(int start, int end, string text)
        {
            lock (this)
            {
                var format = start < Formats.Count ? Formats[start] : Font.Format.Default;
                Text.Remove(start, end - start).Insert(start, text);
                Formats.RemoveRange(start, end - start);
                Formats.InsertRange(start, Enumerable.Repeat(format, text.Length));
                var delta = text.Length - (end - start);
                foreach (var mark in Marks)
                {
                    mark.Start = mark.Start >= end ? mark.Start + delta : Math.Min(mark.Start, start);
                    mark.End = mark.End >= end ? mark.End + delta : Math.Min(mark.End, start + text.Length);
                }
            }
        }
    }

    public class Paragraphs
    {
        readonly List<Paragraph> paragraphs = new List<Paragraph>();

        internal Paragraphs(Document document)
        {
            var text = document.Content.Text;
            for (int start = 0; start < text.Length;)
            {
                var end = text.IndexOf('\r', start);
                end = end < 0 ? text.Length : end + 1;
                paragraphs.Add(new Paragraph(document.Range(start, end)));
                start = end;
            }
        }

        public int Count => paragraphs.Count;

        /// <summary>
        /// The first paragraph is 1.
        /// </summary>
        public Paragraph this[int Index] => paragraphs[Index - 1];
    }

    public class Paragraph
    {
        internal Paragraph(Range range)
        {
            Range = range;
        }

        public Range Range { get; }
    }

    public class Range
    {
        readonly Document document;

        internal Range(Document document, int start, int end)
        {
            this.document = document;
            Start = start;
            End = end;
        }

        public int Start { get; }

        public int End { get; private set; }

        /// <summary>
        /// Setting the text replaces this range's text, and the range then covers the new text.
        /// </summary>
        public string Text
        {
            get
            {
                lock (document) return document.Text.ToString(Start, End - Start);
            }
            set
            {
                document.Replace(Start, End, value);
                End = Start + value.Length;
            }
        }

        public Font Font => new Font(document, Start, End);

        public RangeInformation Information => new RangeInformation();

        /// <summary>
        /// Always empty in this stub, unlike Word, where a range lists the fields inside it.
        /// </summary>
        public Fields Fields => new Fields();

        /// <summary>
        /// Always empty in this stub, unlike Word, where a range lists the comments on it.
        /// </summary>
        public Comments Comments => new Comments();

        public Bookmarks Bookmarks => new Bookmarks(document, Start, End);

        public void Select()
        {
            document.Selection = new Selection(document, Start, End);
        }
    }

    public class RangeInformation
    {
        /// <summary>
        /// The stand-in's documents hold no tables, so every question is answered false.
        /// </summary>
        public bool this[WdInformation Type] => false;
    }

    public class Font
    {
        internal struct Format
        {
            public static readonly Format Default = new Format { Color = WdColor.wdColorAutomatic, UnderlineColor = WdColor.wdColorAutomatic };
            public WdColor Color;
            public WdColor UnderlineColor;
            public WdUnderline Underline;
        }

        readonly Document document;
        readonly int start, end;

        internal Font(Document document, int start, int end)
        {
            this.document = document;
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Read from the range's first character.
        /// </summary>
        Format First
        {
            // A range of mixed formatting answers with its first character's value, unlike Word,
            // which answers wdUndefined.
            get
            {
                lock (document) return start < document.Formats.Count ? document.Formats[start] : Format.Default;
            }
        }

        void Set(Func<Format, Format> change)
        {
            lock (document)
                for (int i = start; i < end; i++)
                    document.Formats[i] = change(document.Formats[i]);
        }

        public WdColor Color
        {
            get => First.Color;
            set => Set(f => { f.Color = value; return f; });
        }

        public WdColor UnderlineColor
        {
            get => First.UnderlineColor;
            set => Set(f => { f.UnderlineColor = value; return f; });
        }

        public WdUnderline Underline
        {
            get => First.Underline;
            set => Set(f => { f.Underline = value; return f; });
        }
    }

    /// <summary>
    /// The bookmarks of a document, or those touching a range or selection of it.
    /// </summary>
    public class Bookmarks : IEnumerable
    {
        readonly Document document;
        readonly int start, end;

        internal Bookmarks(Document document, int start, int end)
        {
            this.document = document;
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Stored but never read here, so hidden bookmarks are listed either way, unlike Word,
        /// which lists them only while ShowHidden is true.
        /// </summary>
        public bool ShowHidden { get; set; }

        List<Bookmark> Inside
        {
            get
            {
                lock (document) return document.Marks.Where(m => m.Start <= end && m.End >= start).ToList();
            }
        }

        public int Count => Inside.Count;

        /// <summary>
        /// A bookmark of the same name is replaced.
        /// </summary>
        public Bookmark Add(string Name, Range Range)
        {
            var mark = new Bookmark(document, Name, Range.Start, Range.End);
            lock (document)
            {
                document.Marks.RemoveAll(m => m.Name == Name);
                document.Marks.Add(mark);
            }
            return mark;
        }

        public bool Exists(string Name)
        {
            return Inside.Any(m => m.Name == Name);
        }

        public Bookmark this[string Name] => Inside.First(m => m.Name == Name);

        /// <summary>
        /// Goes over a copy, so a bookmark may be deleted inside the loop.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return Inside.GetEnumerator();
        }
    }

    public class Bookmark
    {
        readonly Document document;

        internal Bookmark(Document document, string name, int start, int end)
        {
            this.document = document;
            Name = name;
            Start = start;
            End = end;
        }

        public string Name { get; }

        internal int Start { get; set; }

        internal int End { get; set; }

        public Range Range => document.Range(Start, End);

        public void Delete()
        {
            lock (document) document.Marks.Remove(this);
        }

        public void Select()
        {
            Range.Select();
        }
    }

    public class Fields
    {
        readonly List<Field> fields = new List<Field>();

        public int Count => fields.Count;

        /// <summary>
        /// The first field is 1.
        /// </summary>
        public Field this[int Index] => fields[Index - 1];
    }

    public class Field
    {
        public Range Code { get; }

        public Range Result { get; }
    }

    public class Comments
    {
        readonly List<Comment> comments = new List<Comment>();

        public int Count => comments.Count;

        /// <summary>
        /// The first comment is 1.
        /// </summary>
        public Comment this[int Index] => comments[Index - 1];
    }

    public class Comment
    {
        public Range Scope { get; }
    }
}
