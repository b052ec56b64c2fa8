using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq.Expressions;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Base of every view model. A view model is shown by adding it to the main window's workspace
    /// (AddViewModel); the window picks its view by the view model's type. The statics hold what
    /// all screens share: the database, the eBay API manager and the logs.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged, IProgressMessageHandler
    {
        #region Shared by all view models
        public static BaseDatabaseManagerType DbManager { get; internal set; }
        public static eBayAPIManagerType ApiManager { get; set; }
        public static LogManagerType LogManager { get; internal set; }
        public static LogManagerType SetupLogManager { get; set; }
        /// <summary>
        /// The configuration file's appSettings RunTimeEnvironment (QA, Sandbox or Production);
        /// Production when the key is absent.
        /// </summary>
        public static RunTimeEnvironmentEnum RunTimeEnvironment { get; internal set; } =
            (RunTimeEnvironmentEnum)Enum.Parse(typeof(RunTimeEnvironmentEnum), ConfigurationManager.AppSettings["RunTimeEnvironment"] ?? RunTimeEnvironmentEnum.Production.ToString());

        /// <summary>
        /// Whether a screen opens with its instructions visible: the stored preference, which
        /// MainWindowViewModel.ApplyPreferences sets.
        /// </summary>
        public static bool AreViewInstructionsVisibleByDefault { get; internal set; } = true;

        /// <summary>
        /// Identifies this run of the program among the computers sharing the database.
        /// </summary>
        public static string SessionID { get; } = Guid.NewGuid().ToString();

        public static void AddViewModel(BaseViewModel viewModel)
        {
            MainWindowViewModel mainWindowViewModel = MainWindowViewModel.Instance;
            if (!mainWindowViewModel.Workspaces.Contains(viewModel))
            {
                viewModel.RequestClose += OnWorkspaceRequestClose;
                mainWindowViewModel.Workspaces.Add(viewModel);
            }
            mainWindowViewModel.SelectedWorkspace = viewModel;
        }

        public static void RemoveViewModel(BaseViewModel viewModel)
        {
            MainWindowViewModel mainWindowViewModel = MainWindowViewModel.Instance;
            viewModel.RequestClose -= OnWorkspaceRequestClose;
            mainWindowViewModel.Workspaces.Remove(viewModel);
            if (mainWindowViewModel.SelectedWorkspace == viewModel)
            {
                mainWindowViewModel.SelectedWorkspace = mainWindowViewModel.Workspaces.Count > 0 ? mainWindowViewModel.Workspaces[mainWindowViewModel.Workspaces.Count - 1] : null;
            }
        }

        private static void OnWorkspaceRequestClose(object sender, CloseEventArgs e)
        {
            RemoveViewModel((BaseViewModel)sender);
        }
        #endregion

        private AbstractMessageType _message;
        private string _header;
        private string _viewTitle;
        private bool _areViewInstructionsVisible = AreViewInstructionsVisibleByDefault;
        private bool _isDisplayCloseButtonVisible = true;
        private RelayCommand _closeCommand;

        protected BaseViewModel(BaseViewModel owner)
        {
            Owner = owner;
        }

        protected BaseViewModel(BaseViewModel owner, AbstractMessageType message) : this(owner)
        {
            Message = message;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the view model asks to be closed; the main window then takes it out of the
        /// workspace.
        /// </summary>
        public event CloseEventHandler RequestClose;

        public BaseViewModel Owner { get; private set; }

        public AbstractMessageType Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }

        public string Header
        {
            get { return _header; }
            set { SetNotifyingProperty(() => Header, ref _header, value); }
        }

        public string ViewTitle
        {
            get { return _viewTitle; }
            set { SetNotifyingProperty(() => ViewTitle, ref _viewTitle, value); }
        }

        public bool AreViewInstructionsVisible
        {
            get { return _areViewInstructionsVisible; }
            set { SetNotifyingProperty(() => AreViewInstructionsVisible, ref _areViewInstructionsVisible, value); }
        }

        public bool IsDisplayCloseButtonVisible
        {
            get { return _isDisplayCloseButtonVisible; }
            set { SetNotifyingProperty(() => IsDisplayCloseButtonVisible, ref _isDisplayCloseButtonVisible, value); }
        }

        public RelayCommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    _closeCommand = new RelayCommand(p => OnRequestClose(p));
                }
                return _closeCommand;
            }
        }

        public void ShowProgressMessage(AbstractMessageType message)
        {
            Message = message;
        }

        /// <summary>
        /// Cleans up, then tells whoever shows this view model that it is closing.
        /// </summary>
        protected virtual void OnRequestClose(object args = null)
        {
            Cleanup();
            if (RequestClose != null)
            {
                RequestClose(this, new CloseEventArgs(args));
            }
        }

        public virtual void Cleanup()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void SetNotifyingProperty<T>(Expression<Func<T>> property, ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        protected BackgroundWorker CreateBackgroundWorker()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += DoWork;
            backgroundWorker.RunWorkerCompleted += RunWorkerCompleted;
            return backgroundWorker;
        }

        protected virtual void DoWork(object sender, DoWorkEventArgs e)
        {
        }

        protected virtual void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// The sites chosen in Manage Sites, as stored in the settings.
        /// </summary>
        public MyObservableCollection<SiteCodeType> GetSitesConfigured()
        {
            MyObservableCollection<SiteCodeType> sites = new MyObservableCollection<SiteCodeType>();
            foreach (string site in DbManager.GetSitesConfigured())
            {
                sites.Add((SiteCodeType)Enum.Parse(typeof(SiteCodeType), site));
            }
            return sites;
        }

        /// <summary>
        /// The payment options eBay offers on the site (from the stored eBay details): Description
        /// becomes the name and ExtraInfo the value.
        /// </summary>
        public MyObservableCollection<NameValueDOType> GetAvailablePaymentMethods(SiteCodeType siteCode)
        {
            MyObservableCollection<NameValueDOType> paymentMethods = new MyObservableCollection<NameValueDOType>();

            MySqlResponseType mySqlResponse;
            DataTable dt = DbManager.GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.PaymentOptionDetails);
            foreach (DataRow dr in dt.Rows)
            {
                NameValueDOType nameValueDO = new NameValueDOType();
                nameValueDO.Name = dr["Description"] as string;
                nameValueDO.Value = dr["ExtraInfo"] as string;
                paymentMethods.Add(nameValueDO);
            }
            return paymentMethods;
        }
    }
}
