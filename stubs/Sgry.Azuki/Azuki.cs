// Stand-in for Sgry.Azuki (Azuki.dll), the text editor control: a multi-line TextBox that keeps Azuki's document model
// (lines split at CR, LF or CRLF; line/column/char index conversions; find; replace; its own undo; ContentChanged and
// CaretMoved events). Drawing options, rulers and highlighters are kept as plain settings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sgry.Azuki
{
    [Flags] public enum DrawingOption { DrawsSpace = 1, DrawsFullWidthSpace = 2, DrawsTab = 4, DrawsEol = 8, HighlightCurrentLine = 16, ShowsLineNumber = 32, ShowsHRuler = 64, ShowsDirtBar = 128, HighlightsMatchedBracket = 256 }
    public enum ViewType { Proportional, WrappedProportional }
    public enum CharClass { Normal, Comment }
    public class FontInfo { public string Name { get; set; } public int Size { get; set; } public FontStyle Style { get; set; } }
    public class SearchResult { public int Begin { get; internal set; } public int End { get; internal set; } }

    public class ContentChangedEventArgs : EventArgs
    {
        public int Index { get; }
        public string OldText { get; }
        public string NewText { get; }
        public ContentChangedEventArgs(int index, string oldText, string newText) { Index = index; OldText = oldText; NewText = newText; }
    }

    public class Document
    {
        readonly WinForms.AzukiControl c;
        internal Document(WinForms.AzukiControl control) => c = control;

        // Each line as {head, end before its EOL}.
        List<int[]> Lines()
        {
            var t = c.Text; var r = new List<int[]>(); int h = 0;
            for (int i = 0; i < t.Length; i++)
            {
                if (t[i] != '\r' && t[i] != '\n') continue;
                int e = i;
                if (t[i] == '\r' && i + 1 < t.Length && t[i + 1] == '\n') i++;
                r.Add(new[] { h, e }); h = i + 1;
            }
            r.Add(new[] { h, t.Length });
            return r;
        }
        public int Length => c.TextLength;
        public int LineCount => Lines().Count;
        public int CaretIndex => c.CaretIndex;
        public int GetLineLength(int line) { var l = Lines()[line]; return l[1] - l[0]; }
        public int GetLineIndexFromCharIndex(int index)
        {
            if (index < 0 || index > Length) throw new ArgumentOutOfRangeException(nameof(index));
            return Lines().FindLastIndex(l => l[0] <= index);
        }
        public int GetCharIndexFromLineColumnIndex(int line, int column) => Lines()[line][0] + column;
        public string GetTextInRange(int beginLine, int beginColumn, int endLine, int endColumn)
        {
            int b = GetCharIndexFromLineColumnIndex(beginLine, beginColumn);
            return c.Text.Substring(b, GetCharIndexFromLineColumnIndex(endLine, endColumn) - b);
        }
        public void SetCaretIndex(int line, int column) => c.SetSelection(GetCharIndexFromLineColumnIndex(line, column), GetCharIndexFromLineColumnIndex(line, column));
        public void Replace(string text) { c.GetSelection(out int b, out int e); Replace(text, b, e); }
        public void Replace(string text, int begin, int end)
        {
            var t = c.Text;
            if (begin < 0 || begin > end || end > t.Length) throw new ArgumentOutOfRangeException(nameof(begin));
            int caret = c.CaretIndex;
            caret = caret >= end ? caret + text.Length - (end - begin) : caret > begin ? begin + text.Length : caret;
            c.SetText(t.Substring(0, begin) + text + t.Substring(end), caret);
        }
        public SearchResult FindNext(string value, int startIndex)
        {
            int i = c.Text.IndexOf(value, startIndex, StringComparison.Ordinal);
            return i < 0 ? null : new SearchResult { Begin = i, End = i + value.Length };
        }
        // Finds the last match that ends at or before startIndex.
        public SearchResult FindPrev(string value, int startIndex)
        {
            int i = c.Text.Substring(0, startIndex).LastIndexOf(value, StringComparison.Ordinal);
            return i < 0 ? null : new SearchResult { Begin = i, End = i + value.Length };
        }
    }

    // The view of a TextBox: wrapped, so horizontal scrolling and desired columns have nothing to do.
    public class View
    {
        readonly WinForms.AzukiControl c;
        internal View(WinForms.AzukiControl control) => c = control;
        public int FirstVisibleLine { get; set; }
        public int GetLineIndexFromCharIndex(int index) => c.Document.GetLineIndexFromCharIndex(index);
        public void ScrollToCaret() => c.ScrollToCaret();
        public void SetDesiredColumn() { }
        public void HScroll(int columnFreeDistance) { }
    }
}

namespace Sgry.Azuki.Highlighter
{
    public class KeywordHighlighter
    {
        readonly Dictionary<string, CharClass> lineHighlights = new Dictionary<string, CharClass>();
        public void AddLineHighlight(string openingText, CharClass klass) => lineHighlights[openingText] = klass;
    }
}

namespace Sgry.Azuki.WinForms
{
    public class AzukiControl : TextBox
    {
        readonly Stack<ContentChangedEventArgs> undo = new Stack<ContentChangedEventArgs>();
        string shown = "";
        int lastCaret, undoing, busy;

        public AzukiControl()
        {
            Multiline = AcceptsReturn = WordWrap = true;
            ScrollBars = ScrollBars.Vertical;
            HideSelection = false;
            Document = new Document(this);
            View = new View(this);
        }
        public event EventHandler CaretMoved;
        public Document Document { get; }
        public View View { get; }
        public DrawingOption DrawingOption { get; set; }
        public bool DrawsSpace { get; set; }
        public int FirstVisibleLine { get => View.FirstVisibleLine; set => View.FirstVisibleLine = value; }
        public FontInfo FontInfo { get; set; }
        public bool MarksUri { get; set; }
        public Point ScrollPos { get; set; }
        public bool ShowsHRuler { get; set; }
        public bool ShowsHScrollBar { get; set; }
        public bool UsesStickyCaret { get; set; }
        public ViewType ViewType { get; set; }
        public int ViewWidth { get; set; }
        public bool IsReadOnly { get => ReadOnly; set => ReadOnly = value; }
        public int LineCount => Document.LineCount;
        public int CaretIndex => SelectionStart + SelectionLength;

        public void GetSelection(out int begin, out int end) { begin = SelectionStart; end = SelectionStart + SelectionLength; }
        public void SetSelection(int anchor, int caret) { Select(Math.Min(anchor, caret), Math.Abs(caret - anchor)); CheckCaret(); }
        public void UpdateCaretGraphic() => Invalidate();
        public void Delete()
        {
            GetSelection(out int b, out int e);
            if (b == e && e < TextLength) e += Text.Substring(e).StartsWith("\r\n") ? 2 : 1;
            Document.Replace("", b, e);
        }
        public new void Undo()
        {
            if (undo.Count == 0) return;
            var u = undo.Pop();
            undoing++;
            try { Document.Replace(u.OldText, u.Index, u.Index + u.NewText.Length); } finally { undoing--; }
        }

        // As Azuki does, the caret is in place before the change is told.
        internal void SetText(string text, int caret)
        {
            busy++;
            try { Text = text; } finally { busy--; }
            Select(caret, 0);
            OnTextChanged(EventArgs.Empty);
        }
        // Every change, typed or set, reaches the TextChanged handlers as the ContentChangedEventArgs Azuki gives.
        protected override void OnTextChanged(EventArgs e)
        {
            if (busy > 0) return;
            string now = Text, old = shown;
            int p = 0, s = 0;
            while (p < old.Length && p < now.Length && old[p] == now[p]) p++;
            while (s < old.Length - p && s < now.Length - p && old[old.Length - 1 - s] == now[now.Length - 1 - s]) s++;
            shown = now;
            var args = new ContentChangedEventArgs(p, old.Substring(p, old.Length - p - s), now.Substring(p, now.Length - p - s));
            if (undoing == 0) undo.Push(args);
            base.OnTextChanged(args);
            CheckCaret();
        }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); CheckCaret(); }
        protected override void OnMouseUp(MouseEventArgs mevent) { base.OnMouseUp(mevent); CheckCaret(); }
        void CheckCaret()
        {
            if (CaretIndex == lastCaret) return;
            lastCaret = CaretIndex;
            CaretMoved?.Invoke(this, EventArgs.Empty);
        }
    }
}
