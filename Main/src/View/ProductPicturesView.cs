using System;
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;
using Microsoft.Win32;

namespace Main.View
{
	/// <summary>
	/// Interaction logic for ProductPicturesView.xaml
	/// </summary>
	public partial class ProductPicturesView : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ProductPicturesView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Event raised when the add image button is clicked.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		private void AddImage_Click( object sender, RoutedEventArgs e )
		{

		}


		/// <summary>
		/// Event raised when a picture button is clicked.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		private void PictureButton_Click( object sender, RoutedEventArgs e )
		{

		}

		/// <summary>
		/// Event raised when a dragged item is dropped on the control.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		private void Button_Drop( object sender, DragEventArgs e )
		{

		}

		/// <summary>
		/// Every slot button in both rows shares this handler; the slot clicked is not used.
		/// </summary>
		private void AddPicturesCommand( object sender, RoutedEventArgs e )
		{
			AddImage();
		}

		private void AddImage()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.DefaultExt = ".jpeg";
			dlg.Filter = "Image files (.jpg, .jpeg, .bmp, .png)|*.jpg;*.jpeg;*.bmp;*.png";
			// FileNames then holds every picked path; a cancelled dialog adds nothing.
			dlg.Multiselect = true;

			// Display OpenFileDialog by calling ShowDialog method
			bool? result = dlg.ShowDialog();

			// Add the selected files to the product pictures
			if( result == true )
			{
				( DataContext as ProductPicturesViewModel ).AddImages( dlg.FileNames );
			}
		}

		private void RemovePicture_Click( object sender, RoutedEventArgs e )
		{
			// Returns without removing anything when the click did not come from the menu on a
			// slot button.
			MenuItem menuItem = e.OriginalSource as MenuItem;
			if( menuItem == null )
				return;

			ContextMenu contextMenu = menuItem.Parent as ContextMenu;
			if( contextMenu == null )
				return;

			// The shared menu serves twelve slot buttons; PlacementTarget is the one it opened on,
			// and its Tag, "0" to "11", is the slot index.
			Button itemButton = contextMenu.PlacementTarget as Button;
			if( itemButton == null )
				return;

			e.Handled = true;

			( DataContext as ProductPicturesViewModel ).RemovePicture( Convert.ToInt32( itemButton.Tag ) );
		}
	}
}
