/*
 * Code-behind that connects this control's grid and embedded browser to a ShowMyMessagesViewModel
 * held in DataContext. When the browser's data context changes, the view model's MessageText is
 * rendered as HTML; when the grid selection changes, the selected rows are copied into the view
 * model.
 */
using Common;
using Main.ViewModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ShowMyMessagesView.xaml
    /// </summary>
    public partial class ShowMyMessagesView : UserControl
    {
        #region Constructor

        public ShowMyMessagesView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region DataContextChanged

        private void WebBrowser_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser web = sender as WebBrowser;

            ShowMyMessagesViewModel vm = this.DataContext as ShowMyMessagesViewModel;

            if (vm == null)
                return;

            string html = vm.MessageText;

            // A blank message becomes an empty page, so the previous message's content is cleared.
            if (string.IsNullOrWhiteSpace(html))
                html = "<html></html>";

            web.NavigateToString(html);
        }

        #endregion DataContextChanged

        #region SelectionChanged

        private void dgMessages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataContext as ShowMyMessagesViewModel == null)
                return;

            ShowMyMessagesViewModel vm = this.DataContext as ShowMyMessagesViewModel;

            // A new collection is built on every change, so with nothing selected the view model
            // gets an empty list rather than null.
            var list = new MyObservableCollection<DataRowView>();

            if (dgMessages.SelectedItems != null && dgMessages.SelectedItems.Count > 0)
            {
                foreach (DataRowView row in dgMessages.SelectedItems)
                {
                    list.Add(row);
                }
            }

            vm.SelectedMessages = list;

        }

        #endregion SelectionChanged

    }
}
