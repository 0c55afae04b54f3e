// Stand-in for Microsoft.Office.Interop.Word, the word processor as a host program: a plain one that keeps each new
// document as text. Ruby added by PhoneticGuide is written as ｜base《ruby》, a picture as [picture: file]. When the
// application is made visible, each document is written to Word_Document<n>.txt (UTF-8) in the folder named by
// WORD_OUT_DIR, else in the temp folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Microsoft.Office.Interop.Word
{
    public enum WdColorIndex { wdAuto = 0 }

    public class Application
    {
        bool visible;
        public Documents Documents { get; } = new Documents();
        public bool Visible
        {
            get => visible;
            set { visible = value; if (value) foreach (var d in Documents.list) d.Show(); }
        }
    }

    public class Documents
    {
        internal readonly List<Document> list = new List<Document>();
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible) { var d = new Document(); list.Add(d); return d; }
    }

    public interface _Document { Range Range(ref object Start, ref object End); }

    public class Document : _Document
    {
        static int made;
        readonly string file = Path.Combine(Environment.GetEnvironmentVariable("WORD_OUT_DIR") ?? Path.GetTempPath(), "Word_Document" + Interlocked.Increment(ref made) + ".txt");
        // A new document holds its final paragraph mark.
        internal readonly StringBuilder text = new StringBuilder("\r");
        public Range Content => new Range(this, 0, text.Length);
        public Range Range(ref object Start, ref object End) => new Range(this, (int)Start, (int)End);
        internal void Show() => File.WriteAllText(file, text.ToString().Replace("\r\n", "\r").Replace("\r", Environment.NewLine));
    }

    public class Range
    {
        readonly Document doc;
        readonly int start;
        int end;
        internal Range(Document d, int s, int e) { doc = d; start = s; end = e; }
        public int End => end;
        public string Text
        {
            get => doc.text.ToString(start, end - start);
            set { doc.text.Remove(start, end - start).Insert(start, value); end = start + value.Length; }
        }
        public Paragraphs Paragraphs => new Paragraphs(doc);
        public InlineShapes InlineShapes => new InlineShapes(this);
        public void PhoneticGuide(string Text) => this.Text = "｜" + this.Text + "《" + Text + "》";
    }

    public class Paragraphs
    {
        readonly Document doc;
        internal Paragraphs(Document d) => doc = d;
        // A new paragraph mark before the document's final one.
        public void Add(ref object Range) => doc.text.Insert(doc.text.Length - 1, "\r");
    }

    public class InlineShapes
    {
        readonly Range range;
        internal InlineShapes(Range r) => range = r;
        public void AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range) => range.Text += "[picture: " + FileName + "]";
    }
}
