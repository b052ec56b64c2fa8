/*
 * At startup, hooks the unhandled-exception handler, starts the main view model, then shows the
 * window. At exit, stops the queue processor and then closes whichever log managers were created.
 */
using System;
using System.Windows;
using Main.Helper;
using Main.ViewModel;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Main.Tests")]

namespace Main
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The handler is hooked before Start, so exceptions thrown while starting also reach
            // it.
            AppDomain.CurrentDomain.UnhandledException += WLExceptionHandler.GetInstance().OnUnhandledException;

            MainWindowViewModel.Instance.Start();
            new MainWindow().Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            QueueProcessor.GetInstance().Stop();
            if (BaseViewModel.LogManager != null)
            {
                BaseViewModel.LogManager.Close();
            }
            if (BaseViewModel.SetupLogManager != null)
            {
                BaseViewModel.SetupLogManager.Close();
            }
            base.OnExit(e);
        }
    }
}
