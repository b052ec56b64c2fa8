using System.Windows.Controls;

namespace Main.View
{
	public partial class IsFirstComputerView : UserControl
	{
		public IsFirstComputerView()
		{
			InitializeComponent();
		}
	}// end of class
}// end of namespace
