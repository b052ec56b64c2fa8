using System.Windows.Controls;

namespace Main.View
{
	public partial class InstallSQLLocalDBView : UserControl
	{
		/// <summary>
		/// The code-behind only loads the XAML, and it has no handlers.
		/// </summary>
		public InstallSQLLocalDBView()
		{
			InitializeComponent();
		}
	}// end of class
}// end of namespace
