/*
 * Holds the progress of one import as properties that each raise a change notification through
 * SetNotifyingProperty, so a bound view follows the counts as the importer raises them.
 */
using System;

namespace Main.ViewModel.ImportFromJalrerix
{
    /// <summary>
    /// Progress of one import step: how many rows there are, and how many were imported, skipped
    /// or failed so far.
    /// </summary>
    public class ShowStatusOfImportFromJalrerixViewModel : BaseViewModel
    {
        private string _importTitle;
        private DateTime _startTime;
        private int _nbrToImport;
        private int _nbrImportedSuccessfully;
        private int _nbrSkipped;
        private int _nbrInError;
        private bool _importEnded;

        /// <summary>
        /// The owner must be an importer view model, and this object has no header or commands of
        /// its own.
        /// </summary>
        public ShowStatusOfImportFromJalrerixViewModel(BTImporterViewModel owner)
            : base(owner)
        {
        }

        public string ImportTitle
        {
            get { return _importTitle; }
            set { SetNotifyingProperty(() => ImportTitle, ref _importTitle, value); }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { SetNotifyingProperty(() => StartTime, ref _startTime, value); }
        }

        /// <summary>
        /// This is the number of source rows the import will go through; the imported, skipped and
        /// failed counts are measured against it.
        /// </summary>
        public int NbrToImport
        {
            get { return _nbrToImport; }
            set { SetNotifyingProperty(() => NbrToImport, ref _nbrToImport, value); }
        }

        public int NbrImportedSuccessfully
        {
            get { return _nbrImportedSuccessfully; }
            set { SetNotifyingProperty(() => NbrImportedSuccessfully, ref _nbrImportedSuccessfully, value); }
        }

        public int NbrSkipped
        {
            get { return _nbrSkipped; }
            set { SetNotifyingProperty(() => NbrSkipped, ref _nbrSkipped, value); }
        }

        public int NbrInError
        {
            get { return _nbrInError; }
            set { SetNotifyingProperty(() => NbrInError, ref _nbrInError, value); }
        }

        /// <summary>
        /// Marks the end of an import. Until it is set, the counts are partial.
        /// </summary>
        public bool ImportEnded
        {
            get { return _importEnded; }
            set { SetNotifyingProperty(() => ImportEnded, ref _importEnded, value); }
        }
    }
}
