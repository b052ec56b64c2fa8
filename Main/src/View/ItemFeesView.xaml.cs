using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Common;

namespace Main.View
{
	public partial class ItemFeesView : UserControl
	{
		/// <summary>
		/// Grid exports for item fees, following the same steps as the inventory exports.
		/// </summary>
		public ItemFeesView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Order matters: message, path, export, open, message. Nothing is caught, so a failed
		/// export or open leaves the stand-by message showing.
		/// </summary>
		private void MenuItemExportAsCSV_Click(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, we can do nothing
			if (this.DataContext as ViewModel.ItemFeesViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.ItemFeesViewModel vm = this.DataContext as ViewModel.ItemFeesViewModel;
			vm.Message = new InfoMessageType("Exporting data as CSV. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			// The file goes to a WonderLister folder under the user profile, and each CSV export
			// reuses this path.
			String filename = Path.Combine(appDataPath, "WonderLister\\ItemFees.csv");

			// export the CSV file
			GridUtil.ExportGridAsCSV(dgItemFees, filename);

			// open the file with its default application
			Process.Start(filename);

			// notify the user
			vm.Message = new InfoMessageType(string.Format("CSV file created as {0}", filename));
		}

		/// <summary>
		/// Same steps as the CSV export, with only the extension and export call changed.
		/// </summary>
		private void MenuItemExportAsHTML_Click(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, we can do nothing
			if (this.DataContext as ViewModel.ItemFeesViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.ItemFeesViewModel vm = this.DataContext as ViewModel.ItemFeesViewModel;
			vm.Message = new InfoMessageType("Exporting data as HTML. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			String filename = Path.Combine(appDataPath, "WonderLister\\ItemFees.html");

			// export the HTML file
			GridUtil.ExportGridAsHTML(dgItemFees, filename);

			// open the file with its default application
			Process.Start(filename);

			// notify the user
			vm.Message = new InfoMessageType(string.Format("HTML file created as {0}", filename));
		}

		/// <summary>
		/// Same steps as the CSV export, writing RTF instead.
		/// </summary>
		private void MenuItemExportAsRTF_Click(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, we can do nothing
			if (this.DataContext as ViewModel.ItemFeesViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.ItemFeesViewModel vm = this.DataContext as ViewModel.ItemFeesViewModel;
			vm.Message = new InfoMessageType("Exporting data as RTF. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			String filename = Path.Combine(appDataPath, "WonderLister\\ItemFees.rtf");

			// export the RTF file
			GridUtil.ExportGridAsRTF(dgItemFees, filename);

			// open the file with its default application
			Process.Start(filename);

			// notify the user
			vm.Message = new InfoMessageType(string.Format("RTF file created as {0}", filename));
		}

		/// <summary>
		/// Only the PDF export passes a title, here "Item Fees".
		/// </summary>
		private void MenuItemExportAsPDF_Click(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, we can do nothing
			if (this.DataContext as ViewModel.ItemFeesViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.ItemFeesViewModel vm = this.DataContext as ViewModel.ItemFeesViewModel;
			vm.Message = new InfoMessageType("Exporting data as PDF. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			// Each PDF export reuses this fixed path under the user profile.
			String filename = Path.Combine(appDataPath, "WonderLister\\ItemFees.pdf");

			// export the PDF file
			GridUtil.ExportGridAsPDF(dgItemFees, filename, "Item Fees");

			// open the file with its default application
			Process.Start(filename);

			// notify the user
			vm.Message = new InfoMessageType(string.Format("PDF file created as {0}", filename));
		}

	}// end of class
}// end of namespace
