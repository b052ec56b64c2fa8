/*
 * Receives unhandled exceptions through a single shared instance and routes each one to
 * HandleException. That method moves the work onto the WPF dispatcher thread when an application
 * object exists. There the exception may be shown to the user, is saved through DbManager and
 * logged through LogManager, and is then reported to customer support according to a stored
 * option. DbManager and LogManager are public static fields that must be assigned before they take
 * effect. While DbManager is null, both saving and reporting are skipped.
 */
using Main.DatabaseManager;
using Main.ViewModel;
using System;
using System.Windows;
using Common;

namespace Main.Helper
{
    public class WLExceptionHandler
    {
        private static WLExceptionHandler _wlExceptionHandler = new WLExceptionHandler();

        public static BaseDatabaseManagerType DbManager;
        public static LogManagerType LogManager;
        /// <summary>
        /// Set for the duration of one handling pass. An unhandled exception raised during that
        /// pass is dropped instead of being handled recursively.
        /// </summary>
        private bool _inExceptionHandler = false;

        public static WLExceptionHandler GetInstance()
        {
            return _wlExceptionHandler;
        }

        internal void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            if (_inExceptionHandler)
            {
                return;
            }

            _inExceptionHandler = true;
            
            try
            {
                // The "as" cast turns an ExceptionObject that is not an Exception into null.
                HandleException(e.ExceptionObject as Exception, MainWindowViewModel.Instance);
            }
            finally
            {
                _inExceptionHandler = false;
            }
        }

        public static bool HandleException(Exception exception, IProgressMessageHandler _progressMessageHandler)
        {
            // With no WPF application object, the exception is handled on the calling thread.
            // Otherwise Dispatcher.Invoke blocks the caller until the UI thread has finished
            // handling it.
            if (Application.Current == null)
            {
                HandleExceptionInCurrentThread(exception, _progressMessageHandler);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(
                delegate
                {
                    HandleExceptionInCurrentThread(exception, _progressMessageHandler);
                });
            }

            // Returns true in every case, whether or not any handling step succeeded.
            return true;
        }

        private static void HandleExceptionInCurrentThread(Exception exception, IProgressMessageHandler _progressMessageHandler)
        {
            try
            {
                if (_progressMessageHandler != null)
                {
                    // The message is shown only when one of three conditions holds. For example,
                    // with debug mode off, the message "Authentication failed for user" still
                    // produces a visible error, but an ordinary failure is handled silently.
                    bool showCustomerExMsg = false;

                    if (MainWindowViewModel.Instance.IsDebugModeEnabled)
                    {
                        showCustomerExMsg = true;
                    }

                    // Matches on the message text, not on the exception's type.
                    if (exception.Message.Contains("OutOfMemoryException"))
                    {
                        showCustomerExMsg = true;
                    }

                    if (exception.Message.Contains("Auth token") ||
                        exception.Message.Contains("Authentication failed"))
                    {
                        showCustomerExMsg = true;
                    }

                    if (showCustomerExMsg == true)
                    {
                        _progressMessageHandler.ShowProgressMessage(new ErrorMessageType(
                            "An unexpected error occurred. Message: " + exception.Message));
                    }
                }

                if (DbManager != null)
                {
                    DbManager.SaveException(exception);
                }

                LogManagerType.LogException(LogManager, exception);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when displaying, saving or logging threw, because those exceptions are
                // caught and discarded above. The report preference is read from the database and
                // sent along with the current customer user id.
                if (DbManager != null)
                {
                    SendErrorReportsToCSEnum sendErrorsToCustomerSupport =
                        DbManager.GetSendErrorReportsToCSOption();

                    CustomerSupportManager.SendExceptionReport(
                        MainWindowViewModel.Instance.CustomerUserId,
                        exception,
                        sendErrorsToCustomerSupport);
                }
            }
        }

        /// <summary>
        /// Shows a fixed prompt asking the user to re-authenticate their seller account. Does
        /// nothing when no handler is supplied.
        /// </summary>
        private static void HandleInvalidAuthToken(IProgressMessageHandler _progressMessageHandler)
        {
            if (_progressMessageHandler != null)
            {
                _progressMessageHandler.ShowProgressMessage(new ErrorMessageType(
                    "An error occurred indicating that you need to re-authenticate your eBay Seller account."));
            }
        }
    }
}
