/*
 * View model for the item specifics section: passes true to the shared base and sets its header.
 */
using Common;
using Main.Helper;
using System.Windows;

namespace Main.ViewModel
{
    public class ItemSpecificsViewModel : ItemSpecificsAndVariationsViewModelBase
    {
        public ItemSpecificsViewModel(BaseViewModel owner)
            : base(owner, true)
        {
            this.Header = "Item Specifics";
        }
    }
}
