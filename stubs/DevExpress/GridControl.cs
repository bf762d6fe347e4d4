// Stand-in for the DevExpress WinForms grid/editors: the grid control, a Windows Forms DataGridView host.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>The view a grid control shows its data source through.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;

        internal int InitCount { get; private set; }

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => _gridControl;
            set
            {
                if (_gridControl == value) return;
                _gridControl = value;
                if (value != null)
                {
                    value.MainView = this;
                    Attach(value);
                }
            }
        }

        /// <summary>The grid control's data source.</summary>
        public object DataSource => _gridControl?.DataSource;

        public void BeginInit()
        {
            InitCount++;
        }

        public void EndInit()
        {
            if (InitCount > 0) InitCount--;
            if (InitCount == 0) OnEndInit();
        }

        internal abstract void Attach(GridControl grid);

        internal abstract void OnEndInit();

        internal abstract void OnDataSourceChanged();
    }

    public class BaseViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views) Add(view);
        }
    }
}

namespace DevExpress.XtraGrid
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items) Add(item);
        }
    }

    /// <summary>A control that shows the rows of a list (List&lt;T&gt;, BindingList&lt;T&gt;) through its main view.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        private object _dataSource;
        private BaseView _mainView;

        public GridControl()
        {
            Grid = new DataGridView { Dock = DockStyle.Fill };
            Controls.Add(Grid);
        }

        internal DataGridView Grid { get; }

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public BaseViewCollection ViewCollection { get; } = new BaseViewCollection();

        public BaseView MainView
        {
            get => _mainView;
            set
            {
                if (_mainView == value) return;
                _mainView = value;
                if (value != null) value.GridControl = this;
            }
        }

        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                _mainView?.OnDataSourceChanged();
            }
        }

        /// <summary>Reads the data source again: the row count and every shown value.</summary>
        public void RefreshDataSource()
        {
            _mainView?.OnDataSourceChanged();
        }

        /// <summary>
        /// This does nothing in this stub, unlike DevExpress, which holds back the control's
        /// updates until EndInit. Here only the view's own BeginInit and EndInit defer its column
        /// layout.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
