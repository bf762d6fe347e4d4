// Stand-in for the DevExpress WinForms grid/editors: the in-cell editors (repository items) and their buttons.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A button drawn at the right of a button-edit cell, or filling it when the text is hidden.</summary>
    public class EditorButton
    {
        public ButtonPredefines Kind { get; set; }

        public Image Image { get; set; }

        public string ToolTip { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons) Add(button);
        }
    }

    public class ComboBoxItemCollection : Collection<object>
    {
        public void AddRange(ICollection items)
        {
            foreach (object item in items) Add(item);
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>The link shown in a hyperlink cell; it is the sender of the item's Click.</summary>
    public class HyperLinkEdit : LinkLabel
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor that a grid column uses for its cells.</summary>
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public bool AutoHeight { get; set; } = true;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(EditorButton button)
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public event EventHandler CheckedChanged;

        internal void RaiseCheckedChanged()
        {
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItem
    {
        private readonly HyperLinkEdit _editor = new HyperLinkEdit();

        public event EventHandler Click;

        internal void RaiseClick(string text)
        {
            _editor.Text = text;
            Click?.Invoke(_editor, EventArgs.Empty);
        }
    }
}
