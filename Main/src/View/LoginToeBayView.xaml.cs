using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows;
using Main.ViewModel;
using Common;
using System.Windows.Threading;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for LoginToeBayView.xaml
    /// </summary>
    public partial class LoginToeBayView : UserControl
    {
        /// <summary>
        /// Constructor for Login to eBay View
        /// </summary>
        public LoginToeBayView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Navigate to Sign-in URL when new view model is set
        /// </summary>
        private void ContentControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This view only navigates once a LoginToeBayViewModel is set. With any other
            // DataContext, the browser stays where it is.
            if ((this.DataContext as LoginToeBayViewModel) == null)
            {
                LogManagerType.LogDebug(BaseViewModel.LogManager, "LoginToeBayView -> DataContext is null");
                return;
            }

            // A blank or whitespace sign-in URL skips navigation, so the browser page is left
            // unchanged.
            if (String.IsNullOrWhiteSpace((this.DataContext as LoginToeBayViewModel).EbaySignInURL))
            {
                LogManagerType.LogDebug(BaseViewModel.LogManager, "LoginToeBayView -> EbaySignInURL is null");
                return;
            }

            LogManagerType.LogDebug(BaseViewModel.LogManager, "LoginToeBayView -> Navigating to: "+(this.DataContext as LoginToeBayViewModel).EbaySignInURL);
            webBrowser.Navigate((this.DataContext as LoginToeBayViewModel).EbaySignInURL);
        }

        /// <summary>
        /// When Web Browser newly get navigated
        /// Just to check of the Login was successful then show the Next button
        /// </summary>
        private void webBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // A navigation with no Uri has nothing to match against the success marker.
            if (e.Uri == null)
                return;

            LogManagerType.LogDebug(BaseViewModel.LogManager, "LoginToeBayView -> Navigating to: " + e.Uri.AbsoluteUri);

            // If login is successful then fetch and save API Token and ask the user whether to add another account or go on
            if (e.Uri.AbsoluteUri.Contains("isAuthSuccessful=true"))
            {
                // The marker is matched anywhere in the full URL. If the token fetch fails, both
                // buttons stay disabled as set in the XAML.
                LoginToeBayViewModel objLoginToeBayViewModel = (this.DataContext as LoginToeBayViewModel);
                LogManagerType.LogDebug(BaseViewModel.LogManager, "LoginToeBayView -> Fetching API token through ViewModel");
                if (objLoginToeBayViewModel.FetchAndSaveAPIToken())
                {
                    LogManagerType.LogDebug(BaseViewModel.LogManager, "LoginToeBayView -> Fetching API token through ViewModel succeeded");
                    // Both buttons are enabled only after a token was saved.
                    this.BtnNext.IsEnabled = true;
                    this.BtnAddAnother.IsEnabled = true;
                    // The dialog is modal, so a command runs only after the user answers. Yes adds
                    // another account and No moves on via NextCommand.
                    if (MessageBox.Show("Do you have another account to add?", "Add eBay Seller Account", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        objLoginToeBayViewModel.AddAnotherAccountCommand.Execute(null);
                    }
                    else
                    {
                        objLoginToeBayViewModel.NextCommand.Execute(null);
                    }
                }
                else
                {
                    LogManagerType.LogDebug(BaseViewModel.LogManager, "LoginToeBayView -> Fetching API token through ViewModel failed");
                }
            }
        }
    }
}
