/*
 * Code-behind passing the typed password to the view model's SQL database connection.
 */
using Main.ViewModel.ImportFromJalrerix;using System.Windows;
using System.Windows.Controls;

namespace Main.View.ImportFromJalrerix
{
	public partial class ImportFromJalrerixView : UserControl
	{
		public ImportFromJalrerixView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A tunnelling preview event, so this runs before the combo box handles the press.
		/// </summary>
		private void cmbDatabaseNames_PreviewMouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ImportFromJalrerixViewModel vm = this.DataContext as ImportFromJalrerixViewModel;
			vm.ConnectToJalrerixSQLDatabase(txtPassword.Password);
		}
	}
}
