/*
 * Holds combo box settings as properties, each backed by a private field that its getter returns
 * and its setter overwrites without checks. ItemsSource supplies rows as a DataView,
 * DisplayMemberPath names what each row shows, and SelectedItem keeps one DataRowView beside the
 * layout and text values.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Main.ViewModel
{
    public class CISComboBox : CISEditControl
    {
        private DataView _itemSource;
        private string _displayMemberPath;
        private Thickness _margin;
        private int _width;
        private bool _isEditable;
        private string _text;
        /// <summary>
        /// SelectedItem is stored apart from ItemsSource, so setting it does not check that the row
        /// belongs to the current view.
        /// </summary>
        private DataRowView _selectedItem;

        public DataView ItemsSource
        {
            get { return _itemSource; }
            set { _itemSource = value; }
        }
        public string DisplayMemberPath
        {
            get { return _displayMemberPath; }
            set { _displayMemberPath = value; }
        }
        public Thickness Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public bool IsEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        public DataRowView  SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; }
        }
    }
}
