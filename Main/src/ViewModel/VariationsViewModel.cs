/*
 * Specializes the shared item-specifics and variations base, passing false to its constructor and
 * setting the header to Variations.
 */
using Common;
using Main.Helper;
using Main.View;
using Microsoft.Win32;
using eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
    public class VariationsViewModel: ItemSpecificsAndVariationsViewModelBase
    {

        public VariationsViewModel(BaseViewModel owner)
            : base(owner, false)
        {
            Header = "Variations";
        }
    }
}
