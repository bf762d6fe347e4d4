// Stand-in for the DevExpress WinForms grid/editors: the grid column, its option bags and the column collection.
using System;
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>How a column turns its value into text: a .NET format string for numeric values.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; }

        internal string Format(object value)
        {
            if (value == null) return string.Empty;
            // Only a numeric format is applied in this stub; DevExpress also applies a DateTime
            // FormatType with its format string, while here a date, or a numeric format string on
            // a DateTime, is written with Convert.ToString.
            if (FormatType == FormatType.Numeric && !string.IsNullOrEmpty(FormatString) && value is IFormattable formattable && !(value is DateTime))
            {
                return formattable.ToString(FormatString, null);
            }
            return Convert.ToString(value);
        }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Stored only in this stub, like AllowIncrementalSearch: rows are never grouped or
        /// searched here, while DevExpress uses these settings for grouping and incremental search.
        /// </summary>
        public DefaultBoolean AllowGroup { get; set; }

        public DefaultBoolean AllowSort { get; set; }

        public bool AllowIncrementalSearch { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>One column of a grid view: the row property it shows (a dotted path), its header, place, width and editor.</summary>
    public class GridColumn
    {
        private string _caption;
        private string _fieldName;
        private RepositoryItem _columnEdit;
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;
        private ColumnSortOrder _sortOrder;

        internal GridView View { get; set; }

        public string Name { get; set; }

        public string Caption { get => _caption; set { _caption = value; Changed(); } }

        public string FieldName { get => _fieldName; set { _fieldName = value; Changed(); } }

        public RepositoryItem ColumnEdit { get => _columnEdit; set { _columnEdit = value; Changed(); } }

        public bool Visible { get => _visible; set { _visible = value; Changed(); } }

        public int VisibleIndex { get => _visibleIndex; set { _visibleIndex = value; Changed(); } }

        public int Width { get => _width; set { _width = value; Changed(); } }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>Only recorded and shown as the header glyph: the rows keep the order of the data source.</summary>
        public ColumnSortOrder SortOrder
        {
            get => _sortOrder;
            set { _sortOrder = value; View?.UpdateSortGlyphs(); }
        }

        internal bool Editable => OptionsColumn.AllowEdit && !OptionsColumn.ReadOnly;

        private void Changed()
        {
            View?.LayoutColumns();
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView _view;

        internal GridColumnCollection(GridView view)
        {
            _view = view;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = _view;
            base.InsertItem(index, item);
            _view.LayoutColumns();
        }
    }
}
