using System.Data;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// Edit control for an item specific that takes several of its available values.
    /// </summary>
    public class CISListBox : CISEditControl
    {
        public DataView ItemsSource { get; set; }
        public string DisplayMemberPath { get; set; }
        public MyObservableCollection<DataRowView> SelectedItems { get; set; }
    }
}
