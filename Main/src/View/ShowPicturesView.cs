/*
 * Code-behind for a picture-listing control that turns list, grid and button events into calls on
 * the ShowPicturesViewModel held in DataContext. Selection changes in either the list box or the
 * data grid build a new collection of PictureDOType items and assign it to the view model's
 * SelectedPictures. The bulk directory button later reads that same property. Title edits and
 * committed row edits pass the changed picture to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.DataObject;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ShowPicturesView.xaml
    /// </summary>
    public partial class ShowPicturesView : UserControl
    {
        public ShowPicturesView()
        {
            InitializeComponent();
        }

        private void lbPictures_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (DataContext == null) return;

            MyObservableCollection<PictureDOType> selectedPictures = null;
            // Dispatcher.Invoke runs the delegate synchronously on the UI thread, so
            // selectedPictures is filled before it is assigned below.
            Application.Current.Dispatcher.Invoke(delegate 
                { 
                    selectedPictures = new MyObservableCollection<PictureDOType>();
                    foreach (PictureDOType item in lbPictures.SelectedItems)
                    {
                        selectedPictures.Add(item);
                    }
            } );

            (DataContext as ShowPicturesViewModel).SelectedPictures = selectedPictures;
        }

        private void OnTitleLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            if (!(e.OriginalSource is TextBox))
                return;

            TextBox changedTitle = e.OriginalSource as TextBox;

            // A TextBox whose DataContext is not a picture takes focus back, and the event is
            // marked handled.
            if ((changedTitle.DataContext as PictureDOType) == null)
            {
                changedTitle.Focus();
                e.Handled = true;
                return;
            }

            PictureDOType changedPic = changedTitle.DataContext as PictureDOType;

            // An unchanged title sends no update. A null title always counts as changed, so a null
            // title with empty text still calls UpdateTitle.
            if (changedPic.PictureTitle!=null && changedPic.PictureTitle.Equals(changedTitle.Text))
            {
                e.Handled = true;
                return;
            }
            changedPic.PictureTitle = changedTitle.Text;
            (DataContext as ShowPicturesViewModel).UpdateTitle(changedPic);
            e.Handled = true;
        }

        private void DataGrid_RowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            if ((DataContext as ShowPicturesViewModel) == null) return;
            // A cancelled edit saves nothing. For a committed edit, a row item that is not a
            // PictureDOType reaches SaveChangesToPicture as null.
            if (e.EditAction == System.Windows.Controls.DataGridEditAction.Cancel) return;
            PictureDOType editedRow = e.Row.Item as PictureDOType;

            (DataContext as ShowPicturesViewModel).SaveChangesToPicture(editedRow);
        }

        private void DataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if ((DataContext as ShowPicturesViewModel)==null) return;

            if ((sender as DataGrid)==null)
            {
                return;
            }
            DataGrid dg = sender as DataGrid;
            // An empty selection yields an empty collection rather than null. Any item that is not
            // a picture is added as null.
            MyObservableCollection<PictureDOType> selectedPictures = new MyObservableCollection<PictureDOType>();
            if (dg.SelectedItems != null && dg.SelectedItems.Count > 0)
            {
                foreach (object item in dg.SelectedItems)
                {
                    selectedPictures.Add(item as PictureDOType);
                }
            }
            (DataContext as ShowPicturesViewModel).SelectedPictures = selectedPictures;
        }

        private void btnBulkReviseDirectoryOfSelectedPictures_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((DataContext as ShowPicturesViewModel)==null) return;
            ShowPicturesViewModel thisModel = DataContext as ShowPicturesViewModel;
            // With nothing selected, an error message is set on the view model and no dialog
            // opens.
            if (thisModel.SelectedPictures == null || thisModel.SelectedPictures.Count == 0)
            {
                (DataContext as ShowPicturesViewModel).Message = new ErrorMessageType("At least one picture must be selected.");
                return;
            }
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.Description = "Select new directory for pictures";
            fbd.ShowNewFolderButton = true;
            System.Windows.Forms.DialogResult result = fbd.ShowDialog();
            // Cancelling the dialog or choosing a blank path leaves every picture's directory
            // unchanged.
            if (result != System.Windows.Forms.DialogResult.OK || string.IsNullOrWhiteSpace(fbd.SelectedPath))
            {
                return;
            }
            string newDirectory = fbd.SelectedPath;
            (DataContext as ShowPicturesViewModel).ReviseDirectoryOfSelectedPictures(newDirectory);
        }
    }
}
