/*
 * Lets the user choose which eBay sites are configured and stores that choice as a single
 * comma-separated setting. The constructor reads the stored site names from DbManager and sets the
 * matching flag among twenty-two IsSelected_ properties, one per SiteCodeType name. Save walks the
 * same flags in a fixed order to rebuild the string and writes it back. After a successful write
 * it publishes a ListOfSitesChangedEventObj on the event bus. If the main window is in setup mode,
 * it also removes this view model and marks setup as complete. Closing this view while in setup
 * mode calls Shutdown on MainWindowViewModel.Instance.
 */
namespace Main.ViewModel
{
    #region using

    using System.Collections.Generic;
    using System.Windows;

    using Common;

    using eBayAPIManager.ebaySvc;

    using Main.DatabaseManager;
    using Main.DataObject;

    using Main.Helper;

    #endregion

    public class ManageSitesViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Created on first read of SaveSitesCommand and reused after that.
        /// </summary>
        private RelayCommand _saveSitesCommand;
        #endregion

        #region Constructor

        public ManageSitesViewModel(BaseViewModel owner) : base(owner)
        {
            this.Header = "Manage eBay Sites";

            // Each entry must equal a SiteCodeType name exactly, because the comparison is a
            // case-sensitive string equality. Entries that match no branch are ignored, and sites
            // that are absent keep their default value of false.
            string[] selectedSites = DbManager.GetSitesConfigured();

            // A duplicate entry only sets the same flag to true again, so repeats are harmless.
            foreach (string item in selectedSites)
            {
                if (item == SiteCodeType.Australia.ToString())
                {
                    this.IsSelected_Australia = true;
                }
                else if (item == SiteCodeType.Austria.ToString())
                {
                    this.IsSelected_Austria = true;
                }
                else if (item == SiteCodeType.BelgiumDutch.ToString())
                {
                    this.IsSelected_BelgiumDutch = true;
                }
                else if (item == SiteCodeType.BelgiumFrench.ToString())
                {
                    this.IsSelected_BelgiumFrench = true;
                }
                else if (item == SiteCodeType.Canada.ToString())
                {
                    this.IsSelected_Canada = true;
                }
                else if (item == SiteCodeType.CanadaFrench.ToString())
                {
                    this.IsSelected_CanadaFrench = true;
                }
                else if (item == SiteCodeType.eBayMotors.ToString())
                {
                    this.IsSelected_eBayMotors = true;
                }
                else if (item == SiteCodeType.France.ToString())
                {
                    this.IsSelected_France = true;
                }
                else if (item == SiteCodeType.Germany.ToString())
                {
                    this.IsSelected_Germany = true;
                }
                else if (item == SiteCodeType.HongKong.ToString())
                {
                    this.IsSelected_HongKong = true;
                }
                else if (item == SiteCodeType.India.ToString())
                {
                    this.IsSelected_India = true;
                }
                else if (item == SiteCodeType.Ireland.ToString())
                {
                    this.IsSelected_Ireland = true;
                }
                else if (item == SiteCodeType.Italy.ToString())
                {
                    this.IsSelected_Italy = true;
                }
                else if (item == SiteCodeType.Malaysia.ToString())
                {
                    this.IsSelected_Malaysia = true;
                }
                else if (item == SiteCodeType.Netherlands.ToString())
                {
                    this.IsSelected_Netherlands = true;
                }
                else if (item == SiteCodeType.Philippines.ToString())
                {
                    this.IsSelected_Philippines = true;
                }
                else if (item == SiteCodeType.Poland.ToString())
                {
                    this.IsSelected_Poland = true;
                }
                else if (item == SiteCodeType.Singapore.ToString())
                {
                    this.IsSelected_Singapore = true;
                }
                else if (item == SiteCodeType.Spain.ToString())
                {
                    this.IsSelected_Spain = true;
                }
                else if (item == SiteCodeType.Switzerland.ToString())
                {
                    this.IsSelected_Switzerland = true;
                }
                else if (item == SiteCodeType.UK.ToString())
                {
                    this.IsSelected_UK = true;
                }
                else if (item == SiteCodeType.US.ToString())
                {
                    this.IsSelected_US = true;
                }
            }
        }

        #endregion

        #region Public Properties

        public RelayCommand SaveSitesCommand
        {
            get
            {
                // The null-coalescing assignment builds the command once, so every binding gets
                // the same instance. The command parameter is ignored and Save runs with no
                // arguments.
                return this._saveSitesCommand ?? (this._saveSitesCommand = new RelayCommand(param => this.Save()));
            }
        }

        /// <summary>
        /// These flags are plain auto-properties that raise no PropertyChanged. A value set from
        /// code after the view has bound is therefore not shown; the constructor sets them before
        /// any binding reads them.
        /// </summary>
        public bool IsSelected_Australia { get; set; }

        public bool IsSelected_Austria { get; set; }

        public bool IsSelected_BelgiumDutch { get; set; }

        public bool IsSelected_BelgiumFrench { get; set; }

        public bool IsSelected_Canada { get; set; }

        public bool IsSelected_CanadaFrench { get; set; }

        public bool IsSelected_eBayMotors { get; set; }

        public bool IsSelected_France { get; set; }

        public bool IsSelected_Germany { get; set; }

        public bool IsSelected_HongKong { get; set; }

        public bool IsSelected_India { get; set; }

        public bool IsSelected_Ireland { get; set; }

        public bool IsSelected_Italy { get; set; }

        public bool IsSelected_Malaysia { get; set; }

        public bool IsSelected_Netherlands { get; set; }

        public bool IsSelected_Philippines { get; set; }

        public bool IsSelected_Poland { get; set; }

        public bool IsSelected_Singapore { get; set; }

        public bool IsSelected_Spain { get; set; }

        public bool IsSelected_Switzerland { get; set; }

        public bool IsSelected_UK { get; set; }

        public bool IsSelected_US { get; set; }

        #endregion

        #region Methods

        internal void Save()
        {
            // Every checked flag appends its name plus a comma, always in this order, whatever
            // order the sites were stored in. For example, with Australia and UK checked the
            // string becomes "Australia,UK,", and the trailing comma is removed further down.
            string sitesSelected = string.Empty;
            if (this.IsSelected_Australia)
            {
                sitesSelected += SiteCodeType.Australia.ToString() + ",";
            }

            if (this.IsSelected_Austria)
            {
                sitesSelected += SiteCodeType.Austria.ToString() + ",";
            }

            if (this.IsSelected_BelgiumDutch)
            {
                sitesSelected += SiteCodeType.BelgiumDutch.ToString() + ",";
            }

            if (this.IsSelected_BelgiumFrench)
            {
                sitesSelected += SiteCodeType.BelgiumFrench.ToString() + ",";
            }

            if (this.IsSelected_Canada)
            {
                sitesSelected += SiteCodeType.Canada.ToString() + ",";
            }

            if (this.IsSelected_CanadaFrench)
            {
                sitesSelected += SiteCodeType.CanadaFrench.ToString() + ",";
            }

            if (this.IsSelected_eBayMotors)
            {
                sitesSelected += SiteCodeType.eBayMotors.ToString() + ",";
            }

            if (this.IsSelected_France)
            {
                sitesSelected += SiteCodeType.France.ToString() + ",";
            }

            if (this.IsSelected_Germany)
            {
                sitesSelected += SiteCodeType.Germany.ToString() + ",";
            }

            if (this.IsSelected_HongKong)
            {
                sitesSelected += SiteCodeType.HongKong.ToString() + ",";
            }

            if (this.IsSelected_India)
            {
                sitesSelected += SiteCodeType.India.ToString() + ",";
            }

            if (this.IsSelected_Ireland)
            {
                sitesSelected += SiteCodeType.Ireland.ToString() + ",";
            }

            if (this.IsSelected_Italy)
            {
                sitesSelected += SiteCodeType.Italy.ToString() + ",";
            }

            if (this.IsSelected_Malaysia)
            {
                sitesSelected += SiteCodeType.Malaysia.ToString() + ",";
            }

            if (this.IsSelected_Netherlands)
            {
                sitesSelected += SiteCodeType.Netherlands.ToString() + ",";
            }

            if (this.IsSelected_Philippines)
            {
                sitesSelected += SiteCodeType.Philippines.ToString() + ",";
            }

            if (this.IsSelected_Poland)
            {
                sitesSelected += SiteCodeType.Poland.ToString() + ",";
            }

            if (this.IsSelected_Singapore)
            {
                sitesSelected += SiteCodeType.Singapore.ToString() + ",";
            }

            if (this.IsSelected_Spain)
            {
                sitesSelected += SiteCodeType.Spain.ToString() + ",";
            }

            if (this.IsSelected_Switzerland)
            {
                sitesSelected += SiteCodeType.Switzerland.ToString() + ",";
            }

            if (this.IsSelected_UK)
            {
                sitesSelected += SiteCodeType.UK.ToString() + ",";
            }

            if (this.IsSelected_US)
            {
                sitesSelected += SiteCodeType.US.ToString() + ",";
            }

            // An empty string means no flag was set. The method reports an error and returns
            // without writing, so the stored setting keeps its earlier value.
            if (string.IsNullOrWhiteSpace(sitesSelected))
            {
                this.Message = new ErrorMessageType("At least one site must be selected.");
                return;
            }

            // Drops the single trailing comma, so "Australia,UK," becomes "Australia,UK". The
            // check above guarantees the string is not empty here, so Length - 1 is at least 0.
            sitesSelected = sitesSelected.Remove(sitesSelected.Length - 1);

            // The value is stored under SettingNameEnum.SelectedSites as the joined site names
            // with no spaces.
            SettingsDOType settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.SelectedSites;
            settingsDO.SettingValue = sitesSelected;

            MySqlResponseType sqlResponse = DbManager.SaveSettings(settingsDO);

            // On failure only the first error is shown. No event is sent and setup mode is left
            // unchanged, so the user can retry.
            if (sqlResponse.HasErrors())
            {
                this.Message = new ErrorMessageType(sqlResponse.GetFirstErrorMessage);
            }
            else
            {
                // Notifies EventBus listeners only after the database write has succeeded, so they
                // never react to a choice that was not saved.
                this.FireEventListOfSitesChanged();

                //// Show Success message.
                this.Message = new InfoMessageType("Saved successfully");

                // In setup mode, this view is removed first and setup is then flagged as complete.
                // Outside setup, the view stays open and shows the success message.
                if (MainWindowViewModel.Instance.InSetupMode)
                {
                    RemoveViewModel(this);

                    LogManagerType.LogDebug(LogManager, "Setup successfully completed.");

                    MainWindowViewModel.Instance.SetupCompletedSuccessfully = true;
                }
            }
        }

        private void FireEventListOfSitesChanged()
        {
            // Sends a new, empty event object with this view model as the sender; the event itself
            // carries no site data.
            EventBus<ListOfSitesChangedEventObj>.Instance.SendMessage(this, new ListOfSitesChangedEventObj());
        }

        protected override void OnRequestClose(object args = null)
        {
            // The base close logic runs before the setup check.
            base.OnRequestClose(args);

            // The null check lets this close path run even when no MainWindowViewModel instance
            // exists. In setup mode, closing without saving ends the application, since the
            // existing comment notes that the main window is hidden.
            if (MainWindowViewModel.Instance != null && MainWindowViewModel.Instance.InSetupMode)
            {
                //// Need to fire shutdown as this window was instantiated during initial Sites Configuration & hence Main Window is in Hidden state.
                MainWindowViewModel.Instance.Shutdown();
            }
        }
        #endregion
    }
}
