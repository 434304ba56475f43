// Stand-in for DevExpress WinForms controls: LayoutControl, NavigationFrame, NavBarControl and WindowsUIButtonPanel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; } = "";
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.MiddleLeft;
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; } = true;
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public ItemCollection<BaseLayoutItem> Items { get; } = new ItemCollection<BaseLayoutItem>();
        internal IEnumerable<LayoutControlItem> AllControlItems() =>
            Items.SelectMany(i => i is LayoutControlGroup g ? g.AllControlItems() : i is LayoutControlItem c ? new[] { c } : Enumerable.Empty<LayoutControlItem>());
    }

    public class LayoutControlAppearance { public AppearanceObject Control { get; } = new AppearanceObject(); }
    public class LayoutOptionsView { public bool UseDefaultDragAndDropRendering { get; set; } = true; }
    public class LayoutCustomizationFormOptions { public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } }

    // Hosts its child controls at the bounds the designer gave them; items that reach the right or bottom
    // edge stretch with the control, and item captions are drawn left of their controls.
    public class LayoutControl : Control, ISupportInitialize
    {
        public LayoutControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }
        public LayoutControlGroup Root { get; set; }
        public LayoutControlAppearance Appearance { get; } = new LayoutControlAppearance();
        public LayoutOptionsView OptionsView { get; } = new LayoutOptionsView();
        public LayoutCustomizationFormOptions OptionsCustomizationForm { get; } = new LayoutCustomizationFormOptions();

        void ISupportInitialize.BeginInit() { }
        /// <summary>
        /// Unlike the library's LayoutControl, which places controls from its layout items, this
        /// stub keeps each control at its designer bounds and only sets Anchor: a control reaching
        /// within 20 pixels of the right or bottom edge stretches that way, and a control whose
        /// item alignment ends in "Center" is anchored to the top only.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            var items = Root?.AllControlItems().ToList() ?? new List<LayoutControlItem>();
            foreach (Control c in Controls)
            {
                var item = items.FirstOrDefault(i => i.Control == c);
                bool centered = item != null && item.ControlAlignment.ToString().EndsWith("Center");
                var a = centered ? AnchorStyles.Top : AnchorStyles.Top | AnchorStyles.Left;
                if (!centered && c.Right >= Width - 20) a |= AnchorStyles.Right;
                if (c.Bottom >= Height - 20) a |= AnchorStyles.Bottom;
                c.Anchor = a;
            }
        }

        /// <summary>
        /// Each caption is drawn to the left of its control, at a width of the larger of
        /// TextSize.Width and the measured text plus 4 pixels; a 60-pixel label before a control at
        /// x = 100 starts at x = 36. Item Location and Size are never used.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Root == null) return;
            foreach (var item in Root.AllControlItems())
            {
                var c = item.Control;
                if (!item.TextVisible || string.IsNullOrEmpty(item.Text) || c == null || c.Parent != this || !c.Visible) continue;
                var size = TextRenderer.MeasureText(item.Text, Font);
                int w = Math.Max(item.TextSize.Width, size.Width);
                TextRenderer.DrawText(e.Graphics, item.Text, Font, new Point(c.Left - w - 4, c.Top + (c.Height - size.Height) / 2), ForeColor);
            }
        }
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : Panel
    {
        public string Caption { get; set; }
    }

    public class NavigationPage : NavigationPageBase { }

    public delegate void SelectedPageChangedEventHandler(object sender, SelectedPageChangedEventArgs e);

    public class SelectedPageChangedEventArgs : EventArgs
    {
        public SelectedPageChangedEventArgs(NavigationPageBase oldPage, NavigationPageBase page) { OldPage = oldPage; Page = page; }
        public NavigationPageBase OldPage { get; }
        public NavigationPageBase Page { get; }
    }

    public class TransitionAnimationProperties { public int FrameInterval { get; set; } }

    // Shows only the selected page, filling the frame.
    public class NavigationFrame : Control, ISupportInitialize
    {
        NavigationPageBase selected;

        public NavigationFrame()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Pages.Changed += UpdatePages;
            Appearance.Changed += () => Appearance.ApplyTo(this);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ItemCollection<NavigationPageBase> Pages { get; } = new ItemCollection<NavigationPageBase>();
        public TransitionAnimationProperties TransitionAnimationProperties { get; } = new TransitionAnimationProperties();
        public event SelectedPageChangedEventHandler SelectedPageChanged;

        /// <summary>
        /// Pages switch at once in this stub; TransitionAnimationProperties is stored but never
        /// read, so none of the library frame's transition animation takes place.
        /// </summary>
        public NavigationPageBase SelectedPage
        {
            get => selected;
            set
            {
                if (value == selected) return;
                var old = selected;
                selected = value;
                UpdatePages();
                SelectedPageChanged?.Invoke(this, new SelectedPageChangedEventArgs(old, value));
            }
        }

        void UpdatePages()
        {
            if (selected == null && Pages.Count > 0) selected = Pages[0];
            foreach (var p in Pages)
            {
                if (p.Parent != this) Controls.Add(p);
                p.Dock = DockStyle.Fill;
                p.Visible = p == selected;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NavigationPageBase p) p.Visible = p == selected;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => UpdatePages();
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarViewKind { Default, NavigationPane }
    public enum NavBarGroupStyle { Default, SmallIconsText }

    public class NavBarImageOptions
    {
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
    }

    public class NavPaneOptions
    {
        public int CollapsedWidth { get; set; }
        public int ExpandedWidth { get; set; }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }

    public class NavBarItem : Component
    {
        string caption = "";
        bool visible = true;
        internal event Action Changed;
        public string Name { get; set; }
        public string Caption { get => caption; set { caption = value ?? ""; Changed?.Invoke(); } }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHotTracked { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public NavBarImageOptions ImageOptions { get; } = new NavBarImageOptions();
        public event NavBarLinkEventHandler LinkClicked;
        internal void RaiseLinkClicked(NavBarItemLink link) => LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; }
    }

    public class NavBarGroup : Component
    {
        string caption = "";
        bool expanded;
        internal event Action Changed;
        public NavBarGroup() { ItemLinks.Changed += () => Changed?.Invoke(); }
        public string Name { get; set; }
        public string Caption { get => caption; set { caption = value ?? ""; Changed?.Invoke(); } }
        public bool Expanded { get => expanded; set { expanded = value; Changed?.Invoke(); } }
        public NavBarGroupStyle GroupStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public NavBarImageOptions ImageOptions { get; } = new NavBarImageOptions();
        public ItemCollection<NavBarItemLink> ItemLinks { get; } = new ItemCollection<NavBarItemLink>();
    }

    // Draws each group as a header followed by one flat button per visible item link.
    public class NavBarControl : Control, ISupportInitialize
    {
        bool dirty = true;
        Button activeButton;

        public NavBarControl()
        {
            BackColor = SystemColors.Window;
            Groups.Changed += OnChanged;
            Items.Changed += OnChanged;
        }
        /// <summary>
        /// ActiveGroup, AllowHorizontalResizing, BorderStyle, OptionsNavPane and PaintStyleKind are
        /// stored but never read in this stub, so the library's navigation-pane view, collapsing
        /// and resizing do not happen; every group is drawn as a 34-pixel header button, and only
        /// expanded groups show their 36-pixel item buttons.
        /// </summary>
        public NavBarGroup ActiveGroup { get; set; }
        public DefaultBoolean AllowHorizontalResizing { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public ItemCollection<NavBarGroup> Groups { get; } = new ItemCollection<NavBarGroup>();
        public ItemCollection<NavBarItem> Items { get; } = new ItemCollection<NavBarItem>();
        public NavPaneOptions OptionsNavPane { get; } = new NavPaneOptions();
        public NavBarViewKind PaintStyleKind { get; set; }

        void OnChanged()
        {
            foreach (var g in Groups)
            {
                g.Changed -= OnChanged; g.Changed += OnChanged;
                foreach (var l in g.ItemLinks) { l.Item.Changed -= OnChanged; l.Item.Changed += OnChanged; }
            }
            if (IsHandleCreated) Rebuild(); else dirty = true;
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); if (dirty) Rebuild(); }

        void Rebuild()
        {
            dirty = false;
            SuspendLayout();
            foreach (Control c in Controls.Cast<Control>().ToList()) c.Dispose();
            int y = 0;
            foreach (var g in Groups)
            {
                var header = new Button
                {
                    Text = g.Caption, Image = g.ImageOptions.SmallImage, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft,
                    ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText,
                    BackColor = SystemColors.ControlDark, ForeColor = SystemColors.ControlLightLight, Padding = new Padding(4, 0, 0, 0),
                    Bounds = new Rectangle(0, y, Width, 34), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                };
                header.FlatAppearance.BorderSize = 0;
                g.Appearance.ApplyTo(header);
                header.Click += (s, e) => { g.Expanded = !g.Expanded; };
                Controls.Add(header);
                y += header.Height;
                if (!g.Expanded) continue;
                foreach (var link in g.ItemLinks.Where(l => l.Item.Visible))
                {
                    var item = link.Item;
                    var b = new Button
                    {
                        Text = item.Caption, Image = item.ImageOptions.LargeImage, FlatStyle = FlatStyle.Flat,
                        TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText, Bounds = new Rectangle(0, y, Width, 36),
                        Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Padding = new Padding(6, 0, 0, 0)
                    };
                    b.FlatAppearance.BorderSize = 0;
                    item.Appearance.ApplyTo(b);
                    b.Click += (s, e) =>
                    {
                        if (activeButton != null && !activeButton.IsDisposed) activeButton.BackColor = BackColor;
                        activeButton = b;
                        b.BackColor = SystemColors.GradientInactiveCaption;
                        item.RaiseLinkClicked(link);
                    };
                    Controls.Add(b);
                    y += b.Height;
                }
            }
            ResumeLayout();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => OnChanged();
    }
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton { }
}

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton, CheckButton }

    public class WindowsUIButtonImageOptions { public Image Image { get; set; } }

    public class WindowsUIButton : IBaseButton
    {
        public WindowsUIButton() { }
        /// <summary>
        /// This constructor drops the checked state, button style, tooltip, super tip, group index
        /// and last flag, which the library's button keeps, so a CheckButton acts here as a plain
        /// push button.
        /// </summary>
        public WindowsUIButton(string caption, bool @checked, WindowsUIButtonImageOptions imageOptions, ButtonStyle style, string toolTip,
            int width, bool enabled, object superTip, bool useCaption, bool isSeparator, bool visible, object tag, int groupIndex, bool flag)
        {
            Caption = caption ?? ""; ImageOptions = imageOptions ?? ImageOptions; Width = width; Enabled = enabled; UseCaption = useCaption; IsSeparator = isSeparator; Visible = visible; Tag = tag;
        }
        public string Caption { get; set; } = "";
        public WindowsUIButtonImageOptions ImageOptions { get; } = new WindowsUIButtonImageOptions();
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool UseCaption { get; set; } = true;
        public bool IsSeparator { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(IBaseButton button) { Button = button; }
        public IBaseButton Button { get; }
    }

    public class ButtonPanelAppearance { public AppearanceObject Normal { get; } = new AppearanceObject(); }

    // Shows each visible WindowsUIButton as a push button in a row placed by ContentAlignment.
    public class WindowsUIButtonPanel : Control
    {
        ContentAlignment alignment = ContentAlignment.MiddleCenter;

        public WindowsUIButtonPanel()
        {
            Buttons.Changed += Rebuild;
            AppearanceButton.Normal.Changed += Rebuild;
        }
        /// <summary>
        /// AllowGlyphSkinning is stored but never read here, so images keep their own colours.
        /// </summary>
        public bool AllowGlyphSkinning { get; set; } = true;
        public ButtonPanelAppearance AppearanceButton { get; } = new ButtonPanelAppearance();
        public ItemCollection<IBaseButton> Buttons { get; } = new ItemCollection<IBaseButton>();
        public ContentAlignment ContentAlignment { get => alignment; set { alignment = value; PerformLayout(); } }
        public event ButtonEventHandler ButtonClick;

        void Rebuild()
        {
            foreach (Control c in Controls.Cast<Control>().ToList()) c.Dispose();
            var normal = AppearanceButton.Normal;
            // Separators are left out rather than drawn, unlike the library's panel.
            foreach (var wb in Buttons.OfType<WindowsUIButton>().Where(b => b.Visible && !b.IsSeparator))
            {
                var img = wb.ImageOptions.Image;
                var b = new Button
                {
                    Text = wb.UseCaption ? wb.Caption : "", Image = img, Enabled = wb.Enabled, Tag = wb, FlatStyle = FlatStyle.Flat,
                    TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = false
                };
                normal.ApplyTo(b);
                // A light caption colour is meant for a dark skin: give the button a dark face so it stays readable.
                if (normal.Options.UseForeColor && !normal.Options.UseBackColor && normal.ForeColor.GetBrightness() > 0.6f)
                    b.BackColor = Color.FromArgb(70, 90, 120);
                int textW = TextRenderer.MeasureText(b.Text, b.Font).Width;
                b.Width = wb.Width > 0 ? wb.Width : Math.Max(40, textW + (img != null ? img.Width + 8 : 0) + 24);
                b.Click += (s, e) => ButtonClick?.Invoke(this, new ButtonEventArgs(wb));
                Controls.Add(b);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            const int gap = 6;
            int h = Math.Max(20, Math.Min(Height - 6, 40));
            int total = Controls.Cast<Control>().Sum(c => c.Width + gap) - gap;
            string a = alignment.ToString();
            int x = a.EndsWith("Left") ? 3 : a.EndsWith("Right") ? Width - total - 3 : (Width - total) / 2;
            int y = a.StartsWith("Top") ? 3 : a.StartsWith("Bottom") ? Height - h - 3 : (Height - h) / 2;
            foreach (Control c in Controls) { c.SetBounds(x, y, c.Width, h); x += c.Width + gap; }
        }
    }
}
