// Stand-in for DevExpress WinForms controls: XtraEditors (buttons, labels, text/memo/combo/check/button editors) and repository items.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Combo, Glyph }
    public enum TextEditStyles { Standard, DisableTextEditor }
    public enum CheckStyles { Standard, Style16 }
    public enum BorderStyles { Default, Office2003 }

    public class EditorButtonImageOptions { }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        /// <summary>
        /// Only kind, caption, width, enabled and visible are kept in this stub; every other
        /// argument, isLeft included, is ignored, whereas DevExpress uses them, for example isLeft
        /// to place the button to the left of the text.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor)
            : this(kind)
        {
            Caption = caption ?? ""; Width = width; Enabled = enabled; Visible = visible;
        }
        public ButtonPredefines Kind { get; }
        public string Caption { get; } = "";
        public int Width { get; } = -1;
        public bool Enabled { get; } = true;
        public bool Visible { get; } = true;
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        internal event Action Changed;
        internal void OnChanged() => Changed?.Invoke();
        public string Name { get; set; }
        /// <summary>
        /// AutoHeight and AllowFocused are only stored and no editor here reads them, whereas in
        /// DevExpress AutoHeight makes the editor size its height to its font.
        /// </summary>
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        char passwordChar;
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnChanged(); } }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        ScrollBars scrollBars = ScrollBars.Vertical;
        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; OnChanged(); } }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles style;
        public RepositoryItemButtonEdit() { Buttons.Changed += OnChanged; }
        public ItemCollection<EditorButton> Buttons { get; } = new ItemCollection<EditorButton>();
        public TextEditStyles TextEditStyle { get => style; set { style = value; OnChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, EditorButton button) => ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items.Changed += OnChanged; }
        public ItemCollection<object> Items { get; } = new ItemCollection<object>();
    }

    public class CheckEditImageOptions
    {
        public Image ImageChecked { get; set; }
        public Image ImageUnchecked { get; set; }
        public Image ImageGrayed { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public CheckStyles CheckStyle { get; set; }
        public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
        public object ValueGrayed { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LineLocation { Default, Right }
    public enum LabelLineOrientation { Default, Vertical }

    public class XtraForm : Form { }

    public class SimpleButton : Button { }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += () => Appearance.ApplyTo(this);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// LineLocation and LineOrientation are only stored, so no line is drawn beside the label
        /// as DevExpress does, and StyleController is ignored too.
        /// </summary>
        public LineLocation LineLocation { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public object StyleController { get; set; }
    }

    public class SeparatorControl : Control, ISupportInitialize
    {
        public SeparatorControl() { SetStyle(ControlStyles.ResizeRedraw, true); Size = new Size(100, 20); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, 4, y, Width - 5, y);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 4, y + 1, Width - 5, y + 1);
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    // Base of the editors: an inner WinForms control plus a repository item ("Properties") it follows.
    public abstract class BaseEdit : Control
    {
        internal RepositoryItem props;
        /// <summary>
        /// StyleController is only stored on these editors; DevExpress applies the controller's
        /// shared appearance to them.
        /// </summary>
        public object StyleController { get; set; }
        public abstract object EditValue { get; set; }
        internal abstract Control Inner { get; }
        internal abstract void ApplyProperties();

        internal void Init(RepositoryItem p)
        {
            props = p;
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            p.Changed += ApplyProperties;
            ApplyProperties();
        }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Inner.Focus(); }
        protected override void Dispose(bool disposing) { if (disposing && props != null) props.Changed -= ApplyProperties; base.Dispose(disposing); }

        internal static string Format(object v) => v == null || v is DBNull ? "" : Convert.ToString(v);
    }

    public class TextEdit : BaseEdit
    {
        internal readonly TextBox box = new TextBox();
        object value;
        bool sync;

        public TextEdit() : this(new RepositoryItemTextEdit()) { }
        internal TextEdit(RepositoryItemTextEdit p)
        {
            Size = new Size(100, 20);
            box.TextChanged += (s, e) => { if (!sync) value = box.Text; OnTextChanged(e); };
            Init(p);
        }
        internal override Control Inner => box;
        public RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)props;
        public override object EditValue
        {
            get => value;
            set { this.value = value; sync = true; box.Text = Format(value); sync = false; }
        }
        public override string Text { get => box.Text; set => box.Text = value; }
        internal override void ApplyProperties()
        {
            var p = Properties;
            box.ReadOnly = p.ReadOnly || (p is RepositoryItemButtonEdit b && b.TextEditStyle == TextEditStyles.DisableTextEditor);
            box.PasswordChar = p.PasswordChar;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit()) { box.Multiline = true; }
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)props;
        internal override void ApplyProperties() { base.ApplyProperties(); box.ScrollBars = Properties.ScrollBars; }
    }

    public class ButtonEdit : TextEdit
    {
        readonly Panel strip = new Panel { Dock = DockStyle.Right, Width = 0 };

        public ButtonEdit() : base(new RepositoryItemButtonEdit()) { Controls.Add(strip); ApplyProperties(); }
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)props;

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = Properties;
            foreach (Control c in strip.Controls.Cast<Control>().ToList()) c.Dispose();
            int width = 0;
            foreach (var eb in p.Buttons.Where(b => b.Visible).Reverse())
            {
                var text = eb.Caption != "" ? eb.Caption : eb.Kind == ButtonPredefines.Combo ? "\u25BE" : "...";
                var btn = new Button { Text = text, Dock = DockStyle.Left, Enabled = eb.Enabled, Tag = eb };
                btn.Width = eb.Width > 0 ? eb.Width : Math.Max(22, TextRenderer.MeasureText(text, Font).Width + 14);
                btn.Click += (s, e) => p.RaiseButtonClick(this, eb);
                strip.Controls.Add(btn);
                width += btn.Width;
            }
            strip.Width = width;
            // With the text editor disabled the (only) button takes the whole editor, as a push button.
            bool whole = p.TextEditStyle == TextEditStyles.DisableTextEditor && strip.Controls.Count > 0;
            // When the text editor is disabled this stub hides the text box and lets the buttons
            // fill the editor, whereas DevExpress keeps showing the editor's text, only not
            // editable.
            box.Visible = !whole;
            strip.Dock = whole ? DockStyle.Fill : DockStyle.Right;
            if (whole) foreach (Control c in strip.Controls) c.Dock = strip.Controls.Count == 1 ? DockStyle.Fill : DockStyle.Left;
        }
    }

    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box = new CheckBox();
        public CheckEdit() { Size = new Size(75, 19); Init(new RepositoryItemCheckEdit()); }
        internal override Control Inner => box;
        public RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)props;
        public bool Checked { get => box.Checked; set => box.Checked = value; }
        public bool ReadOnly { get => props.ReadOnly; set => props.ReadOnly = value; }
        public override object EditValue
        {
            get => box.Checked;
            set => box.Checked = value is bool b ? b : value != null && !(value is DBNull) && Convert.ToBoolean(value);
        }
        public override string Text { get => box.Text; set => box.Text = value; }
        internal override void ApplyProperties() => box.AutoCheck = !props.ReadOnly;
    }

    public class ComboBoxEdit : BaseEdit
    {
        readonly ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
        object value;
        bool sync;

        public ComboBoxEdit()
        {
            Size = new Size(100, 20);
            box.TextChanged += (s, e) => { if (!sync) value = box.SelectedIndex >= 0 ? box.SelectedItem : box.Text; OnTextChanged(e); };
            Init(new RepositoryItemComboBox());
        }
        internal override Control Inner => box;
        public RepositoryItemComboBox Properties => (RepositoryItemComboBox)props;
        public int SelectedIndex { get => box.SelectedIndex; set => box.SelectedIndex = value; }
        public override object EditValue
        {
            get => value;
            set { this.value = value; sync = true; box.Text = Format(value); sync = false; }
        }
        public override string Text { get => box.Text; set => box.Text = value; }
        internal override void ApplyProperties()
        {
            var items = Properties.Items;
            if (!box.Items.Cast<object>().SequenceEqual(items)) { box.Items.Clear(); box.Items.AddRange(items.ToArray()); }
            // Read-only disables the whole combo box here, graying it and blocking focus, whereas
            // a read-only DevExpress editor stays enabled and only refuses changes; TextEditStyle
            // and Buttons of the item are ignored as well, so the text stays typable.
            box.Enabled = !props.ReadOnly;
        }
    }
}
