// Stand-in for DevExpress WinForms controls: GridControl / GridView (on a DataGridView), columns and the popup edit form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.EditForm;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, String }
}

namespace DevExpress.XtraGrid.EditForm
{
    public enum EditFormColumnCaptionLocation { Default, Bottom }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        /// <summary>
        /// AllowFocus is only stored; DevExpress keeps such a column's cells from taking focus.
        /// </summary>
        public bool AllowFocus { get; set; } = true;
    }

    public class OptionsColumnEditForm
    {
        public string Caption { get; set; } = "";
        /// <summary>
        /// CaptionLocation, ColumnSpan, RowSpan and UseEditorColRowSpan are only stored;
        /// ShowEditForm here stacks one editor per line and ignores them, unlike the DevExpress
        /// edit form layout.
        /// </summary>
        public EditFormColumnCaptionLocation CaptionLocation { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
        public bool UseEditorColRowSpan { get; set; } = true;
    }

    public class GridColumn : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnEditForm OptionsEditForm { get; } = new OptionsColumnEditForm();
        /// <summary>
        /// UnboundType is ignored; a column whose field is not in the table simply shows no data
        /// here, whereas DevExpress fills unbound columns through the view's
        /// CustomUnboundColumnData event or an expression.
        /// </summary>
        public UnboundColumnType UnboundType { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        internal string DisplayCaption => Caption != "" ? Caption : FieldName;
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow }

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => GridControl?.Rebuild();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridEditingMode { Default, Inplace, EditForm }
    public enum EditFormModifiedAction { Default, Confirm }
    public enum DrawFocusRectStyle { Default, RowFullFocus }

    public class GridOptionsBehavior { public GridEditingMode EditingMode { get; set; } }

    public class GridOptionsEditForm
    {
        public EditFormModifiedAction ActionOnModifiedRowChange { get; set; }
        public int PopupEditFormWidth { get; set; } = 500;
        public DefaultBoolean ShowOnDoubleClick { get; set; }
    }

    public class GridOptionsView
    {
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        /// <summary>
        /// ShowGroupPanel is only stored, so no group panel is ever shown, while DevExpress shows
        /// one when it is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public delegate void EditFormPreparedEventHandler(object sender, EditFormPreparedEventArgs e);

    public class EditFormPreparedEventArgs : EventArgs
    {
        public EditFormPreparedEventArgs(Dictionary<GridColumn, Control> controls) { BindableControls = controls; }
        public Dictionary<GridColumn, Control> BindableControls { get; }
    }

    public delegate void ShowingPopupEditFormEventHandler(object sender, ShowingPopupEditFormEventArgs e);

    public class ShowingPopupEditFormEventArgs : EventArgs
    {
        public ShowingPopupEditFormEventArgs(Form editForm) { EditForm = editForm; }
        public Form EditForm { get; }
    }

    public class GridView : BaseView
    {
        public ItemCollection<GridColumn> Columns { get; } = new ItemCollection<GridColumn>();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public event EditFormPreparedEventHandler EditFormPrepared;
        public event ShowingPopupEditFormEventHandler ShowingPopupEditForm;
        public event RowObjectEventHandler RowUpdated;

        DataGridView Grid => GridControl?.Grid;
        internal IEnumerable<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        // Row handles are the grid's row indexes; with single selection the focused row is the selection.
        public int[] GetSelectedRows()
        {
            var g = Grid;
            if (g == null) return new int[0];
            var rows = g.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
            if (rows.Count == 0 && g.CurrentRow != null) rows.Add(g.CurrentRow.Index);
            rows.Sort();
            return rows.ToArray();
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        public DataRow GetDataRow(int rowHandle)
        {
            var g = Grid;
            // Handles here are plain DataGridView row indexes, so there are no negative group-row
            // handles as in DevExpress; a handle out of range gives null.
            if (g == null || rowHandle < 0 || rowHandle >= g.Rows.Count) return null;
            return (g.Rows[rowHandle].DataBoundItem as DataRowView)?.Row;
        }

        public DataRow GetFocusedDataRow() => Grid?.CurrentRow == null ? null : GetDataRow(Grid.CurrentRow.Index);

        internal DataGridViewColumn MakeColumn(GridColumn c, DataTable table)
        {
            bool bound = table != null && table.Columns.Contains(c.FieldName);
            var ri = c.ColumnEdit;
            DataGridViewColumn col;
            if (ri is RepositoryItemButtonEdit rb)
                col = new DataGridViewButtonColumn { UseColumnTextForButtonValue = true, Text = rb.Buttons.Where(b => b.Visible).Select(b => b.Caption).FirstOrDefault(s => s != "") ?? "..." };
            else if (ri is RepositoryItemCheckEdit || (bound && table.Columns[c.FieldName].DataType == typeof(bool)))
                col = new DataGridViewCheckBoxColumn();
            else
                col = new DataGridViewTextBoxColumn();
            col.Name = c.Name ?? c.FieldName;
            col.HeaderText = c.DisplayCaption;
            col.DataPropertyName = bound && !(ri is RepositoryItemButtonEdit) ? c.FieldName : "";
            col.Tag = c;
            col.FillWeight = Math.Max(1, c.Width);
            col.ReadOnly = !c.OptionsColumn.AllowEdit || (ri != null && ri.ReadOnly);
            // Of AppearanceReadOnly only the back color is used here, whereas DevExpress applies
            // the whole appearance to read-only cells.
            if (ri != null && ri.ReadOnly && ri.AppearanceReadOnly.Options.UseBackColor) col.DefaultCellStyle.BackColor = ri.AppearanceReadOnly.BackColor;
            return col;
        }

        internal void OnButtonCell(int row, GridColumn c)
        {
            var g = Grid;
            g.CurrentCell = g.Rows[row].Cells.Cast<DataGridViewCell>().First(x => x.OwningColumn.Tag == c);
            g.Rows[row].Selected = true;
            var rb = (RepositoryItemButtonEdit)c.ColumnEdit;
            // Only the first visible button is raised, since the cell shows a single button;
            // DevExpress shows every button of the item in the cell.
            rb.RaiseButtonClick(this, rb.Buttons.FirstOrDefault(b => b.Visible));
        }

        static Control MakeEditor(GridColumn c, DataColumn dc)
        {
            var ri = c.ColumnEdit;
            if (ri is RepositoryItemCheckEdit || dc?.DataType == typeof(bool))
            {
                var ce = new CheckEdit();
                ce.ReadOnly = ri != null && ri.ReadOnly;
                return ce;
            }
            if (ri is RepositoryItemButtonEdit rb)
            {
                var be = new ButtonEdit();
                be.Properties.TextEditStyle = rb.TextEditStyle;
                be.Properties.ReadOnly = rb.ReadOnly;
                be.Properties.Buttons.AddRange(rb.Buttons);
                be.Properties.ButtonClick += (s, e) => rb.RaiseButtonClick(s, e.Button);
                return be;
            }
            var te = new TextEdit();
            if (ri is RepositoryItemTextEdit rt) { te.Properties.ReadOnly = rt.ReadOnly; te.Properties.PasswordChar = rt.PasswordChar; }
            return te;
        }

        static object ToColumnType(object v, Type t)
        {
            if (v == null || v is DBNull || (t != typeof(string) && v is string s && s.Trim() == "")) return DBNull.Value;
            if (t.IsInstanceOfType(v)) return v;
            return Convert.ChangeType(v, t, CultureInfo.CurrentCulture);
        }

        // Builds the popup edit form for the focused row: one editor per visible column, Update / Cancel.
        public void ShowEditForm()
        {
            var g = Grid;
            var gridRow = g?.CurrentRow;
            var rowView = gridRow?.DataBoundItem as DataRowView;
            if (rowView == null) return;
            var row = rowView.Row;
            int handle = gridRow.Index;

            // The form is a plain dialog laid out by this stub with fixed Update and Cancel
            // buttons, whereas DevExpress builds its popup edit form from the columns'
            // OptionsEditForm layout.
            var form = new XtraForm
            {
                Text = "Edit", StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog,
                MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false
            };
            int width = Math.Max(320, OptionsEditForm.PopupEditFormWidth), y = 12;
            var editors = new Dictionary<GridColumn, Control>();
            var fields = new Dictionary<GridColumn, DataColumn>();
            foreach (var c in VisibleColumns)
            {
                var dc = row.Table.Columns.Contains(c.FieldName) ? row.Table.Columns[c.FieldName] : null;
                var ed = MakeEditor(c, dc);
                string caption = c.OptionsEditForm.Caption != "" ? c.OptionsEditForm.Caption : c.DisplayCaption + ":";
                form.Controls.Add(new Label { Text = caption, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(12, y, 96, 22) });
                ed.SetBounds(112, y, width - 124, ed is ButtonEdit ? 24 : 22);
                ((BaseEdit)ed).EditValue = dc != null ? row[dc] : null;
                form.Controls.Add(ed);
                editors[c] = ed;
                if (dc != null) fields[c] = dc;
                y += ed.Height + 6;
            }
            var update = new Button { Text = "Update", Bounds = new Rectangle(width - 172, y + 6, 75, 25) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(width - 87, y + 6, 75, 25) };
            form.Controls.Add(update);
            form.Controls.Add(cancel);
            form.CancelButton = cancel;
            form.ClientSize = new Size(width, y + 43);
            update.Click += (s, e) =>
            {
                var values = new Dictionary<DataColumn, object>();
                try
                {
                    foreach (var kv in fields) values[kv.Value] = ToColumnType(((BaseEdit)editors[kv.Key]).EditValue, kv.Value.DataType);
                }
                catch (Exception ex) { MessageBox.Show(form, ex.Message, form.Text); return; }
                foreach (var kv in values)
                {
                    var cur = row[kv.Key];
                    if (Equals(cur, kv.Value) || (cur is DBNull && kv.Value is string str && str == "") || kv.Key.ReadOnly) continue;
                    row[kv.Key] = kv.Value;
                }
                RowUpdated?.Invoke(this, new RowObjectEventArgs(handle, rowView));
                form.DialogResult = DialogResult.OK;
                form.Close();
            };

            form.Owner = GridControl.FindForm();
            EditFormPrepared?.Invoke(this, new EditFormPreparedEventArgs(editors));
            bool shown = false;
            form.Shown += (s, e) => shown = true;
            ShowingPopupEditForm?.Invoke(this, new ShowingPopupEditFormEventArgs(form));
            if (!shown && !form.IsDisposed) form.ShowDialog(form.Owner);
            if (!form.Visible) form.Dispose();
        }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Base;

    // Shows the rows of DataSource/DataMember in the main view's visible columns.
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = SystemColors.Window,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BorderStyle = BorderStyle.FixedSingle
        };
        object dataSource;
        string dataMember = "";
        BaseView mainView;
        bool initializing;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.Click += (s, e) => OnClick(e);
            Grid.CellContentClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && Grid.Columns[e.ColumnIndex].Tag is GridColumn c && c.ColumnEdit is RepositoryItemButtonEdit)
                    View?.OnButtonCell(e.RowIndex, c);
            };
            Grid.CellDoubleClick += (s, e) =>
            {
                var v = View;
                if (v != null && e.RowIndex >= 0 && v.OptionsBehavior.EditingMode == GridEditingMode.EditForm
                    && v.OptionsEditForm.ShowOnDoubleClick != DefaultBoolean.False
                    && !(e.ColumnIndex >= 0 && Grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn))
                    v.ShowEditForm();
            };
            Grid.CellFormatting += (s, e) =>
            {
                if (e.ColumnIndex >= 0 && Grid.Columns[e.ColumnIndex].Tag is GridColumn c && c.ColumnEdit is RepositoryItemTextEdit t
                    && t.PasswordChar != '\0' && e.Value != null && !(e.Value is DBNull))
                {
                    e.Value = new string(t.PasswordChar, Convert.ToString(e.Value).Length);
                    e.FormattingApplied = true;
                }
            };
            Grid.CellPainting += (s, e) =>
            {
                var v = View;
                if (v != null && e.RowIndex >= 0 && e.ColumnIndex >= 0 && Grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn
                    && v.OptionsView.ShowButtonMode == ShowButtonModeEnum.ShowForFocusedRow && Grid.CurrentCell?.RowIndex != e.RowIndex)
                {
                    e.PaintBackground(e.ClipBounds, false);
                    e.Handled = true;
                }
            };
            Grid.CurrentCellChanged += (s, e) => Grid.Invalidate();
        }

        GridView View => mainView as GridView;

        public object DataSource { get => dataSource; set { dataSource = value; Rebuild(); } }
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; Rebuild(); } }
        public BaseView MainView { get => mainView; set { mainView = value; Rebuild(); } }
        public ItemCollection<RepositoryItem> RepositoryItems { get; } = new ItemCollection<RepositoryItem>();
        public ItemCollection<BaseView> ViewCollection { get; } = new ItemCollection<BaseView>();

        public void ForceInitialize() => Rebuild();

        object ResolveList()
        {
            var src = dataSource is IListSource ls && !(dataSource is DataSet) && !(dataSource is DataTable) ? ls.GetList() : dataSource;
            if (src is DataSet set)
            {
                var t = dataMember != "" ? (set.Tables.Contains(dataMember) ? set.Tables[dataMember] : null) : set.Tables.Count > 0 ? set.Tables[0] : null;
                return t == null ? null : new DataView(t);
            }
            if (src is DataTable table) return new DataView(table);
            return src;
        }

        internal void Rebuild()
        {
            if (initializing) return;
            var view = View;
            var list = ResolveList();
            Grid.DataSource = null;
            Grid.Columns.Clear();
            Grid.AutoGenerateColumns = view == null || view.Columns.Count == 0;
            if (!Grid.AutoGenerateColumns)
                foreach (var c in view.VisibleColumns) Grid.Columns.Add(view.MakeColumn(c, (list as DataView)?.Table));
            if (view != null)
            {
                Grid.RowHeadersVisible = view.OptionsView.ShowIndicator;
                Grid.ReadOnly = view.OptionsBehavior.EditingMode == GridEditingMode.EditForm;
            }
            Grid.DataSource = list;
        }

        void ISupportInitialize.BeginInit() => initializing = true;
        void ISupportInitialize.EndInit() { initializing = false; Rebuild(); }
    }
}
