using System.Windows.Controls;

namespace Main.View
{
	public partial class InstallSQLServerView : UserControl
	{
		/// <summary>
		/// The code-behind only loads the XAML, and it has no handlers.
		/// </summary>
		public InstallSQLServerView()
		{
			InitializeComponent();
		}
	}// end of class
}// end of namespace
