using System;
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = MainWindowViewModel.Instance;
        }

        /// <summary>
        /// Opens the screen whose view model type the menu item carries in its Tag.
        /// </summary>
        private void OpenScreen_Click(object sender, RoutedEventArgs e)
        {
            BaseViewModel.AddViewModel((BaseViewModel)Activator.CreateInstance((Type)((MenuItem)sender).Tag, MainWindowViewModel.Instance));
        }
    }
}
