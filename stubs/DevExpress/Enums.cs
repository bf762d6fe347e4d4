// Stand-in for the DevExpress WinForms grid/editors: the enums, event types and hit info the program uses.
using System;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum FormatType { None, Numeric }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum ButtonPredefines { Ellipsis, Glyph }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    // Imported by the program but nothing of it is used; this keeps the namespace present.
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraGrid.Helpers
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum RowVisibleState { Hidden, Visible, Partially }

    public enum ShowFilterPanelMode { Default, Never }

    public enum ShowButtonModeEnum { Default, ShowAlways }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CheckBoxRowSelect }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    using DevExpress.XtraGrid.Columns;

    public enum GridHitTest { None, Column, ColumnEdge, RowCell, EmptyRow }

    /// <summary>What lies under a point of the grid: a column header, its edge, a cell or the empty area below the rows.</summary>
    public class GridHitInfo
    {
        public GridHitTest HitTest { get; internal set; }

        public bool InColumnPanel { get; internal set; }

        public GridColumn Column { get; internal set; }
    }
}
