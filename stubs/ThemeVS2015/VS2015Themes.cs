// Stand-in for DockPanelSuite's VS2015 themes (WeifenLuo.WinFormsUI.Docking.ThemeVS2015): the Light,
// Blue and Dark themes on DockPanelSuite 3.1.1's ThemeBase, with plainly drawn tabs, captions,
// auto-hide strip and dock indicators (DockPanelSuite itself ships none and shows no content without one).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2015LightTheme : VS2015ThemeBase
    {
        public VS2015LightTheme() : base(Color.FromArgb(238, 238, 242), Color.FromArgb(238, 238, 242), Color.Black, Color.FromArgb(0, 122, 204), Color.White, Color.FromArgb(204, 206, 219)) { }
    }

    public class VS2015BlueTheme : VS2015ThemeBase
    {
        public VS2015BlueTheme() : base(Color.FromArgb(41, 57, 85), Color.FromArgb(214, 219, 233), Color.Black, Color.FromArgb(255, 242, 157), Color.Black, Color.FromArgb(142, 155, 188)) { }
    }

    public class VS2015DarkTheme : VS2015ThemeBase
    {
        public VS2015DarkTheme() : base(Color.FromArgb(45, 45, 48), Color.FromArgb(45, 45, 48), Color.FromArgb(241, 241, 241), Color.FromArgb(0, 122, 204), Color.White, Color.FromArgb(63, 63, 70)) { }
    }

    public abstract class VS2015ThemeBase : ThemeBase
    {
        protected VS2015ThemeBase(Color window, Color back, Color text, Color hot, Color hotText, Color border)
        {
            ColorPalette = new DockPanelColorPalette(new Palette { Colors = new[] { window, back, text, hot, hotText, border } });
            ToolStripRenderer = new Renderer(ColorPalette);
            var f = new Factory();
            Extender.DockPaneCaptionFactory = f; Extender.DockPaneStripFactory = f; Extender.AutoHideStripFactory = f;
            Extender.AutoHideWindowFactory = f; Extender.DockPaneSplitterControlFactory = f; Extender.WindowSplitterControlFactory = f;
            Extender.DockWindowFactory = f; Extender.DockIndicatorFactory = f; Extender.DockOutlineFactory = f;
            Extender.PaneIndicatorFactory = f; Extender.PanelIndicatorFactory = f;
        }
    }

    // Mono paints a checked menu item without a check image, which DockPanelSuite's renderer draws (and throws on).
    class Renderer : VisualStudioToolStripRenderer
    {
        public Renderer(DockPanelColorPalette p) : base(p) { }
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            if (e.Image != null) { base.OnRenderItemCheck(e); return; }
            using (var check = new Bitmap(Math.Max(1, e.ImageRectangle.Width), Math.Max(1, e.ImageRectangle.Height)))
            {
                using (var g = Graphics.FromImage(check)) ControlPaint.DrawMenuGlyph(g, 0, 0, check.Width, check.Height, MenuGlyph.Checkmark, Color.Black, Color.Transparent);
                base.OnRenderItemCheck(new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, check, e.ImageRectangle));
            }
        }
    }

    // Fills every colour of the palette by its role: the dock area, plain surfaces, text and glyphs,
    // hovered/pressed/selected-active surfaces and borders.
    class Palette : IPaletteFactory
    {
        public Color[] Colors; // window, back, text, hot, hotText, border

        public void Initialize(DockPanelColorPalette palette)
        {
            foreach (var pp in typeof(DockPanelColorPalette).GetProperties())
            {
                if (pp.PropertyType == typeof(Color)) { pp.SetValue(palette, Colors[5]); continue; }
                object sub = pp.GetValue(palette);
                if (sub == null || sub is VisualStudioColorTable) continue;
                bool hot = Regex.IsMatch(pp.Name, "Hovered|Pressed|Checked|SelectedActive|CaptionActive|DockTarget");
                foreach (var c in sub.GetType().GetProperties())
                {
                    if (c.PropertyType != typeof(Color) || !c.CanWrite) continue;
                    int i = Regex.IsMatch(c.Name, "Border|Separator|Grip") ? 5
                        : Regex.IsMatch(c.Name, "Text|Glyph|Arrow|Checkmark$|^Button$") ? (hot ? 4 : 2)
                        : hot || c.Name == "Highlight" ? 3 : pp.Name == "MainWindowActive" ? 0 : pp.Name.EndsWith("SelectedInactive") ? 5 : 1;
                    c.SetValue(sub, Colors[i]);
                }
            }
        }
    }

    class Factory : DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory,
        DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
        DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IWindowSplitterControlFactory,
        DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IDockOutlineFactory,
        DockPanelExtender.IPaneIndicatorFactory, DockPanelExtender.IPanelIndicatorFactory
    {
        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new Caption(pane);
        public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new Strip(pane);
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
        public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new AutoHideWindow(panel);
        public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
        public SplitterBase CreateSplitterControl(ISplitterHost host) => new Splitter(host);
        public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState);
        public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) => new DockPanel.DockDragHandler.DockIndicator(handler);
        public DockOutlineBase CreateDockOutline() => new Outline();
        public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new Indicator(DockStyle.None);
        public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new Indicator(style);
    }

    class Window : DockWindow
    {
        public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
    }

    // The sliding window of an auto-hidden pane: the active pane fills it beside the splitter.
    class AutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public AutoHideWindow(DockPanel panel) : base(panel) { }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            m_splitter.Dock = DockState == DockState.DockLeftAutoHide ? DockStyle.Right : DockState == DockState.DockRightAutoHide ? DockStyle.Left
                : DockState == DockState.DockTopAutoHide ? DockStyle.Bottom : DockStyle.Top;
            var shown = DisplayingRectangle;
            foreach (Control c in Controls)
                if (c is DockPane pane) pane.Bounds = pane == ActivePane ? shown : new Rectangle(-shown.Width, shown.Y, shown.Width, shown.Height);
            base.OnLayout(levent);
        }
    }

    // Splitter of a dock window or of the auto-hide window, dragged through the dock panel.
    class Splitter : SplitterBase
    {
        readonly ISplitterHost host;
        public Splitter(ISplitterHost host) { this.host = host; }
        protected override int SplitterSize => host.IsDockWindow ? host.DockPanel.Theme.Measures.SplitterSize : host.DockPanel.Theme.Measures.AutoHideSplitterSize;
        protected override void StartDrag() => host.DockPanel.BeginDrag((ISplitterDragSource)host, ((Control)host).RectangleToScreen(Bounds));
    }

    static class Draw
    {
        public const TextFormatFlags Left = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
        public static void Box(Graphics g, Rectangle r, Color back, Color line)
        {
            using (var b = new SolidBrush(back)) g.FillRectangle(b, r);
            using (var p = new Pen(line)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
        }
        public static string Text(IDockContent c) => c.DockHandler.TabText ?? c.DockHandler.Form.Text ?? "";
    }

    // Document tabs on top (the active one with a close mark), tool-window tabs below when there are two or more.
    class Strip : DockPaneStripBase
    {
        public Strip(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        bool Doc => Appearance == DockPane.AppearanceStyle.Document;
        protected override int MeasureHeight() => Doc || Tabs.Count > 1 ? Font.Height + 8 : 0;
        protected override void EnsureTabVisible(IDockContent content) => Invalidate();
        protected override void OnRefreshChanges() { base.OnRefreshChanges(); Invalidate(); }

        Rectangle TabRect(int index)
        {
            var w = new int[Tabs.Count];
            int sum = 0, x = 0;
            for (int i = 0; i < w.Length; i++) sum += w[i] = TextRenderer.MeasureText(Draw.Text(Tabs[i].Content), Font).Width + (Doc ? 30 : 14);
            for (int i = 0; i < w.Length; i++) w[i] = sum > Width ? w[i] * Width / sum : w[i];
            for (int i = 0; i < index; i++) x += w[i];
            return new Rectangle(x, 0, w[index], Height);
        }

        static Rectangle CloseRect(Rectangle tab) => new Rectangle(tab.Right - 20, tab.Y, 18, tab.Height);

        protected override int HitTest(Point point)
        {
            for (int i = 0; i < Tabs.Count; i++) if (TabRect(i).Contains(point)) return i;
            return -1;
        }

        protected override Rectangle GetTabBounds(Tab tab) => TabRect(Tabs.IndexOf(tab));

        public override GraphicsPath GetOutline(int index)
        {
            var path = new GraphicsPath();
            path.AddRectangle(DockPane.DisplayingRectangle);
            return path;
        }

        int closePressed = -1;

        bool OnClose(MouseEventArgs e, out int i)
        {
            i = HitTest(e.Location);
            return Doc && e.Button == MouseButtons.Left && i >= 0 && Tabs[i].Content == DockPane.ActiveContent && CloseRect(TabRect(i)).Contains(e.Location);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            closePressed = OnClose(e, out int i) ? i : -1;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (OnClose(e, out int i) && i == closePressed) TryCloseTab(i);
            closePressed = -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var p = DockPane.DockPanel.Theme.ColorPalette;
            e.Graphics.Clear(Doc ? p.MainWindowActive.Background : p.ToolWindowTabUnselected.Background);
            for (int i = 0; i < Tabs.Count; i++)
            {
                var c = Tabs[i].Content;
                var r = TabRect(i);
                bool sel = c == DockPane.ActiveContent;
                Color back, text;
                if (Doc && sel) { var t = DockPane.IsActiveDocumentPane ? p.TabSelectedActive : p.TabSelectedInactive; back = t.Background; text = t.Text; }
                else if (Doc) { back = p.TabUnselected.Background; text = p.TabUnselected.Text; }
                else if (sel) { var t = DockPane.IsActivated ? p.ToolWindowTabSelectedActive : p.ToolWindowTabSelectedInactive; back = t.Background; text = t.Text; }
                else { back = p.ToolWindowTabUnselected.Background; text = p.ToolWindowTabUnselected.Text; }
                Draw.Box(e.Graphics, r, back, p.ToolWindowBorder);
                TextRenderer.DrawText(e.Graphics, Draw.Text(c), Font, new Rectangle(r.X + 6, r.Y, r.Width - (Doc ? 26 : 8), r.Height), text, Draw.Left);
                if (Doc && sel && c.DockHandler.CloseButton && c.DockHandler.CloseButtonVisible)
                    TextRenderer.DrawText(e.Graphics, "×", Font, CloseRect(r), text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }

    // Tool-window caption: title, then auto-hide toggle and close marks at the right.
    class Caption : DockPaneCaptionBase
    {
        public Caption(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        protected override int MeasureHeight() => Font.Height + 6;
        protected override void OnRefreshChanges() { base.OnRefreshChanges(); Invalidate(); }

        bool CanClose => DockPane.ActiveContent is IDockContent c && c.DockHandler.CloseButton && c.DockHandler.CloseButtonVisible;
        bool CanPin => !DockPane.IsFloat && DockPane.ActiveContent is IDockContent c
            && DockHelper.IsDockStateValid(DockHelper.ToggleAutoHideState(DockPane.DockState), c.DockHandler.DockAreas);

        // 1: close mark, 2: auto-hide mark, 0: elsewhere.
        int Hit(Point pt) => pt.X >= Width - 20 ? (CanClose ? 1 : 0) : pt.X >= Width - 40 && CanPin ? 2 : 0;

        int pressed;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressed = e.Button == MouseButtons.Left ? Hit(e.Location) : 0;
            if (pressed == 0) base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            int hit = pressed != 0 && ClientRectangle.Contains(e.Location) ? Hit(e.Location) : 0;
            if (hit != pressed) hit = 0;
            pressed = 0;
            if (hit == 1) DockPane.CloseActiveContent();
            else if (hit == 2) DockPane.DockState = DockHelper.ToggleAutoHideState(DockPane.DockState);
            else base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var p = DockPane.DockPanel.Theme.ColorPalette;
            var cp = DockPane.IsActivated ? p.ToolWindowCaptionActive : p.ToolWindowCaptionInactive;
            e.Graphics.Clear(cp.Background);
            const TextFormatFlags mid = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, Width - 48, Height), cp.Text, Draw.Left);
            if (CanPin) TextRenderer.DrawText(e.Graphics, DockPane.IsAutoHide ? "▸" : "▾", Font, new Rectangle(Width - 40, 0, 20, Height), cp.Text, mid);
            if (CanClose) TextRenderer.DrawText(e.Graphics, "×", Font, new Rectangle(Width - 20, 0, 20, Height), cp.Text, mid);
        }
    }

    // Tabs of auto-hidden windows along the four edges of the dock panel.
    class AutoHideStrip : AutoHideStripBase
    {
        static readonly DockState[] Edges = { DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide };

        public AutoHideStrip(DockPanel panel) : base(panel)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        protected override int MeasureHeight() => Font.Height + 8;
        protected override void OnRefreshChanges() { base.OnRefreshChanges(); Invalidate(); }

        // This strip spans the whole panel and is cut to its edges by Region, which Mono does not
        // apply to child windows: kept behind the dock windows (which never cover its edges) after
        // each layout of the panel, where the panel orders its windows.
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            var parent = Parent;
            if (parent != null)
                parent.Layout += (s, a) => { if (Parent == parent && parent.Controls.GetChildIndex(this) != parent.Controls.Count - 1) SendToBack(); };
        }

        // Tabs on the left and right edges stack their characters from top to bottom.
        IEnumerable<(Tab tab, Rectangle r, string label)> Tabs()
        {
            foreach (var edge in Edges)
            {
                var strip = GetTabStripRectangle(edge);
                bool v = edge == DockState.DockLeftAutoHide || edge == DockState.DockRightAutoHide;
                int pos = v ? strip.Y : strip.X;
                foreach (Pane pane in GetPanes(edge))
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        string label = Draw.Text(tab.Content);
                        if (v) label = string.Join("\n", label.ToCharArray());
                        var size = TextRenderer.MeasureText(label, Font);
                        int len = v ? size.Height + 8 : size.Width + 12;
                        yield return (tab, v ? new Rectangle(strip.X, pos, strip.Width, len) : new Rectangle(pos, strip.Y, len, strip.Height), label);
                        pos += len + 2;
                    }
            }
        }

        protected override IDockContent HitTest(Point point)
        {
            foreach (var t in Tabs()) if (t.r.Contains(point)) return t.tab.Content;
            return null;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            foreach (var t in Tabs()) if (t.tab == tab) return t.r;
            return Rectangle.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var p = DockPanel.Theme.ColorPalette.AutoHideStripDefault;
            e.Graphics.Clear(DockPanel.Theme.ColorPalette.MainWindowActive.Background);
            foreach (var t in Tabs())
            {
                Draw.Box(e.Graphics, t.r, p.Background, p.Border);
                TextRenderer.DrawText(e.Graphics, t.label, Font, t.r, p.Text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
        }
    }

    // The dock guides shown while dragging: a cross of five targets over a pane (style None), or one
    // target at an edge of the panel.
    class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
    {
        const int C = 26;
        static readonly DockStyle[] Cross = { DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom };
        readonly DockStyle style;
        DockStyle status = DockStyle.None;

        public Indicator(DockStyle style)
        {
            this.style = style;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Size = style == DockStyle.None ? new Size(3 * C, 3 * C) : new Size(C, C);
            if (style == DockStyle.None) Region = new Region(DisplayingGraphicsPath);
        }

        IEnumerable<DockStyle> Targets => style == DockStyle.None ? Cross : new[] { style };

        Rectangle Cell(DockStyle s)
        {
            if (style != DockStyle.None) return new Rectangle(0, 0, C, C);
            int x = s == DockStyle.Left ? 0 : s == DockStyle.Right ? 2 : 1, y = s == DockStyle.Top ? 0 : s == DockStyle.Bottom ? 2 : 1;
            return new Rectangle(x * C, y * C, C, C);
        }

        public GraphicsPath DisplayingGraphicsPath
        {
            get
            {
                var path = new GraphicsPath();
                foreach (var s in Cross) path.AddRectangle(Cell(s));
                return path;
            }
        }

        public DockStyle Status { get => status; set { status = value; Invalidate(); } }

        public DockStyle HitTest(Point pt)
        {
            if (!Visible) return DockStyle.None;
            pt = PointToClient(pt);
            foreach (var s in Targets) if (Cell(s).Contains(pt)) return s;
            return DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (var s in Targets)
            {
                var r = Cell(s);
                Draw.Box(e.Graphics, r, s == status ? SystemColors.Highlight : SystemColors.Control, SystemColors.ControlDark);
                r.Inflate(-6, -6);
                if (s == DockStyle.Left || s == DockStyle.Right) { r.Width /= 2; if (s == DockStyle.Right) r.X += r.Width; }
                if (s == DockStyle.Top || s == DockStyle.Bottom) { r.Height /= 2; if (s == DockStyle.Bottom) r.Y += r.Height; }
                e.Graphics.FillRectangle(SystemBrushes.ControlDarkDark, r);
            }
        }
    }

    // The translucent area showing where a dragged window will go.
    class Outline : DockOutlineBase
    {
        DragForm form;

        protected override void OnShow()
        {
            Rectangle r = FloatWindowBounds;
            if (DockTo != null)
            {
                r = DockTo is DockPanel panel ? panel.RectangleToScreen(panel.DockArea) : DockTo.RectangleToScreen(DockTo.ClientRectangle);
                int part = DockTo is DockPanel ? 4 : 2;
                if (Dock == DockStyle.Left || Dock == DockStyle.Right) { int w = r.Width / part; if (Dock == DockStyle.Right) r.X = r.Right - w; r.Width = w; }
                if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) { int h = r.Height / part; if (Dock == DockStyle.Bottom) r.Y = r.Bottom - h; r.Height = h; }
            }
            if (r.IsEmpty) { OnClose(); return; }
            if (form == null) form = new DragForm { BackColor = SystemColors.Highlight, Opacity = 0.5, StartPosition = FormStartPosition.Manual };
            form.Bounds = r;
            form.Show(false);
        }

        protected override void OnClose()
        {
            form?.Close();
            form = null;
        }
    }
}
