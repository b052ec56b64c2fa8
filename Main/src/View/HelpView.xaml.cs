using System;
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
	public partial class HelpView : UserControl
	{
		public HelpView()
		{
			InitializeComponent();
		}

		private void UserControl_DataContextChanged_1(object sender, DependencyPropertyChangedEventArgs e)
		{
			// if the DataContext is not the view model, return
			if (this.DataContext as HelpViewModel == null) return;

			string currentFolder = Environment.CurrentDirectory;
			// HelpPath is resolved against the process working directory, not the executable's
			// folder, so a changed working directory points the browser elsewhere.
			Uri destination = new Uri(currentFolder + "/" + ((this.DataContext as HelpViewModel).HelpPath));

			try
			{
				HelpWebBrowser.Navigate(destination);
			}
			catch (Exception)
			{
			}
		}

	}// end of class
}// end of namespace
