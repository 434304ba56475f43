// Stand-in for DevExpress WinForms controls: shared appearance/utility types, XtraForm, ProgressPanel, BehaviorManager.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum ToolTipAnchor { Default }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        Color back, fore, border;
        Font font;
        internal event Action Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Color BackColor { get => back; set { back = value; Options.UseBackColor = true; Changed?.Invoke(); } }
        public Color ForeColor { get => fore; set { fore = value; Options.UseForeColor = true; Changed?.Invoke(); } }
        public Color BorderColor { get => border; set { border = value; Options.UseBorderColor = true; Changed?.Invoke(); } }
        public Font Font { get => font; set { font = value; Options.UseFont = value != null; Changed?.Invoke(); } }

        internal void ApplyTo(Control c)
        {
            if (Options.UseFont && font != null) c.Font = font;
            if (Options.UseForeColor) c.ForeColor = fore;
            if (Options.UseBackColor) c.BackColor = back;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    // Collection with the AddRange the designer calls; owners listen to Changed.
    public class ItemCollection<T> : Collection<T>
    {
        internal event Action Changed;
        public void AddRange(IEnumerable<T> items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }
}

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container) { container?.Add(this); }
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub and it holds no behaviors, unlike the
        /// library's manager, which attaches behaviors to controls.
        /// </summary>
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraWaitForm
{
    using DevExpress.Utils;

    /// <summary>
    /// This stub paints its own eight-dot spinner, advanced by a 120 ms timer, and uses only
    /// Caption, Description and the font and colours from Appearance; BarAnimationElementThickness
    /// is stored but never read, unlike the library, where it sets the animation's thickness.
    /// </summary>
    public class ProgressPanel : Control
    {
        readonly Timer timer = new Timer { Interval = 120 };
        string caption = "Loading", description = "";
        int phase;

        public ProgressPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Size = new Size(246, 66);
            Appearance.Changed += () => Appearance.ApplyTo(this);
            timer.Tick += (s, e) => { phase = (phase + 1) % 8; Invalidate(); };
            timer.Start();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int BarAnimationElementThickness { get; set; } = 2;
        public string Caption { get => caption; set { caption = value ?? ""; Invalidate(); } }
        public string Description { get => description; set { description = value ?? ""; Invalidate(); } }

        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); timer.Enabled = Visible; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            for (int i = 0; i < 8; i++)
            {
                double a = i * Math.PI / 4;
                int alpha = 255 - ((i - phase + 8) % 8) * 28;
                using (var b = new SolidBrush(Color.FromArgb(alpha, 60, 110, 190)))
                    g.FillEllipse(b, 20 + (float)(Math.Cos(a) * 10) - 2.5f, 22 + (float)(Math.Sin(a) * 10) - 2.5f, 5, 5);
            }
            using (var bold = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(g, caption, bold, new Point(40, 8), ForeColor);
            TextRenderer.DrawText(g, description, Font, new Rectangle(40, 26, Math.Max(10, Width - 44), Math.Max(10, Height - 28)), ForeColor, TextFormatFlags.WordBreak);
        }

        protected override void Dispose(bool disposing) { if (disposing) timer.Dispose(); base.Dispose(disposing); }
    }
}
