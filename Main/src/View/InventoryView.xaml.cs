using Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;

namespace Main.View
{
	public partial class InventoryView : UserControl
	{
		public InventoryView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds the view model's list from scratch on each change, so it holds the grid's whole
		/// current selection rather than only this event's added or removed rows.
		/// </summary>
		private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// if the DataContext is not the view model, there's nothing to do
			if (this.DataContext as ViewModel.InventoryViewModel == null) return;

			// get the DataContext of this UserControl
			ViewModel.InventoryViewModel vm = this.DataContext as ViewModel.InventoryViewModel;

			// nullify the list of selected products
			vm.SelectedProducts = new List<DataObject.InventoryDO>();

			// for each product selected, add it to the view model
			foreach (object product in (sender as DataGrid).SelectedItems)
			{
				// Any selected item that is not an InventoryDO is added as a null entry.
				vm.SelectedProducts.Add(product as DataObject.InventoryDO);
			}
		}

		/// <summary>
		/// All four exports follow one order: status message, fixed file path, export, open with
		/// the associated application, then a final message. Nothing is caught, so if the export or
		/// Process.Start throws, the stand-by message stays shown.
		/// </summary>
		private void MenuItemExportAsCSV_Click(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, we can do nothing
			if (this.DataContext as ViewModel.InventoryViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.InventoryViewModel vm = this.DataContext as ViewModel.InventoryViewModel;
			vm.Message = new InfoMessageType("Exporting data as CSV. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			// The file lands in a WonderLister folder under the user profile, despite the variable
			// name. Every CSV export targets this same path.
			String filename = Path.Combine(appDataPath, "WonderLister\\Inventory.csv");

			// export the CSV file
			GridUtil.ExportGridAsCSV(dgInventory, filename);

			// open the file with its default application
			Process.Start(filename);

			// notify the user
			vm.Message = new InfoMessageType(string.Format("CSV file created as {0}", filename));
		}

		/// <summary>
		/// Same steps as the CSV export, with only the extension and the GridUtil call changed.
		/// </summary>
		private void MenuItemExportAsHTML_Click(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, we can do nothing
			if (this.DataContext as ViewModel.InventoryViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.InventoryViewModel vm = this.DataContext as ViewModel.InventoryViewModel;
			vm.Message = new InfoMessageType("Exporting data as HTML. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			// Every HTML export targets this same path.
			String filename = Path.Combine(appDataPath, "WonderLister\\Inventory.html");

			// export the HTML file
			GridUtil.ExportGridAsHTML(dgInventory, filename);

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
			if (this.DataContext as ViewModel.InventoryViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.InventoryViewModel vm = this.DataContext as ViewModel.InventoryViewModel;
			vm.Message = new InfoMessageType("Exporting data as RTF. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			// Every RTF export targets this same path.
			String filename = Path.Combine(appDataPath, "WonderLister\\Inventory.rtf");

			// export the RTF file
			GridUtil.ExportGridAsRTF(dgInventory, filename);

			// open the file with its default application
			Process.Start(filename);

			// notify the user
			vm.Message = new InfoMessageType(string.Format("RTF file created as {0}", filename));
		}

		/// <summary>
		/// Same steps as the other exports, except that the PDF call also takes a title string.
		/// </summary>
		private void MenuItemExportAsPDF_Click(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, we can do nothing
			if (this.DataContext as ViewModel.InventoryViewModel == null) return;

			// cast the DataContext to a view model
			ViewModel.InventoryViewModel vm = this.DataContext as ViewModel.InventoryViewModel;
			vm.Message = new InfoMessageType("Exporting data as PDF. Please stand by...");

			// create the path and filename
			String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			// Every PDF export targets this same path.
			String filename = Path.Combine(appDataPath, "WonderLister\\Inventory.pdf");

			// export the PDF file
			GridUtil.ExportGridAsPDF(dgInventory, filename, "Inventory Report");

			// open the file with its default application
			Process.Start(filename);

			// notify the user
			vm.Message = new InfoMessageType(string.Format("PDF file created as {0}", filename));
		}

	}// end of class
}// end of namespace
