using System.Collections.Generic;
using System.Data;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// Lists the eBay messages a query selects and shows the text of the first selected message.
    /// </summary>
    public class ShowMyMessagesViewModel : BaseViewModel
    {
        private DataView _availableMessages;
        private MyObservableCollection<DataRowView> _selectedMessages;
        private string _messageText;

        public ShowMyMessagesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "My Messages";
        }

        public DataView AvailableMessages
        {
            get { return _availableMessages; }
            private set { SetNotifyingProperty(() => AvailableMessages, ref _availableMessages, value); }
        }

        public MyObservableCollection<DataRowView> SelectedMessages
        {
            get { return _selectedMessages; }
            set
            {
                SetNotifyingProperty(() => SelectedMessages, ref _selectedMessages, value);
                MessageText = (value == null || value.Count == 0) ? null : value[0]["MessageText"] as string;
            }
        }

        public string MessageText
        {
            get { return _messageText; }
            private set { SetNotifyingProperty(() => MessageText, ref _messageText, value); }
        }

        /// <summary>
        /// Runs the whole message query sql with parameterValues bound to its @p1, @p2 ...
        /// </summary>
        internal void Initialize(string sql, List<object> parameterValues)
        {
            AvailableMessages = DbManager.ExecuteSelectSQLWithParameterValues(sql, parameterValues).AsDataView();
            SelectedMessages = new MyObservableCollection<DataRowView>();
        }
    }
}
