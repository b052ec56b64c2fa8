/*
 * Holds the read-only status of one listing for display. Initialize copies the columns of a
 * listing DataRow into properties whose private setters raise change notifications only when a
 * value really changes. ShowListingDetails turns the listing ID into a visibility string for the
 * view, and ViewItemCommand acts on the loaded ViewItemURL. Initialize is the only way to fill the
 * data, so until it is called with a row every property keeps its default and the details stay
 * collapsed.
 */
using Main.Helper;
using System;
using System.Data;
using System.Diagnostics;
using System.Windows;

namespace Main.ViewModel
{
  public class DisplayListingStatusViewModel : BaseViewModel
  {
    #region Private Members

    RelayCommand _viewItemCommand;

    private long _listingID;

    private string _itemID;

    private DateTime? _startTime;
    private DateTime? _endTime;

    private bool? _hasPublicMessages;
    private bool? _hasUnAnsweredQuestions;

    private string _relistedItemID;

    private string _viewItemURL;
    private bool? _adminEnded;
    private int? _bidCount;
    private string _listingStatus;
    private bool? _reserveMet;
    private bool? _secondChanceEligible;

    #endregion Private Members

    #region Commands

    /// <summary>
    /// Built on first read and reused afterwards; its enabled state comes from CanViewItem.
    /// </summary>
    public RelayCommand ViewItemCommand
    {
      get
      {
        if (_viewItemCommand == null)
          _viewItemCommand = new RelayCommand(p => this.ViewItem(), p => this.CanViewItem());
        return _viewItemCommand;
      }
    }

    #endregion Commands

    #region Public Properties

    /// <summary>
    /// Returned as the name of a Visibility value ("Visible" or "Collapsed") rather than the enum
    /// itself. A listing ID of 0 or below, which is the state before Initialize, keeps the details
    /// hidden. This property has no setter, so the ListingID setter raises its change notification.
    /// </summary>
    public string ShowListingDetails
    {
      get
      {
        if (ListingID > 0)
        {
          return Visibility.Visible.ToString();
        }
        return Visibility.Collapsed.ToString();
      }
    }
    public long ListingID
    {
      get => _listingID;
      private set
      {
        // Comparing before assigning keeps a repeated Initialize with the same row from raising
        // needless notifications; every setter below follows the same pattern.
        if (_listingID != value)
        {
          _listingID = value;
          OnPropertyChanged("ListingID");
          OnPropertyChanged("ShowListingDetails");
        }
      }
    }

    public string ItemID
    {
      get => _itemID;
      private set
      {
        if (_itemID != value)
        {
          _itemID = value;
          OnPropertyChanged("ItemID");
        }
      }
    }

    public DateTime? StartTime
    {
      get => _startTime;
      private set
      {
        if (_startTime != value)
        {
          _startTime = value;
          OnPropertyChanged("StartTime");
        }
      }
    }
    public DateTime? EndTime
    {
      get => _endTime;
      private set
      {
        if (_endTime != value)
        {
          _endTime = value;
          OnPropertyChanged("EndTime");
        }
      }
    }

    public bool? HasPublicMessages
    {
      get => _hasPublicMessages;
      private set
      {
        if (_hasPublicMessages != value)
        {
          _hasPublicMessages = value;
          OnPropertyChanged("HasPublicMessages");
        }
      }
    }
    public bool? HasUnAnsweredQuestions
    {
      get => _hasUnAnsweredQuestions;
      private set
      {
        if (_hasUnAnsweredQuestions != value)
        {
          _hasUnAnsweredQuestions = value;
          OnPropertyChanged("HasUnAnsweredQuestions");
        }
      }
    }

    public string RelistedItemID
    {
      get => _relistedItemID;
      private set
      {
        if (_relistedItemID != value)
        {
          _relistedItemID = value;
          OnPropertyChanged("RelistedItemID");
        }
      }
    }

    public string ViewItemURL
    {
      get => _viewItemURL;
      private set
      {
        if (_viewItemURL != value)
        {
          _viewItemURL = value;
          OnPropertyChanged("ViewItemURL");
        }
      }
    }
    public bool? AdminEnded
    {
      get => _adminEnded;
      private set
      {
        if (_adminEnded != value)
        {
          _adminEnded = value;
          OnPropertyChanged("AdminEnded");
        }
      }
    }
    public int? BidCount
    {
      get => _bidCount;
      private set
      {
        if (_bidCount != value)
        {
          _bidCount = value;
          OnPropertyChanged("BidCount");
        }
      }
    }
    public string ListingStatus
    {
      get => _listingStatus;
      private set
      {
        if (_listingStatus != value)
        {
          _listingStatus = value;
          OnPropertyChanged("ListingStatus");
        }
      }
    }
    public bool? ReserveMet
    {
      get => _reserveMet;
      private set
      {
        if (_reserveMet != value)
        {
          _reserveMet = value;
          OnPropertyChanged("ReserveMet");
        }
      }
    }
    public bool? SecondChanceEligible
    {
      get => _secondChanceEligible;
      private set
      {
        if (_secondChanceEligible != value)
        {
          _secondChanceEligible = value;
          OnPropertyChanged("SecondChanceEligible");
        }
      }
    }
    #endregion Public Properties

    /// <summary>
    /// Only the header is set here; no listing data exists until Initialize is called.
    /// </summary>
    public DisplayListingStatusViewModel(BaseViewModel owner) : base(owner)
    {
      Header = "Display Listing Status";
    }

    #region Public Methods

    /// <summary>
    /// A null row is ignored, leaving whatever was loaded before. Otherwise every column named
    /// below must exist in the row's table, or the indexer throws.
    /// </summary>
    public void Initialize(DataRow drListing = null)
    {
      if (drListing == null)
        return;

      // The ListingID column must hold a long. A DBNull or another numeric type makes the as-cast
      // yield null, and .Value then throws InvalidOperationException.
      ListingID = (drListing["ListingID"] as long?).Value;
      ItemID = drListing["eBayItemID"] as string;

      // These four nullable columns are assigned only when the row holds a value, so a DBNull here
      // leaves the previous value in place. From RelistedItemID on, columns are assigned directly,
      // and a DBNull there becomes null through the as-cast.
      if ((drListing["StartTime"] as DateTime?).HasValue)
      {
        StartTime = (drListing["StartTime"] as DateTime?).Value;
      }
      if ((drListing["EndTime"] as DateTime?).HasValue)
      {
        EndTime = (drListing["EndTime"] as DateTime?).Value;
      }
      if ((drListing["HasPublicMessages"] as bool?).HasValue)
      {
        HasPublicMessages = (drListing["HasPublicMessages"] as bool?).Value;
      }
      if ((drListing["HasUnAnsweredQuestions"] as bool?).HasValue)
      {
        HasUnAnsweredQuestions = (drListing["HasUnAnsweredQuestions"] as bool?).Value;
      }

      RelistedItemID = drListing["RelistedItemID"] as string;
      ViewItemURL = drListing["ViewItemURL"] as string;
      AdminEnded = drListing["AdminEnded"] as bool?;
      BidCount = drListing["BidCount"] as int?;
      ListingStatus = drListing["ListingStatus"] as string;
      ReserveMet = drListing["ReserveMet"] as bool?;
      SecondChanceEligible = drListing["SecondChanceEligible"] as bool?;
    }
    #endregion Public Methods

    #region Private Methods

    private bool CanViewItem()
    {
      return true;
    }

    private void ViewItem()
    {
      // Hands the address to the shell, which opens it in the default browser; the command is
      // always enabled, so this also runs when no URL has been loaded, and then does nothing.
      if (string.IsNullOrEmpty(ViewItemURL))
        return;
      Process.Start(ViewItemURL);
    }


    #endregion Private Methods
  }
}
