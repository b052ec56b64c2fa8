using System.Data;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectCISView.xaml
    /// </summary>
    public partial class SelectCISView : UserControl
    {
        public SelectCISView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid's selection cannot be bound, so it is copied to the view model.
        /// </summary>
        private void CIS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MyObservableCollection<DataRowView> selectedCIS = new MyObservableCollection<DataRowView>();
            foreach (DataRowView cis in ((DataGrid)sender).SelectedItems)
                selectedCIS.Add(cis);
            (this.DataContext as SelectCISViewModel).SelectedCIS = selectedCIS;
        }
    }
}
