using System.Windows.Controls;

namespace Main.View
{
	public partial class InstallServicePacksView : UserControl
	{
		/// <summary>
		/// The code-behind only loads the XAML, and it has no handlers.
		/// </summary>
		public InstallServicePacksView()
		{
			InitializeComponent();
		}
	}// end of class
}// end of namespace
