/*
 * Lets the user pick one file and stores its path in the view model's CSV filename.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
	public partial class ImportProductsFromCSVFileView : UserControl
	{
		public ImportProductsFromCSVFileView()
		{
			InitializeComponent();
		}

		private void btnBrowseFileClicked(object sender, RoutedEventArgs e)
		{
			OpenFileDialog fd = new OpenFileDialog();
			fd.DefaultExt = ".csv";
			fd.Filter = "Comma Separated Values (.csv)|*.csv|Text (*.txt)|*.txt|All files (*.*)|*.*";
			fd.Multiselect = false;

			// Only an explicit true means a file was confirmed; any other result leaves the stored
			// path unchanged.
			Nullable<bool> result = fd.ShowDialog();
			if (result == true)
			{
				(this.DataContext as ViewModel.ImportProductsFromCSVFileViewModel).CSVFilename = fd.FileName;
			}
		}
	}// end of class
}// end of namespace
