// Stand-in for the DevExpress WinForms grid/editors: the grid view, which shows and edits the rows in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }

        public GridMultiSelectMode MultiSelectMode { get; set; }

        /// <summary>The bool row property that the check-box selector column shows and toggles.</summary>
        public string CheckBoxSelectorField { get; set; }

        public int CheckBoxSelectorColumnWidth { get; set; } = 30;
    }

    public class GridOptionsView
    {
        /// <summary>True: the columns share the grid's width in proportion to their Width.</summary>
        public bool ColumnAutoWidth { get; set; } = true;

        /// <summary>
        /// Stored only, like ShowFilterPanelMode and OptionsFilter: this stub draws no group panel
        /// or filter panel and has no incremental search, which DevExpress shows or enables from
        /// these settings.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsFilter
    {
        public bool AllowFilterIncrementalSearch { get; set; } = true;
    }

    /// <summary>
    /// Shows the grid control's list in a virtual-mode DataGridView: values are read by reflection from the
    /// columns' field paths each time a cell is drawn, and edits are written back into the row objects.
    /// Row handles are list indexes. Sorting is only recorded (header glyph); the rows keep the list's order.
    /// </summary>
    public class GridView : BaseView
    {
        private const int ButtonWidth = 20;
        private const int EdgeWidth = 4;

        private DataGridView _grid;
        private DataGridViewColumn _selector;
        private ComboBox _combo;
        private Font _linkFont;
        private int _sortLock;
        private int _topRow = -1;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }

        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();

        /// <summary>Raised when a row's check-box selector is toggled.</summary>
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>Raised when the first shown row changes by scrolling.</summary>
        public event EventHandler TopRowChanged;

        /// <summary>The grid's mouse down, in the grid control's coordinates (as CalcHitInfo takes them).</summary>
        public event MouseEventHandler MouseDown;

        public int RowCount => List?.Count ?? 0;

        public int FocusedRowHandle
        {
            get
            {
                int row = _grid?.CurrentCell?.RowIndex ?? -1;
                return row < RowCount ? row : -1;
            }
        }

        /// <summary>
        /// Only an IList is shown in this stub. A DataTable, DataSet or other IListSource data
        /// source gives no rows here, unlike DevExpress, which binds them.
        /// </summary>
        private IList List => DataSource as IList;

        /// <summary>
        /// MultiSelect is not checked in this stub, so the selector column shows whenever the field
        /// and the CheckBoxRowSelect mode are set. DevExpress shows it only when
        /// OptionsSelection.MultiSelect is also true.
        /// </summary>
        private bool HasSelector =>
            !string.IsNullOrEmpty(OptionsSelection.CheckBoxSelectorField) &&
            OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;

        public object GetRow(int rowHandle)
        {
            IList list = List;
            return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return ReadPath(GetFocusedRow(), fieldName);
        }

        public void SetFocusedRowCellValue(string fieldName, object value)
        {
            WritePath(GetFocusedRow(), fieldName, value);
            RefreshData();
        }

        /// <summary>Removes the checked rows (or, without a check-box selector, the focused row) from the list.</summary>
        public void DeleteSelectedRows()
        {
            IList list = List;
            if (list == null) return;
            // In this stub only the selector's checked rows count as selected. Without a selector,
            // only the focused row is removed, while DevExpress removes every selected row when
            // MultiSelect is on.
            List<object> rows = HasSelector
                ? list.Cast<object>().Where(IsChecked).ToList()
                : new List<object> { GetFocusedRow() };
            foreach (object row in rows.Where(r => r != null)) list.Remove(row);
            RefreshData();
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshData()
        {
            OnDataSourceChanged();
        }

        public RowVisibleState IsRowVisible(int rowHandle)
        {
            if (_grid == null || rowHandle < 0 || rowHandle >= _grid.RowCount) return RowVisibleState.Hidden;
            // Clipped here to the rows' area: Mono does not clip a row's display rectangle itself.
            var rows = new Rectangle(0, _grid.ColumnHeadersHeight, _grid.ClientSize.Width, _grid.ClientSize.Height - _grid.ColumnHeadersHeight);
            int shown = Rectangle.Intersect(_grid.GetRowDisplayRectangle(rowHandle, false), rows).Height;
            if (shown <= 0) return RowVisibleState.Hidden;
            return shown >= _grid.RowTemplate.Height ? RowVisibleState.Visible : RowVisibleState.Partially;
        }

        public int GetVisibleRowHandle(int rowVisibleIndex)
        {
            return rowVisibleIndex >= 0 && rowVisibleIndex < RowCount ? rowVisibleIndex : -1;
        }

        /// <summary>Commits the value being typed into a cell to its row.</summary>
        public void PostEditor()
        {
            if (_grid != null && _grid.IsCurrentCellInEditMode) _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        public void CloseEditor()
        {
            _grid?.EndEdit();
            CloseCombo();
        }

        public void UpdateCurrentRow()
        {
            _grid?.EndEdit();
            _grid?.Invalidate();
        }

        public void BeginSort()
        {
            _sortLock++;
        }

        public void EndSort()
        {
            if (_sortLock > 0) _sortLock--;
            UpdateSortGlyphs();
        }

        public void ClearSorting()
        {
            BeginSort();
            foreach (GridColumn column in Columns) column.SortOrder = ColumnSortOrder.None;
            EndSort();
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo();
            if (_grid == null) return info;
            DataGridView.HitTestInfo hit = _grid.HitTest(point.X, point.Y);
            if (hit.Type == DataGridViewHitTestType.ColumnHeader)
            {
                Rectangle header = _grid.GetCellDisplayRectangle(hit.ColumnIndex, -1, false);
                int left = header.Left, right = header.Right;
                info.InColumnPanel = true;
                info.Column = _grid.Columns[hit.ColumnIndex].Tag as GridColumn;
                bool edge = point.X >= right - EdgeWidth || (point.X < left + EdgeWidth && left > 1);
                info.HitTest = edge ? GridHitTest.ColumnEdge : GridHitTest.Column;
            }
            else if (hit.Type == DataGridViewHitTestType.Cell)
            {
                info.Column = _grid.Columns[hit.ColumnIndex].Tag as GridColumn;
                info.HitTest = GridHitTest.RowCell;
            }
            else if (hit.Type == DataGridViewHitTestType.None && point.Y > _grid.ColumnHeadersHeight)
            {
                info.HitTest = GridHitTest.EmptyRow;
            }
            return info;
        }

        internal override void Attach(GridControl grid)
        {
            _grid = grid.Grid;
            _grid.VirtualMode = true;
            _grid.AutoGenerateColumns = false;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // OptionsSelection.MultiSelect is ignored in this stub, so the user can never select
            // several rows at once, unlike DevExpress when that option is true. Rows are marked
            // only through the check-box selector column.
            _grid.MultiSelect = false;
            _grid.BackgroundColor = SystemColors.Window;
            _grid.CellValueNeeded += OnCellValueNeeded;
            _grid.CellValuePushed += OnCellValuePushed;
            _grid.CellPainting += OnCellPainting;
            _grid.CellMouseClick += OnCellMouseClick;
            _grid.CellToolTipTextNeeded += OnCellToolTipTextNeeded;
            _grid.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
            _grid.DataError += (s, e) => e.ThrowException = false;
            _grid.Scroll += (s, e) => CloseCombo();
            _grid.MouseDown += OnGridMouseDown;
            LayoutColumns();
        }

        internal override void OnEndInit()
        {
            LayoutColumns();
        }

        internal override void OnDataSourceChanged()
        {
            if (_grid == null || _grid.Columns.Count == 0) return;
            CloseCombo();
            int count = RowCount;
            if (_grid.RowCount != count) _grid.RowCount = count;
            _topRow = -1;
            _grid.Invalidate();
        }

        /// <summary>Builds the grid's columns again from the visible GridColumns, in VisibleIndex order.</summary>
        internal void LayoutColumns()
        {
            if (_grid == null || InitCount > 0) return;
            CloseCombo();
            _grid.Columns.Clear();
            _linkFont = _linkFont ?? new Font(_grid.Font, FontStyle.Underline);
            _selector = null;
            if (HasSelector)
            {
                _selector = new DataGridViewCheckBoxColumn { ReadOnly = true, Width = OptionsSelection.CheckBoxSelectorColumnWidth, FillWeight = OptionsSelection.CheckBoxSelectorColumnWidth, Resizable = DataGridViewTriState.False };
                _grid.Columns.Add(_selector);
            }
            foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                DataGridViewColumn shown = column.ColumnEdit is RepositoryItemCheckEdit
                    ? new DataGridViewCheckBoxColumn()
                    : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                shown.Name = column.Name;
                shown.HeaderText = column.Caption ?? string.Empty;
                shown.Tag = column;
                shown.Width = Math.Max(5, column.Width);
                shown.FillWeight = Math.Max(5, column.Width);
                shown.SortMode = column.OptionsColumn.AllowSort == DefaultBoolean.False ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Programmatic;
                shown.ReadOnly = !column.Editable || column.ColumnEdit is RepositoryItemHyperLinkEdit || column.ColumnEdit is RepositoryItemComboBox ||
                    (column.ColumnEdit is RepositoryItemButtonEdit button && button.TextEditStyle != TextEditStyles.Standard);
                if (column.ColumnEdit is RepositoryItemHyperLinkEdit)
                {
                    shown.DefaultCellStyle.ForeColor = Color.Blue;
                    shown.DefaultCellStyle.Font = _linkFont;
                }
                _grid.Columns.Add(shown);
            }
            _grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            UpdateSortGlyphs();
            OnDataSourceChanged();
        }

        internal void UpdateSortGlyphs()
        {
            if (_grid == null || _sortLock > 0) return;
            foreach (DataGridViewColumn shown in _grid.Columns)
            {
                if (!(shown.Tag is GridColumn column) || shown.SortMode == DataGridViewColumnSortMode.NotSortable) continue;
                shown.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                    : column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        private bool IsChecked(object row)
        {
            return ReadPath(row, OptionsSelection.CheckBoxSelectorField) is bool isChecked && isChecked;
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            object row = GetRow(e.RowIndex);
            if (row == null || e.ColumnIndex < 0) return;
            DataGridViewColumn shown = _grid.Columns[e.ColumnIndex];
            if (shown == _selector)
            {
                e.Value = IsChecked(row);
                return;
            }
            var column = (GridColumn)shown.Tag;
            object value = ReadPath(row, column.FieldName);
            if (column.ColumnEdit is RepositoryItemCheckEdit) e.Value = value is bool isChecked && isChecked;
            else if (column.ColumnEdit is RepositoryItemButtonEdit button && button.TextEditStyle == TextEditStyles.HideTextEditor) e.Value = null;
            else e.Value = column.DisplayFormat.Format(value);
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (!(_grid.Columns[e.ColumnIndex].Tag is GridColumn column)) return;
            WritePath(GetRow(e.RowIndex), column.FieldName, e.Value);
            if (column.ColumnEdit is RepositoryItemCheckEdit check) check.RaiseCheckedChanged();
        }

        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (_grid.IsCurrentCellDirty && _grid.CurrentCell is DataGridViewCheckBoxCell)
            {
                _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>Scroll bar, wheel and keys all repaint the grid, so the top row is compared as cells are painted.</summary>
        private void CheckTopRow()
        {
            // The first row is found by hit test: Mono leaves FirstDisplayedScrollingRowIndex at 0 while scrolling.
            int top = _grid.RowCount == 0 ? -1 : _grid.HitTest(1, _grid.ColumnHeadersHeight + 1).RowIndex;
            if (top == _topRow) return;
            bool moved = _topRow >= 0 && top >= 0;
            _topRow = top;
            if (moved) _grid.BeginInvoke(new Action(() => TopRowChanged?.Invoke(this, EventArgs.Empty)));
        }

        private void OnCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && _grid.Columns[e.ColumnIndex].Tag is GridColumn column &&
                column.ColumnEdit is RepositoryItemButtonEdit button && button.Buttons.Count > 0)
            {
                e.ToolTipText = button.Buttons[0].ToolTip ?? string.Empty;
            }
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            CheckTopRow();
            if (e.ColumnIndex < 0) return;
            DataGridViewColumn shown = _grid.Columns[e.ColumnIndex];
            if (e.RowIndex < 0 && shown == _selector)
            {
                // The selector's header box checks or clears every row.
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                IList list = List;
                bool all = list != null && list.Count > 0 && list.Cast<object>().All(IsChecked);
                var box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, all ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                e.Handled = true;
                return;
            }
            if (e.RowIndex < 0 || !(shown.Tag is GridColumn column) || !(column.ColumnEdit is RepositoryItemButtonEdit edit)) return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            Rectangle[] buttons = ButtonBounds(edit, e.CellBounds);
            if (edit.TextEditStyle != TextEditStyles.HideTextEditor)
            {
                int right = buttons.Length > 0 ? buttons[buttons.Length - 1].Left : e.CellBounds.Right;
                var text = new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y, right - e.CellBounds.X - 2, e.CellBounds.Height);
                bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
                TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, text,
                    selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                Rectangle face = buttons[i];
                ControlPaint.DrawButton(e.Graphics, face, ButtonState.Normal);
                Image image = edit.Buttons[i].Image;
                if (image != null)
                {
                    int size = Math.Min(Math.Min(image.Width, image.Height), Math.Min(face.Width, face.Height) - 4);
                    e.Graphics.DrawImage(image, face.X + (face.Width - size) / 2, face.Y + (face.Height - size) / 2, size, size);
                }
                else if (edit.Buttons[i].Kind == ButtonPredefines.Ellipsis)
                {
                    TextRenderer.DrawText(e.Graphics, "...", e.CellStyle.Font, face, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
            e.Handled = true;
        }

        /// <summary>The buttons sit at the cell's right, or share the whole cell when the text is hidden.</summary>
        private static Rectangle[] ButtonBounds(RepositoryItemButtonEdit edit, Rectangle cell)
        {
            int count = edit.Buttons.Count;
            var bounds = new Rectangle[count];
            int width = edit.TextEditStyle == TextEditStyles.HideTextEditor && count > 0 ? cell.Width / count : Math.Min(ButtonWidth, cell.Width / 2);
            for (int i = 0; i < count; i++)
            {
                bounds[i] = new Rectangle(cell.Right - (count - i) * width + 1, cell.Y + 1, width - 2, cell.Height - 3);
            }
            return bounds;
        }

        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = _grid.HitTest(e.X, e.Y);
            IList list = List;
            if (e.Button == MouseButtons.Left && hit.Type == DataGridViewHitTestType.ColumnHeader && _selector != null &&
                hit.ColumnIndex == _selector.Index && list != null)
            {
                // The selector's header box checks every row, or clears them all when all are checked.
                bool all = list.Count > 0 && list.Cast<object>().All(IsChecked);
                foreach (object item in list) WritePath(item, OptionsSelection.CheckBoxSelectorField, !all);
                _grid.Invalidate();
                // Raised with default event arguments, so no action or row handle is passed, while
                // DevExpress passes the kind of change and the row it concerns.
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
            MouseDown?.Invoke(this, e);
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0) return;
            DataGridViewColumn shown = _grid.Columns[e.ColumnIndex];
            if (shown == _selector && e.RowIndex >= 0)
            {
                object item = GetRow(e.RowIndex);
                WritePath(item, OptionsSelection.CheckBoxSelectorField, !IsChecked(item));
                _grid.Invalidate();
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
                return;
            }
            object row = GetRow(e.RowIndex);
            if (row == null || !(shown.Tag is GridColumn column)) return;
            if (_grid.CurrentCell == null || _grid.CurrentCell.RowIndex != e.RowIndex) _grid.CurrentCell = _grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (column.ColumnEdit is RepositoryItemButtonEdit edit)
            {
                Rectangle[] buttons = ButtonBounds(edit, new Rectangle(0, 0, shown.Width, _grid.Rows[e.RowIndex].Height));
                // Raised once the grid has finished with the click, as the handler may remove the row.
                for (int i = 0; i < buttons.Length; i++)
                {
                    EditorButton button = edit.Buttons[i];
                    if (buttons[i].Contains(e.Location)) _grid.BeginInvoke(new Action(() => edit.RaiseButtonClick(button)));
                }
            }
            else if (column.ColumnEdit is RepositoryItemHyperLinkEdit link)
            {
                string text = Convert.ToString(ReadPath(row, column.FieldName));
                if (!string.IsNullOrEmpty(text)) link.RaiseClick(text);
            }
            else if (column.ColumnEdit is RepositoryItemComboBox combo && column.Editable)
            {
                ShowCombo(e.ColumnIndex, e.RowIndex, column, combo);
            }
        }

        /// <summary>Drops a list of the combo box item's Items over the cell; the picked item is written into the row.</summary>
        private void ShowCombo(int columnIndex, int rowIndex, GridColumn column, RepositoryItemComboBox item)
        {
            CloseCombo();
            object row = GetRow(rowIndex);
            var combo = new ComboBox
            {
                Bounds = _grid.GetCellDisplayRectangle(columnIndex, rowIndex, false),
                DropDownStyle = item.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList,
            };
            combo.Items.AddRange(item.Items.ToArray());
            object current = ReadPath(row, column.FieldName);
            int index = combo.Items.IndexOf(current);
            if (index >= 0) combo.SelectedIndex = index;
            else if (combo.DropDownStyle == ComboBoxStyle.DropDown) combo.Text = Convert.ToString(current);
            combo.SelectionChangeCommitted += (s, e) =>
            {
                WritePath(row, column.FieldName, combo.SelectedItem);
                _grid.BeginInvoke(new Action(CloseCombo));
            };
            combo.Leave += (s, e) =>
            {
                if (combo.DropDownStyle == ComboBoxStyle.DropDown && combo.SelectedIndex < 0) WritePath(row, column.FieldName, combo.Text);
                _grid.BeginInvoke(new Action(CloseCombo));
            };
            _combo = combo;
            _grid.Parent.Controls.Add(combo);
            combo.BringToFront();
            // A form's first list control makes its binding context, and the grid then drops its current cell.
            if (_grid.CurrentCell == null || _grid.CurrentCell.RowIndex != rowIndex) _grid.CurrentCell = _grid.Rows[rowIndex].Cells[columnIndex];
            combo.Focus();
            combo.DroppedDown = true;
        }

        private void CloseCombo()
        {
            if (_combo == null) return;
            ComboBox combo = _combo;
            _combo = null;
            combo.Parent?.Controls.Remove(combo);
            combo.Dispose();
            _grid.Invalidate();
        }

        private static PropertyInfo FindProperty(object target, string name)
        {
            return target.GetType().GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
        }

        /// <summary>Reads a dotted property path such as "CreditAccount.FullName"; a missing step gives null.</summary>
        internal static object ReadPath(object target, string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            foreach (string name in path.Split('.'))
            {
                PropertyInfo property = target == null ? null : FindProperty(target, name);
                if (property == null) return null;
                target = property.GetValue(target, null);
            }
            return target;
        }

        /// <summary>Writes a value at a dotted property path, converting text to the property's type; a value that does not convert is dropped.</summary>
        internal static void WritePath(object target, string path, object value)
        {
            if (target == null || string.IsNullOrEmpty(path)) return;
            int dot = path.LastIndexOf('.');
            object owner = dot < 0 ? target : ReadPath(target, path.Substring(0, dot));
            PropertyInfo property = owner == null ? null : FindProperty(owner, path.Substring(dot + 1));
            if (property == null || !property.CanWrite) return;
            try
            {
                property.SetValue(owner, ConvertTo(value, property.PropertyType), null);
            }
            catch (Exception ex) when (!(ex is TargetInvocationException))
            {
            }
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            Type plain = Nullable.GetUnderlyingType(type) ?? type;
            string text = Convert.ToString(value);
            if (plain == typeof(string)) return text;
            if (plain != type && string.IsNullOrEmpty(text)) return null;
            return TypeDescriptor.GetConverter(plain).ConvertFromString(text);
        }
    }
}
