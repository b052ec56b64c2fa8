using System.Windows.Controls;

namespace Main.View
{
	public partial class HTMLHelpFilesGeneratorView : UserControl
	{
		/// <summary>
		/// The code-behind only loads the XAML, and it has no handlers.
		/// </summary>
		public HTMLHelpFilesGeneratorView()
		{
			InitializeComponent();
		}
	}// end of class
}// end of namespace
