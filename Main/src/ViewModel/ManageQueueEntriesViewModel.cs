/*
 * Backs a screen that lists queue entries filtered by a chosen status and lets the user pause or
 * continue the shared QueueProcessor singleton or re-queue a selected entry. The constructor fills
 * the status choices, defaults the filter to Ready, and then starts a BackgroundWorker. That
 * worker's loop reloads the entries and the processor status once a minute until Cleanup signals
 * _shutdownEvent. Each command is created the first time its property is read. The pause and
 * continue commands check the processor's state and the session's role every time they are
 * evaluated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Data;
using System.ComponentModel;
using System.Threading;

using Main;
using Main.DataObject;
using Main.Helper;

using Common;

namespace Main.ViewModel
{
	public class ManageQueueEntriesViewModel : BaseViewModel
	{
		// Refresh every 60 seconds = 1 minute
		private static int REFRESH_FREQUENCY_IN_MS = 60000;
		private RelayCommand _getQueueProcessorStatusCommand;
		private RelayCommand _continueQueueProcessorCommand;
		private RelayCommand _pauseQueueProcessorCommand;
		private RelayCommand _refreshQueueEntriesCommand;
		private RelayCommand _runSelectedQueueEntryCommand;

		public RelayCommand GetQueueProcessorStatusCommand
		{
			get
			{
				// Built once and cached, so every binding shares the same command instance; this
				// command has no can-execute check.
				if (_getQueueProcessorStatusCommand == null)
					_getQueueProcessorStatusCommand = new RelayCommand(
						param => this.GetQueueProcessorStatus()
					);
				return _getQueueProcessorStatusCommand;
			}
		}

		public RelayCommand ContinueQueueProcessorCommand
		{
			get
			{
				if (_continueQueueProcessorCommand == null)
					_continueQueueProcessorCommand = new RelayCommand(
						p => this.ContinueQueueProcessor(),
						p => this.CanContinueQueueProcessor()
					);
				return _continueQueueProcessorCommand;
			}
		}

		public RelayCommand PauseQueueProcessorCommand
		{
			get
			{
				if (_pauseQueueProcessorCommand == null)
					_pauseQueueProcessorCommand = new RelayCommand(
						p => this.PauseQueueProcessor(),
						p => this.CanPauseQueueProcessor()
					);
				return _pauseQueueProcessorCommand;
			}
		}

		public RelayCommand RefreshQueueEntriesCommand
		{
			get
			{
				if (_refreshQueueEntriesCommand == null)
					_refreshQueueEntriesCommand = new RelayCommand(
						param => this.RefreshQueueEntries()
					);
				return _refreshQueueEntriesCommand;
			}
		}

		public RelayCommand RunSelectedQueueEntryCommand
		{
			get
			{
				if (_runSelectedQueueEntryCommand == null)
					_runSelectedQueueEntryCommand = new RelayCommand(
						param => this.RunSelectedQueueEntry()
					);
				return _runSelectedQueueEntryCommand;
			}
		}


        /// <summary>
        /// Reads straight through to the singleton, so the screen only shows a new value when
        /// GetQueueProcessorStatus raises the change notification for this name.
        /// </summary>
        public string QueueProcessorStatus { get { return QueueProcessor.GetInstance().QueueProcessorStatus; } }


		private DataView _queueDataTable;
		public DataView QueueDataTable
		{
			get { return _queueDataTable; }
			private set { SetNotifyingProperty(() => this.QueueDataTable, ref _queueDataTable, value); }
		}

		private DataRowView _selectedQueueEntry;
		public DataRowView SelectedQueueEntry
		{
			get
			{
				return _selectedQueueEntry;
			}
			set
			{
				if (_selectedQueueEntry == value)
				{
					return;
				}
				_selectedQueueEntry = value;
				this.OnPropertyChanged("SelectedQueueEntry");
			}
		}

		public MyObservableCollection<string> AvailableCurrentStatuses
        {
			get;
			private set;
		}

		/// <summary>
		/// Holds an enum name as text; RefreshQueueEntries parses it back with a case-sensitive
		/// Enum.Parse, so it must match a CurrentStatusCodeType name exactly.
		/// </summary>
		public string SelectedCurrentStatus
        {
			get;
			set;
		}

		/// <summary>
		/// Runs bwRefresher_DoWork for the life of the view model; no completion or progress
		/// handlers are attached.
		/// </summary>
		BackgroundWorker bwRefresher;

		//Signal used to tell the monitoring thread to stop.
		private ManualResetEvent _shutdownEvent = new ManualResetEvent(false);

		public ManageQueueEntriesViewModel(BaseViewModel owner)
			: base(owner)
		{

			this.Header = "Manage Queue Entries";
            this.AvailableCurrentStatuses = new MyObservableCollection<string>()
			{
				CurrentStatusCodeType.Completed.ToString(),
				CurrentStatusCodeType.InProgress.ToString(),
				CurrentStatusCodeType.Ready.ToString()
			};
			this.SelectedCurrentStatus = CurrentStatusCodeType.Ready.ToString();

				bwRefresher = new BackgroundWorker();
			bwRefresher.DoWork += new DoWorkEventHandler(bwRefresher_DoWork);
			// Starting the worker here means the first load runs right after construction, on the
			// worker thread, without waiting for a command.
			bwRefresher.RunWorkerAsync();
		}

		//Continuous refresher.
		private void bwRefresher_DoWork(object sender, DoWorkEventArgs e)
		{
			// Each pass reloads entries and then status; the loop exits only through the shutdown
			// check below, since the catch swallows every failure.
			while (true)
			{
				try
				{
					this.RefreshQueueEntries();
					this.GetQueueProcessorStatus();
				}
				catch (Exception)
				{
					// A failed pass is skipped; the next pass tries again.
				}

				// wait up to 1 min. If Shutdown is signalled, return 
				// (which will terminate the thread). If Shutdown is not signalled and 
				// the timeout interval (1 minute) has elapsed, returns false.
				if (_shutdownEvent.WaitOne(REFRESH_FREQUENCY_IN_MS))
				{
					return;
				}
			}
		}

		public override void Cleanup()
		{
			base.Cleanup();
			// Setting the manual-reset event wakes the refresher from its wait at once rather than
			// after the rest of the minute, and it stays set, so any later wait also returns true.
			_shutdownEvent.Set();
		}

		private void GetQueueProcessorStatus()
		{
            // The processor recomputes its status before the property is announced, so bindings
            // read the fresh value.
            QueueProcessor.GetInstance().UpdateQueueProcessorStatus();
			this.OnPropertyChanged("QueueProcessorStatus");
		}
		private bool CanContinueQueueProcessor()
        {
            // All five conditions must hold, and only the IsPaused test differs from
            // CanPauseQueueProcessor, so at most one of the two commands is enabled at a time.
            if (QueueProcessor.GetInstance().HasStarted &&
                !QueueProcessor.GetInstance().IsStopped() &&
                !QueueProcessor.GetInstance().HasPendingStopRequest &&
                QueueProcessor.GetInstance().IsPaused &&
                DbManager.IsInQueueProcessorRole(SessionID))
            {
                return true;
            }
            else
            {
                return false;
            }
		}
		private void ContinueQueueProcessor()
        {
            QueueProcessor.GetInstance().ContinueProcessor();
			// Re-reads the status right away so the screen reflects the change without waiting for
			// the next refresher pass.
			this.GetQueueProcessorStatus();
		}
		private bool CanPauseQueueProcessor()
        {
            if (QueueProcessor.GetInstance().HasStarted &&
                !QueueProcessor.GetInstance().IsStopped() &&
                !QueueProcessor.GetInstance().HasPendingStopRequest &&
                !QueueProcessor.GetInstance().IsPaused &&
                DbManager.IsInQueueProcessorRole(SessionID))
            {
                return true;
            }
            else
            {
                return false;
            }
		}
		private void PauseQueueProcessor()
        {
            QueueProcessor.GetInstance().PauseProcessor();
			this.GetQueueProcessorStatus();
		}
		/// <summary>
		/// Parses the selected status text, loads all entries with that status and replaces
		/// QueueDataTable with a view over the new table; text that is not a member name makes
		/// Enum.Parse throw, which the refresher loop swallows.
		/// </summary>
		internal void RefreshQueueEntries()
		{
            // get all queue entries
            CurrentStatusCodeType selectedStatus = (CurrentStatusCodeType)Enum.Parse(typeof(CurrentStatusCodeType), this.SelectedCurrentStatus);
            DataTable dtQueueEntries = DbManager.GetAllQueueEntries(selectedStatus);
            // Assigning a new view, rather than editing the old one, is what lets the property
            // setter raise a change notification.
            this.QueueDataTable = dtQueueEntries.AsDataView();
		}

		private void RunSelectedQueueEntry()
		{
			// With no selected row, or a row that cannot be turned into an entry, the method
			// returns silently and leaves Message untouched.
			if (this.SelectedQueueEntry == null)
			{
				return;
			}

			QueueEntryDOType selectedEntry = DbManager.CreateQueueEntryDO(this.SelectedQueueEntry.Row);
			if (selectedEntry == null)
			{
				return;
			}

			// The copy is scheduled for now with a zero retry count; the selected entry itself is
			// not modified here.
			QueueEntryDOType newQueueEntry = QueueEntryDOType.CreateFrom(selectedEntry);
			newQueueEntry.ScheduledTime = DateTime.Now;
			newQueueEntry.RetryCount = 0;

			if (!DbManager.InsertQueueEntry(newQueueEntry))
			{
				this.Message = new ErrorMessageType("An error occurred while creating a new entry into the Queue.");
			}
            else
            {
                this.Message = new InfoMessageType("Task successfully added to the system Queue. The task will execute as soon as possible.");
            }
		}
	}
}
