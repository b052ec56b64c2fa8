/*
 * Holds the choices for changing many listings at once: for each field a Change flag saying
 * whether to touch it, and a value or selection to apply. It also holds the lists a view can offer
 * for each selection. The constructor fills those lists from fixed arrays and from DbManager
 * queries turned into DataViews. Most properties raise change notification through
 * SetNotifyingProperty. Two setters add side effects: choosing the Chinese listing type resets
 * Quantity to 1, and toggling SetQuantityEqualsToATLQuantity also announces IsQuantityEnabled. The
 * class only gathers and exposes this state; no method here applies it.
 */
namespace Main.ViewModel
{
	using System.Data;
	using System.Linq.Expressions;

	using eBayAPIManager.ebaySvc;
	public class BulkChangeViewModel : BaseViewModel
	{
		#region Constructors

		public BulkChangeViewModel(BaseViewModel owner) : base(owner)
		{
			this.Header = "Bulk Change";

			// Listing types are kept as enum names, the same form the SelectedListingType setter
			// compares against, so picking Chinese from this list triggers its quantity reset.
			this.AvailableListingTypes = new string[] { ListingTypeCodeType.Chinese.ToString(), ListingTypeCodeType.FixedPriceItem.ToString() };
			// The database queries run synchronously, so constructing this view model waits on all
			// four.
			this.AvailableSellerAccounts = DbManager.GetAllSellerAccounts().AsDataView();
			// Kept as strings so that "GTC" can sit in the same list as the numeric entries.
			this.AvailableDurations = new string[] { "1", "3", "5", "7", "10", "30", "GTC" };
			this.AvailablePaymentProfiles = DbManager.GetAllPaymentProfiles(null, null, false, true, null, null).AsDataView();
			this.AvailableShippingProfiles = DbManager.GetAllShippingProfiles(null, null, null, false, true, null, null).AsDataView();
			this.AvailableReturnPolicyProfiles = DbManager.GetAllReturnPolicyProfiles(null, null, false, true, null, null).AsDataView();

			// The property is static, so each new instance replaces the array shared by all
			// instances, always with the same three entries.
			AvailableChangeAmountOptions = new string[] { "+/- by fixed amount", "+/- by fixed percentage", "Set to fixed amount" };
		}

		#endregion

		#region Properties

		public static string[] AvailableChangeAmountOptions { get; private set; }

		/// <summary>
		/// These four hold an option string for each price field. Unlike the other properties they
		/// raise no change notification, so a bound view does not see changes made in code.
		/// </summary>
		public string SelectedChangeAmountOptionForFixedPrice { get; set; }
		public string SelectedChangeAmountOptionForStartPrice { get; set; }
		public string SelectedChangeAmountOptionForBINPrice { get; set; }
		public string SelectedChangeAmountOptionForReservePrice { get; set; }

		#region ListingType

		private bool _changeListingType;
		/// <summary>
		/// Each Change flag is stored apart from its value, so clearing a flag does not reset the
		/// value that goes with it.
		/// </summary>
		public bool ChangeListingType
		{
			get
			{
				return _changeListingType;
			}
			set
			{
				SetNotifyingProperty(() => ChangeListingType, ref _changeListingType, value);
			}
		}

		private string[] _availableListingTypes;
		public string[] AvailableListingTypes
		{
			get
			{
				return _availableListingTypes;
			}
			private set
			{
				// Compares references, so assigning a new array with the same entries still raises
				// the notification.
				if (_availableListingTypes == value)
				{
					return;
				}
				_availableListingTypes = value;
				// Raised by name rather than through SetNotifyingProperty, so renaming the
				// property means changing this string too.
				OnPropertyChanged("AvailableListingTypes");
			}
		}

		private string _selectedListingType;
		public string SelectedListingType
		{
			get
			{
				return _selectedListingType;
			}
			set
			{
				// The new value is stored and announced first. Choosing Chinese then forces
				// Quantity to 1 through its setter, which notifies as well. Any other type leaves
				// Quantity alone: with Quantity at 5, choosing FixedPriceItem keeps 5, and
				// choosing Chinese gives 1.
				SetNotifyingProperty(() => SelectedListingType, ref _selectedListingType, value);
				if (value.Equals(ListingTypeCodeType.Chinese.ToString()))
				{
					Quantity = 1;
				}
			}
		}

		#endregion

		#region SellerAccountID

		private bool _changeSellerAccount;
		public bool ChangeSellerAccount
		{
			get
			{
				return _changeSellerAccount;
			}
			set
			{
				SetNotifyingProperty(() => ChangeSellerAccount, ref _changeSellerAccount, value);
			}
		}

		private DataView _availableSellerAccounts;
		public DataView AvailableSellerAccounts
		{
			get
			{
				return _availableSellerAccounts;
			}
			private set
			{
				// Settable only from inside the class, as in the constructor.
				SetNotifyingProperty(() => AvailableSellerAccounts, ref _availableSellerAccounts, value);
			}
		}

		private DataRowView _selectedSellerAccount;
		public DataRowView SelectedSellerAccount
		{
			get
			{
				return _selectedSellerAccount;
			}
			set
			{
				SetNotifyingProperty(() => SelectedSellerAccount, ref _selectedSellerAccount, value);
			}
		}

		#endregion

		#region FixedPrice

		private bool _changeFixedPrice;
		public bool ChangeFixedPrice
		{
			get
			{
				return _changeFixedPrice;
			}
			set
			{
				SetNotifyingProperty(() => ChangeFixedPrice, ref _changeFixedPrice, value);
			}
		}

		/// <summary>
		/// No range check here or on the other prices; zero or a negative decimal is stored as
		/// given.
		/// </summary>
		private decimal _fixedPrice;
		public decimal FixedPrice
		{
			get
			{
				return _fixedPrice;
			}
			set
			{
				SetNotifyingProperty(() => FixedPrice, ref _fixedPrice, value);
			}
		}

		#endregion

		#region StartPrice

		private bool _changeStartPrice;
		public bool ChangeStartPrice
		{
			get
			{
				return _changeStartPrice;
			}
			set
			{
				SetNotifyingProperty(() => ChangeStartPrice, ref _changeStartPrice, value);
			}
		}

		private decimal _startPrice;
		public decimal StartPrice
		{
			get
			{
				return _startPrice;
			}
			set
			{
				SetNotifyingProperty(() => StartPrice, ref _startPrice, value);
			}
		}

		#endregion

		#region BINPrice

		private bool _changeBINPrice;
		public bool ChangeBINPrice
		{
			get
			{
				return _changeBINPrice;
			}
			set
			{
				SetNotifyingProperty(() => ChangeBINPrice, ref _changeBINPrice, value);
			}
		}

		private decimal _binPrice;
		public decimal BINPrice
		{
			get
			{
				return _binPrice;
			}
			set
			{
				SetNotifyingProperty(() => BINPrice, ref _binPrice, value);
			}
		}

		#endregion

		#region ReservePrice

		private bool _changeReservePrice;
		public bool ChangeReservePrice
		{
			get
			{
				return _changeReservePrice;
			}
			set
			{
				SetNotifyingProperty(() => ChangeReservePrice, ref _changeReservePrice, value);
			}
		}

		private decimal _reservePrice;
		public decimal ReservePrice
		{
			get
			{
				return _reservePrice;
			}
			set
			{
				SetNotifyingProperty(() => ReservePrice, ref _reservePrice, value);
			}
		}

		#endregion

		#region Duration

		private bool _changeDuration;
		public bool ChangeDuration
		{
			get
			{
				return _changeDuration;
			}
			set
			{
				SetNotifyingProperty(() => ChangeDuration, ref _changeDuration, value);
			}
		}

		private string[] _availableDurations;
		public string[] AvailableDurations
		{
			get
			{
				return _availableDurations;
			}
			// Unlike AvailableListingTypes and AvailableSellerAccounts, this setter and those of
			// the three profile lists are public, so a caller can replace the list and a bound
			// view is notified.
			set
			{
				SetNotifyingProperty(() => AvailableDurations, ref _availableDurations, value);
			}
		}

		private string _selectedDuration;
		public string SelectedDuration
		{
			get
			{
				return _selectedDuration;
			}
			set
			{
				SetNotifyingProperty(() => SelectedDuration, ref _selectedDuration, value);
			}
		}

		#endregion

		#region Quantity

		private bool _changeQuantity;
		public bool ChangeQuantity
		{
			get
			{
				return _changeQuantity;
			}
			set
			{
				SetNotifyingProperty(() => ChangeQuantity, ref _changeQuantity, value);
			}
		}

		private bool _setQuantityEqualsToATLQuantity;
		public bool SetQuantityEqualsToATLQuantity
		{
			get
			{
				return _setQuantityEqualsToATLQuantity;
			}
			set
			{
				SetNotifyingProperty(() => SetQuantityEqualsToATLQuantity, ref _setQuantityEqualsToATLQuantity, value);
				// IsQuantityEnabled has no field or setter and is computed from this flag, so its
				// change has to be announced here for a bound view to refresh.
				OnPropertyChanged("IsQuantityEnabled");
			}
		}

		/// <summary>
		/// True exactly when SetQuantityEqualsToATLQuantity is false.
		/// </summary>
		public bool IsQuantityEnabled { get { return !SetQuantityEqualsToATLQuantity; } }

		private int _quantity;
		/// <summary>
		/// No lower bound is enforced. Apart from direct assignment, only choosing the Chinese
		/// listing type changes it.
		/// </summary>
		public int Quantity
		{
			get
			{
				return _quantity;
			}
			set
			{
				SetNotifyingProperty(() => Quantity, ref _quantity, value);
			}
		}

		#endregion

		#region Category

		private bool _changeCategory;
		public bool ChangeCategory
		{
			get
			{
				return _changeCategory;
			}
			set
			{
				SetNotifyingProperty(() => ChangeCategory, ref _changeCategory, value);
			}
		}

		private string _category;
		public string Category
		{
			get
			{
				return _category;
			}
			set
			{
				SetNotifyingProperty(() => Category, ref _category, value);
			}
		}

		#endregion

		#region PaymentProfile

		private bool _changePaymentProfile;
		public bool ChangePaymentProfile
		{
			get
			{
				return _changePaymentProfile;
			}
			set
			{
				SetNotifyingProperty(() => ChangePaymentProfile, ref _changePaymentProfile, value);
			}
		}

		private DataView _availablePaymentProfiles;
		public DataView AvailablePaymentProfiles
		{
			get
			{
				return _availablePaymentProfiles;
			}
			set
			{
				SetNotifyingProperty(() => AvailablePaymentProfiles, ref _availablePaymentProfiles, value);
			}
		}

		private DataRowView _selectedPaymentProfile;
		public DataRowView SelectedPaymentProfile
		{
			get
			{
				return _selectedPaymentProfile;
			}
			set
			{
				SetNotifyingProperty(() => SelectedPaymentProfile, ref _selectedPaymentProfile, value);
			}
		}

		/// <summary>
		/// Auto-property with no change notification, settable only inside this class; the same
		/// holds for the shipping and return policy names.
		/// </summary>
		public string PaymentProfileNameEx { get; private set; }

		#endregion

		#region ShippingProfile

		private bool _changeShippingProfile;
		public bool ChangeShippingProfile
		{
			get
			{
				return _changeShippingProfile;
			}
			set
			{
				SetNotifyingProperty(() => ChangeShippingProfile, ref _changeShippingProfile, value);
			}
		}

		private DataView _availableShippingProfiles;
		public DataView AvailableShippingProfiles
		{
			get
			{
				return _availableShippingProfiles;
			}
			set
			{
				SetNotifyingProperty(() => AvailableShippingProfiles, ref _availableShippingProfiles, value);
			}
		}

		private DataRowView _selectedShippingProfile;
		public DataRowView SelectedShippingProfile
		{
			get
			{
				return _selectedShippingProfile;
			}
			set
			{
				SetNotifyingProperty(() => SelectedShippingProfile, ref _selectedShippingProfile, value);
			}
		}

		public string ShippingProfileNameEx { get; private set; }

		#endregion

		#region ReturnPolicyProfile

		private bool _changeReturnPolicyProfile;
		public bool ChangeReturnPolicyProfile
		{
			get
			{
				return _changeReturnPolicyProfile;
			}
			set
			{
				SetNotifyingProperty(() => ChangeReturnPolicyProfile, ref _changeReturnPolicyProfile, value);
			}
		}

		private DataView _availableReturnPolicyProfiles;
		public DataView AvailableReturnPolicyProfiles
		{
			get
			{
				return _availableReturnPolicyProfiles;
			}
			set
			{
				SetNotifyingProperty(() => AvailableReturnPolicyProfiles, ref _availableReturnPolicyProfiles, value);
			}
		}

		private DataRowView _selectedReturnPolicyProfile;
		public DataRowView SelectedReturnPolicyProfile
		{
			get
			{
				return _selectedReturnPolicyProfile;
			}
			set
			{
				SetNotifyingProperty(() => SelectedReturnPolicyProfile, ref _selectedReturnPolicyProfile, value);
			}
		}

		public string ReturnPolicyProfileNameEx { get; private set; }

		#endregion

		#endregion
	}
}
