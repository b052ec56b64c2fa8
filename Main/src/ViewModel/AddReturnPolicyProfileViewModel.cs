/*
 * Drives the editor for one return-policy seller profile: it loads the return choices a site
 * allows from the database, fills the form from an existing profile row or blanks it for a new
 * one, and sends the result to eBay's seller-profile service. Callers first run Initialize (with
 * an existing row) or AddProfile (with a site and user). Both go through SetSite, which turns the
 * site's comma-separated option lists into display/value pairs on the UI dispatcher. Saving builds
 * a ReturnPolicyProfile from the bound state, calls Set or Add on the API, re-reads the saved
 * profile, stores it through DbManager and announces the change on the event bus. The
 * _siteSupports* flags, shared by the visibility getters, SetSite and PopulateReturnPolicyProfile,
 * decide which fields are sent.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Threading;
using Main.Helper;
using Main.DataObject;
using Main.DatabaseManager;
using Common;
using eBayAPIManager;
using eBayAPIManager.SellerProfilesManagementService;
using SiteCodeType = eBayAPIManager.ebaySvc.SiteCodeType;

namespace Main.ViewModel
{
	/// <summary>
	/// <c>AddReturnPolicyProfileViewModel</c> is the corresponding view-model for Return-Policy-Profile Editor (of an eBay seller-account).
	/// </summary>
	public class AddReturnPolicyProfileViewModel : BaseViewModel
	{
		#region Bidirectional properties	

		/// <summary>
		/// Created on first read and then reused. Executing it runs SaveChanges, and the command is
		/// enabled only when CanSaveChanges returns true: a new profile, or a stored row not marked
		/// deleted.
		/// </summary>
		private RelayCommand _saveChangesCommand;
		public RelayCommand SaveChangesCommand
		{
			get
			{
				if (_saveChangesCommand == null)
				{
					_saveChangesCommand = new RelayCommand(p => SaveChanges(), p => CanSaveChanges());
				}
				return _saveChangesCommand;
			}
		}

		private bool _returnsAcceptedOption;
		public bool ReturnsAcceptedOption
		{
			get { return _returnsAcceptedOption; }
			set
			{
				// The inequality check is what ends the mutual recursion with
				// ReturnsNotAcceptedOption; without it the two setters would call each other
				// endlessly.
				if (_returnsAcceptedOption != value)
				{
					_returnsAcceptedOption = value;
					// Keeps the pair opposite. Trace: setting this from false to true stores true,
					// then sets ReturnsNotAcceptedOption to false, whose setter calls back here
					// with true; that matches the field and stops, so the NotAccepted notification
					// fires before this one.
					ReturnsNotAcceptedOption = !value;
					OnPropertyChanged("ReturnsAcceptedOption");
				}
			}
		}

		private bool _returnsNotAcceptedOption;
		public bool ReturnsNotAcceptedOption
		{
			get { return _returnsNotAcceptedOption; }
			set
			{
				if (_returnsNotAcceptedOption != value)
				{
					_returnsNotAcceptedOption = value;
					ReturnsAcceptedOption = !value;
					OnPropertyChanged("ReturnsNotAcceptedOption");
				}
			}
		}

		private string _description;
		public string Description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{
					_description = value;
					OnPropertyChanged("Description");
				}
			}
		}

		/// <summary>
		/// Set only as a side effect of reading SiteSupportsReturnsWithinOptions.
		/// PopulateReturnPolicyProfile reads this field, not the list, so it reflects the list as
		/// it was at the last read of that getter.
		/// </summary>
		private bool _siteSupportsReturnsWithinOptions;
		/// <summary>
		/// Returns "Visible" when the site offers at least one returns-within choice, and
		/// "Collapsed" when the list is null or empty; each read refreshes the flag above.
		/// </summary>
		public string SiteSupportsReturnsWithinOptions
		{
			get
			{
				if (AvailableReturnsWithinOptions != null && AvailableReturnsWithinOptions.Count > 0)
				{
					_siteSupportsReturnsWithinOptions = true;
					return Visibility.Visible.ToString();
				}
				else
				{
					_siteSupportsReturnsWithinOptions = false; 
					return Visibility.Collapsed.ToString();
				}
			}
		}

		private MyObservableCollection<NameValueDOType> _availableReturnsWithinOptions;
		public MyObservableCollection<NameValueDOType> AvailableReturnsWithinOptions
		{
			get { return _availableReturnsWithinOptions; }
			private set
			{
				if (_availableReturnsWithinOptions != value)
				{
					_availableReturnsWithinOptions = value;
					OnPropertyChanged("AvailableReturnsWithinOptions");
					// The visibility string is derived from this list, so its change is raised
					// too, which prompts the getter and its flag to be re-evaluated.
					OnPropertyChanged("SiteSupportsReturnsWithinOptions");
				}
			}
		}

		/// <summary>
		/// Holds an entry of AvailableReturnsWithinOptions, whose Value is the raw code sent to the
		/// API. The private setter means only Initialize, AddProfile and
		/// SetSelectedReturnsWithinOption assign it.
		/// </summary>
		private NameValueDOType _selectedReturnsWithinOption;
		public NameValueDOType SelectedReturnsWithinOption
		{
			get { return _selectedReturnsWithinOption; }
			private set
			{
				if (_selectedReturnsWithinOption != value)
				{
					_selectedReturnsWithinOption = value;
					OnPropertyChanged("SelectedReturnsWithinOption");
				}
			}
		}

		/// <summary>
		/// Same pattern as the returns-within flag: refreshed only by reading
		/// SiteSupportsRefundOptions, and read by PopulateReturnPolicyProfile.
		/// </summary>
		private bool _siteSupportsRefundOptions;
		public string SiteSupportsRefundOptions
		{
			get
			{
				if (AvailableRefundOptions != null && AvailableRefundOptions.Count > 0)
				{
					_siteSupportsRefundOptions = true;
					return Visibility.Visible.ToString();
				}
				else
				{
					_siteSupportsRefundOptions = false;
					return Visibility.Collapsed.ToString();
				}
			}
		}

		private MyObservableCollection<NameValueDOType> _availableRefundOptions;
		public MyObservableCollection<NameValueDOType> AvailableRefundOptions
		{
			get { return _availableRefundOptions; }
			private set
			{
				if (_availableRefundOptions != value)
				{
					_availableRefundOptions = value;
					OnPropertyChanged("AvailableRefundOptions");
					OnPropertyChanged("SiteSupportsRefundOptions");
				}
			}
		}

		private NameValueDOType _selectedRefundOption;
		public NameValueDOType SelectedRefundOption
		{
			get { return _selectedRefundOption; }
			private set
			{
				if (_selectedRefundOption != value)
				{
					_selectedRefundOption = value;
					OnPropertyChanged("SelectedRefundOption");
				}
			}
		}

		private bool _buyerPaysReturnShipping;
		public bool BuyerPaysReturnShipping
		{
			get { return _buyerPaysReturnShipping; }
			set
			{
				if (_buyerPaysReturnShipping != value)
				{
					_buyerPaysReturnShipping = value;
					OnPropertyChanged("BuyerPaysReturnShipping");
				}
			}
		}

		/// <summary>
		/// Same pattern again: refreshed only by reading SiteSupportsRestockingFeeValueOptions, and
		/// used to decide whether restockingFeeValue is sent.
		/// </summary>
		private bool _siteSupportsRestockingFeeValueOptions;
		public string SiteSupportsRestockingFeeValueOptions
		{
			get
			{
				if (AvailableRestockingFeeValueOptions != null && AvailableRestockingFeeValueOptions.Count > 0)
				{
					_siteSupportsRestockingFeeValueOptions = true;
					return Visibility.Visible.ToString();
				}
				else
				{
					_siteSupportsRestockingFeeValueOptions = false;
					return Visibility.Collapsed.ToString();
				}
			}
		}

		private MyObservableCollection<NameValueDOType> _availableRestockingFeeValueOptions;
		public MyObservableCollection<NameValueDOType> AvailableRestockingFeeValueOptions
		{
			get { return _availableRestockingFeeValueOptions; }
			private set
			{
				if (_availableRestockingFeeValueOptions != value)
				{
					_availableRestockingFeeValueOptions = value;
					OnPropertyChanged("AvailableRestockingFeeValueOptions");
					OnPropertyChanged("SiteSupportsRestockingFeeValueOptions");
				}
			}
		}

		private NameValueDOType _selectedRestockingFeeValueOption;
		public NameValueDOType SelectedRestockingFeeValueOption
		{
			get { return _selectedRestockingFeeValueOption; }
			private set
			{
				if (_selectedRestockingFeeValueOption != value)
				{
					_selectedRestockingFeeValueOption = value;
					OnPropertyChanged("SelectedRestockingFeeValueOption");
				}
			}
		}

		/// <summary>
		/// Unlike the other support flags, this one is written by SetSite, true when the site row
		/// has a WarrantyOfferedDetails value. It is read by this getter, Initialize and
		/// PopulateReturnPolicyProfile.
		/// </summary>
		private bool _siteSupportsWarranty;
		/// <summary>
		/// No collection setter raises this name, so SetSite raises it explicitly after changing
		/// the flag.
		/// </summary>
		public string SiteSupportsWarranty
		{
			get
			{
				if (!_siteSupportsWarranty)
				{
					return Visibility.Collapsed.ToString();
				}
				else return Visibility.Visible.ToString();
			}
		}

		private bool _warrantyOfferedOption;
		public bool WarrantyOfferedOption
		{
			get { return _warrantyOfferedOption; }
			private set
			{
				if (_warrantyOfferedOption != value)
				{
					_warrantyOfferedOption = value;
					OnPropertyChanged("WarrantyOfferedOption");
				}
			}
		}

		/// <summary>
		/// Unlike the refund, returns-within and restocking lists, this setter raises no visibility
		/// change; warranty visibility follows _siteSupportsWarranty instead.
		/// </summary>
		private MyObservableCollection<NameValueDOType> _availableWarrantyDurationOptions;
		public MyObservableCollection<NameValueDOType> AvailableWarrantyDurationOptions
		{
			get { return _availableWarrantyDurationOptions; }
			private set
			{
				if (_availableWarrantyDurationOptions != value)
				{
					_availableWarrantyDurationOptions = value;
					OnPropertyChanged("AvailableWarrantyDurationOptions");
				}
			}
		}

		private NameValueDOType _selectedWarrantyDurationOption;
		public NameValueDOType SelectedWarrantyDurationOption
		{
			get { return _selectedWarrantyDurationOption; }
			private set
			{
				if (_selectedWarrantyDurationOption != value)
				{
					_selectedWarrantyDurationOption = value;
					OnPropertyChanged("SelectedWarrantyDurationOption");
				}
			}
		}

		private MyObservableCollection<NameValueDOType> _availableWarrantyTypeOptions;
		public MyObservableCollection<NameValueDOType> AvailableWarrantyTypeOptions
		{
			get { return _availableWarrantyTypeOptions; }
			private set
			{
				if (_availableWarrantyTypeOptions != value)
				{
					_availableWarrantyTypeOptions = value;
					OnPropertyChanged("AvailableWarrantyTypeOptions");
				}
			}
		}

		private NameValueDOType _selectedWarrantyTypeOption;
		public NameValueDOType SelectedWarrantyTypeOption
		{
			get { return _selectedWarrantyTypeOption; }
			private set
			{
				if (_selectedWarrantyTypeOption != value)
				{
					_selectedWarrantyTypeOption = value;
					OnPropertyChanged("SelectedWarrantyTypeOption");
				}
			}
		}

		private string _profileName;
		public string ProfileName
		{
			get
			{
				return _profileName;
			}
			set
			{
				if (_profileName != value)
				{
					_profileName = value;
					OnPropertyChanged("ProfileName");
				}
			}
		}

		private string _profileDesc;
		public string ProfileDesc
		{
			get
			{
				return _profileDesc;
			}
			set
			{
				if (_profileDesc != value)
				{
					_profileDesc = value;
					OnPropertyChanged("ProfileDesc");
				}
			}
		}
		#endregion

		/// <summary>
		/// Both return flags start false. Setting this one to true makes the pair opposite from the
		/// outset; its paired write of false to ReturnsAcceptedOption is a no-op.
		/// </summary>
		public AddReturnPolicyProfileViewModel(BaseViewModel owner) : base(owner) 
		{
			Header = "Return Policy Profile Editor";
			ReturnsNotAcceptedOption = true;
		}

		#region Private global variables
		/// <summary>
		/// Row of the profile being edited, or null for a new profile. Null versus non-null decides
		/// Add versus Set in SaveChanges, whether profileId is sent, and what CanSaveChanges
		/// returns.
		/// </summary>
		private DataRowView _selectedReturnPolicyProfile;

		/// <summary>
		/// Site the option lists were loaded for and the one the profile is saved to.
		/// </summary>
		private SiteCodeType _selectedSite;

		/// <summary>
		/// Seller account whose auth token SaveChanges looks up.
		/// </summary>
		private string _eBayUserID;
		#endregion

		#region Public methods

		/// <summary>
		/// Loads an existing profile row into the form. SetSite must run before the SetSelected*
		/// lookups, because they search the lists it fills and it sets _siteSupportsWarranty.
		/// </summary>
		internal void Initialize(DataRowView selectedReturnPolicyProfile)
		{
			Message = null;
			_selectedReturnPolicyProfile = selectedReturnPolicyProfile;

			try
			{
				// A null row returns after _selectedReturnPolicyProfile has already been set to
				// null, so a later save is treated as adding a new profile.
				if (selectedReturnPolicyProfile == null)
				{
					//Something terribly wrong in the calling code - do nothing
					return;
				}

				// The SiteID column holds the enum member name as text, which Enum.Parse turns
				// back into SiteCodeType; a name that is not a member makes Parse throw.
				_selectedSite = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), selectedReturnPolicyProfile["SiteID"] as string);
				_eBayUserID = selectedReturnPolicyProfile["eBayUserID"] as string;

				SetSite(_selectedSite);

				// Selections are cleared first. A stored value that matches none of the new site's
				// options then leaves the selection null, not one left from a previously edited
				// profile.
				SelectedRefundOption = null;
				SelectedReturnsWithinOption = null;
				SelectedRestockingFeeValueOption = null;
				SelectedWarrantyTypeOption = null;
				SelectedWarrantyDurationOption = null;

				Description = selectedReturnPolicyProfile["Description"] as string;
				// DBNull gives false; otherwise only the exact text "ReturnsAccepted" gives true,
				// so "ReturnsNotAccepted" or any other text gives false.
				ReturnsAcceptedOption = selectedReturnPolicyProfile["ReturnsAcceptedOption"] != DBNull.Value ? (selectedReturnPolicyProfile["ReturnsAcceptedOption"] as string == "ReturnsAccepted") : false;
				SetSelectedRefundOption(selectedReturnPolicyProfile["RefundOption"] as string);
				SetSelectedReturnsWithinOption(selectedReturnPolicyProfile["ReturnsWithinOption"] as string);
				// Same mapping: only "Buyer" sets the flag, while "Seller" or DBNull leave it
				// false.
				BuyerPaysReturnShipping = selectedReturnPolicyProfile["ShippingCostPaidByOption"] != DBNull.Value ? (selectedReturnPolicyProfile["ShippingCostPaidByOption"] as string == "Buyer") : false;
				SetSelectedRestockingFeeValueOption(selectedReturnPolicyProfile["RestockingFeeValueOption"] as string);

				// On sites without warranty support the warranty selections stay null from the
				// reset above, and WarrantyOfferedOption keeps its previous value.
				if (_siteSupportsWarranty)
				{
					WarrantyOfferedOption = selectedReturnPolicyProfile["WarrantyOfferedOption"] != DBNull.Value ? (selectedReturnPolicyProfile["WarrantyOfferedOption"] as string == "WarrantyOffered") : false;
					SetWarrantyTypeOption(selectedReturnPolicyProfile["WarrantyTypeOption"] as string);
					SetWarrantyDurationOption(selectedReturnPolicyProfile["WarrantyDurationOption"] as string);
				}

				ProfileName = selectedReturnPolicyProfile["ProfileName"] as string;
				ProfileDesc = selectedReturnPolicyProfile["ProfileDesc"] as string;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Prepares the form for a new profile on the given site and account. Every bound value is
		/// blanked before SetSite, and the null row marks the next save as an Add.
		/// </summary>
		internal void AddProfile(SiteCodeType selectedSite, string eBayUserID)
		{
			Message = null;
			_selectedSite = selectedSite;
			_eBayUserID = eBayUserID;
			_selectedReturnPolicyProfile = null;

			Description = string.Empty;
			ReturnsAcceptedOption = false;
			SelectedRefundOption = null;
			SelectedReturnsWithinOption = null;
			BuyerPaysReturnShipping = false;
			SelectedRestockingFeeValueOption = null;
			WarrantyOfferedOption = false;
			SelectedWarrantyTypeOption = null;
			SelectedWarrantyDurationOption = null;
			// The warranty lists are cleared here; SetSite then replaces every option list in any
			// case.
			AvailableWarrantyDurationOptions = null;
			AvailableWarrantyTypeOptions = null;
			ProfileName = string.Empty;
			ProfileDesc = string.Empty;

			SetSite(selectedSite);
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Reads the site's return-policy row and builds each option list from its comma-separated
		/// column, keeping the raw code as Value and a readable form as Name. Lists are filled and
		/// assigned through Application.Current.Dispatcher.Invoke, so the bound properties change
		/// on the UI thread even when this runs on another thread.
		/// </summary>
		private void SetSite(SiteCodeType siteCode)
		{
			_selectedSite = siteCode;
			DataTable dtReturnPolicy = DbManager.GetReturnPolicyForSite(siteCode);

			// With no data for the site every list becomes empty, so the refund, returns-within
			// and restocking getters yield Collapsed; _siteSupportsWarranty keeps whatever value
			// it had.
			if (dtReturnPolicy == null || dtReturnPolicy.Rows.Count == 0)
			{
				Application.Current.Dispatcher.Invoke(delegate
				{
					AvailableReturnsWithinOptions = new MyObservableCollection<NameValueDOType>();
					AvailableRefundOptions = new MyObservableCollection<NameValueDOType>();
					AvailableRestockingFeeValueOptions = new MyObservableCollection<NameValueDOType>();
					AvailableWarrantyTypeOptions = new MyObservableCollection<NameValueDOType>();
					AvailableWarrantyDurationOptions = new MyObservableCollection<NameValueDOType>();
				});

				return;
			}

			MyObservableCollection<NameValueDOType> tmpAvailableReturnsWithinOptions = new MyObservableCollection<NameValueDOType>();
			MyObservableCollection<NameValueDOType> tmpAvailableRefundOptions = new MyObservableCollection<NameValueDOType>();
			MyObservableCollection<NameValueDOType> tmpAvailableRestockingFeeValueOptions = new MyObservableCollection<NameValueDOType>();

			// Only the first row is used if the query returns several.
			DataRow drReturnPolicy = dtReturnPolicy.Rows[0];

			//Site supports Refund
			string refundOptions = Convert.ToString(drReturnPolicy["RefundDetails"]);
			if (!string.IsNullOrWhiteSpace(refundOptions))
			{
				// Empty entries are dropped, so "A,,B" gives two options. No trimming is done, so
				// spaces after commas stay in both Name and Value.
				string[] refundOptionsArray = refundOptions.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				foreach (string value in refundOptionsArray)
				{
					NameValueDOType nvDO = new NameValueDOType();
					nvDO.Name = value;
					nvDO.Value = value;
					Application.Current.Dispatcher.Invoke(new Action(() =>
					{
						tmpAvailableRefundOptions.Add(nvDO);
	
					}));
				}
			}

			// Assigned even when empty, which makes the visibility getter return Collapsed for
			// sites without refund choices.
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				AvailableRefundOptions = tmpAvailableRefundOptions;
			}));
			
			//Site supports ReturnsWithin			
			string returnsWithinOptions = Convert.ToString(drReturnPolicy["ReturnsWithinDetails"]);
			if (!string.IsNullOrWhiteSpace(returnsWithinOptions))
			{
				string[] returnsWithinOptionsArray = returnsWithinOptions.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				foreach (string value in returnsWithinOptionsArray)
				{
					NameValueDOType nvDO = new NameValueDOType();
					nvDO.Name = value;
					nvDO.Value = value;
					// Example: the code Days_30 keeps Value Days_30 and shows "30 days"; codes
					// without the prefix are shown unchanged.
					if (nvDO.Name.StartsWith("Days_"))
					{
						nvDO.Name = nvDO.Name.Replace("Days_", "") + " days";
					}

					Application.Current.Dispatcher.Invoke(new Action(() =>
					{
						tmpAvailableReturnsWithinOptions.Add(nvDO);

					}));
				}
			}

			
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				AvailableReturnsWithinOptions = tmpAvailableReturnsWithinOptions;
			}));

			//Site supports RestockingFeeValue
			string restockingFeeValueOptions = Convert.ToString(drReturnPolicy["RestockingFeeValueDetails"]);
			if (!string.IsNullOrWhiteSpace(restockingFeeValueOptions))
			{
				string[] restockingFeeValueOptionsArray = restockingFeeValueOptions.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				foreach (string value in restockingFeeValueOptionsArray)
				{
					NameValueDOType nvDO = new NameValueDOType();
					nvDO.Name = value;
					nvDO.Value = value;
					// Example: Percent_10 keeps its Value and shows "10 %".
					if (nvDO.Name.StartsWith("Percent_"))
					{
						nvDO.Name = nvDO.Name.Replace("Percent_", "") + " %";
					}

					Application.Current.Dispatcher.Invoke(new Action(() =>
					{
						tmpAvailableRestockingFeeValueOptions.Add(nvDO);

					}));
				}
			}
	
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				AvailableRestockingFeeValueOptions = tmpAvailableRestockingFeeValueOptions;
			}));

			//Site supports Warranty
			if (drReturnPolicy["WarrantyOfferedDetails"] != DBNull.Value)
			{
				// Any non-null WarrantyOfferedDetails counts as warranty support, even if the type
				// and duration columns are empty.
				_siteSupportsWarranty = true;

				//Site supports WarrantyType				
				MyObservableCollection<NameValueDOType> tmpAvailableWarrantyTypeOptions = null;
				Application.Current.Dispatcher.Invoke(new Action(() =>
				{
					tmpAvailableWarrantyTypeOptions = new MyObservableCollection<NameValueDOType>();
				}));

				string warrantyTypeOptions = Convert.ToString(drReturnPolicy["WarrantyTypeDetails"]);
				if (!string.IsNullOrWhiteSpace(warrantyTypeOptions))
				{
					string[] warrantyTypeOptionsArray = warrantyTypeOptions.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					foreach (string value in warrantyTypeOptionsArray)
					{
						NameValueDOType nvDO = new NameValueDOType();
						nvDO.Name = value;
						nvDO.Value = value;
						// Replace removes every occurrence of "Warranty", not just the trailing
						// one; e.g. a code ReplacementWarranty shows "Replacement".
						if (nvDO.Name.EndsWith("Warranty"))
						{
							nvDO.Name = nvDO.Name.Replace("Warranty", "");
						}

						Application.Current.Dispatcher.Invoke(new Action(() =>
						{
							tmpAvailableWarrantyTypeOptions.Add(nvDO);
						}));
					}
				}

				Application.Current.Dispatcher.Invoke(new Action(() =>
				{
					AvailableWarrantyTypeOptions = tmpAvailableWarrantyTypeOptions;
					// Raised here because the flag changed without going through a setter.
					OnPropertyChanged("SiteSupportsWarranty");
				}));

				//Site supports WarrantyDuration
				Application.Current.Dispatcher.Invoke(new Action(() =>
				{
					// This list is built entirely inside one dispatcher call, whereas the other
					// lists dispatch each Add separately.
					MyObservableCollection<NameValueDOType> tmpAvailableWarrantyDurationOptions = new MyObservableCollection<NameValueDOType>();

					string warrantyDurationOptions = Convert.ToString(drReturnPolicy["WarrantyDurationDetails"]);
					if (!string.IsNullOrWhiteSpace(warrantyDurationOptions))
					{
						string[] warrantyDurationOptionsArray = warrantyDurationOptions.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						foreach (string value in warrantyDurationOptionsArray)
						{
							NameValueDOType nvDO = new NameValueDOType();
							nvDO.Name = value;
							nvDO.Value = value;
							// Example: Months_6 shows "6 months" and Years_1 shows "1 years";
							// codes with neither prefix are shown unchanged.
							if (nvDO.Name.StartsWith("Months_"))
							{
								nvDO.Name = nvDO.Name.Replace("Months_", "") + " months";
							}
							else if (nvDO.Name.StartsWith("Years_"))
							{
								nvDO.Name = nvDO.Name.Replace("Years_", "") + " years";
							}
							tmpAvailableWarrantyDurationOptions.Add(nvDO);
						}
					}

					AvailableWarrantyDurationOptions = tmpAvailableWarrantyDurationOptions;
				}));
			}
			else
			{
				// Without warranty details both warranty lists are emptied and the visibility is
				// refreshed to Collapsed.
				_siteSupportsWarranty = false;
				Application.Current.Dispatcher.Invoke(new Action(() =>
				{
					AvailableWarrantyTypeOptions = new MyObservableCollection<NameValueDOType>();
					AvailableWarrantyDurationOptions = new MyObservableCollection<NameValueDOType>();
					OnPropertyChanged("SiteSupportsWarranty");
				}));
			}
		}

		/// <summary>
		/// A new profile can always be saved; a stored one only while its DeletedDate column is
		/// DBNull.
		/// </summary>
		private bool CanSaveChanges()
		{
			if (_selectedReturnPolicyProfile == null)
			{
				//ReturnPolicyProfile is a new profile
				return true;
			}
			else return (_selectedReturnPolicyProfile["DeletedDate"] == System.DBNull.Value);
		}

		/// <summary>
		/// Sends the form to eBay and mirrors the result locally. It returns true only when the API
		/// call, the re-read and the database save all succeed; either way the outcome is shown
		/// through Message.
		/// </summary>
		private bool SaveChanges()
		{
			long[] savedReturnPolicyProfileIDArray = null;

			//Build the profile from the values bound to this view-model
			ReturnPolicyProfile newOrChangedReturnPolicyProfile = PopulateReturnPolicyProfile();

			DataTable dt = DbManager.GetAllSellerAccounts();
			// Auth token of the seller account stored for _eBayUserID, used to create an API
			// manager acting for that account.
			string eBayAuthToken = DbManager.GetSellerAccountDataRow(dt, _eBayUserID)["eBayAuthToken"] as string;
			eBayAPIManagerType apiManagerType = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, _eBayUserID);

			MySellerProfilesManagementServiceResponseType result;

			bool isAddCall = false;
			// An existing row means an update via SetSellerProfile, otherwise AddSellerProfile;
			// isAddCall then chooses the response type, the message and the event fields.
			if (_selectedReturnPolicyProfile != null)
			{
				result = apiManagerType.SetSellerProfile(_selectedSite, null, newOrChangedReturnPolicyProfile, null);
			}
			else
			{
				result = apiManagerType.AddSellerProfile(_selectedSite, null, newOrChangedReturnPolicyProfile, null);
				isAddCall = true;
			}

			bool success = true;
			if (result.IsSuccessful())
			{
				// Save ReturnPolicyProfile in DB
				long returnPolicyProfileID = -1;
				if (isAddCall)
				{
					// For an add, the new profile's ID comes from the service's response, since
					// the request carried none.
					returnPolicyProfileID = ((result.ApiResponse as AddSellerProfileResponse).returnPolicyProfile as SellerProfile).profileId;
				}
				else
				{
					returnPolicyProfileID = ((result.ApiResponse as SetSellerProfileResponse).returnPolicyProfile as SellerProfile).profileId;
				}

				// The profile is fetched again by ID, so the database stores the service's copy
				// rather than the locally built one.
				result = apiManagerType.GetSellerProfiles(_selectedSite, new long[] { returnPolicyProfileID });
				if (result.IsSuccessful())
				{
					MySqlResponseType mySqlResponseType;
					success = DbManager.SaveReturnPolicyProfiles(out mySqlResponseType, _selectedSite, _eBayUserID, (result.ApiResponse as GetSellerProfilesResponse).returnPolicyProfileList);
					// Merging the database result into the API response lets GetFirstErrorMessage
					// report a database error as well.
					result.MergeResponse(mySqlResponseType);
					savedReturnPolicyProfileIDArray = new long[] { returnPolicyProfileID };
				}
				else
				{
					success = false;
				}
			}
			else
			{
				success = false; 
			}

			if (success)
			{
				Message = isAddCall ? new InfoMessageType("Profile successfully added") : new InfoMessageType("Profile successfully updated");

				// Added IDs go in the first argument and updated IDs in the second, with the other
				// left null; listeners on the event bus receive this object along with the sender.
				ReturnPolicyProfilesChangedEventObj eventObj = new ReturnPolicyProfilesChangedEventObj(isAddCall ? savedReturnPolicyProfileIDArray : null, !isAddCall ? savedReturnPolicyProfileIDArray : null, null);
				EventBus<ReturnPolicyProfilesChangedEventObj>.Instance.SendMessage(this, eventObj);
			}
			else
			{
				// result holds the Add/Set response, or the re-read response once that step ran,
				// so the message comes from the last step reached.
				Message = new ErrorMessageType(result.GetFirstErrorMessage);
			}

			return success;
		}

		/// <summary>
		/// Builds the API object from the backing fields and the _siteSupports* flags rather than
		/// from the bound properties.
		/// </summary>
		private ReturnPolicyProfile PopulateReturnPolicyProfile()
		{
			ReturnPolicyProfile rpp = new ReturnPolicyProfile();

			// profileId is sent only when editing, so the service updates that profile; a new
			// profile leaves it unspecified.
			if (_selectedReturnPolicyProfile != null)
			{
				rpp.profileId = Convert.ToInt64(_selectedReturnPolicyProfile["ProfileID"]);
				rpp.profileIdSpecified = true;
			}

			rpp.profileType = ProfileType.RETURN_POLICY;
			// In these generated service types a *Specified field marks a value-type member as
			// present; left false, the member is omitted from the request.
			rpp.profileTypeSpecified = true;

			// The site enum is converted to eBay's numeric site ID.
			rpp.siteId = Convert.ToInt32(eBayAPIManagerType.GetNumericSiteId(_selectedSite));
			rpp.siteIdSpecified = true;

			rpp.profileName = ProfileName;
			rpp.profileDesc = ProfileDesc;

			rpp.returnPolicyInfo = new ReturnPolicyInfo();
			rpp.returnPolicyInfo.returnsAcceptedOption = _returnsAcceptedOption ? "ReturnsAccepted" : "ReturnsNotAccepted";
			rpp.returnPolicyInfo.description = _description;

			// When returns are not accepted, only the accepted option and the description are
			// sent, and every other field stays null.
			if (_returnsAcceptedOption)
			{
				// Each optional field is sent only if the site offers choices for it; a missing
				// selection is sent as null.
				if (_siteSupportsRefundOptions)
				{
					rpp.returnPolicyInfo.refundOption = _selectedRefundOption != null ? _selectedRefundOption.Value : null;
				}

				if (_siteSupportsRestockingFeeValueOptions)
				{
					rpp.returnPolicyInfo.restockingFeeValue = _selectedRestockingFeeValueOption != null ? _selectedRestockingFeeValueOption.Value : null;
				}

				if (_siteSupportsReturnsWithinOptions)
				{
					rpp.returnPolicyInfo.returnsWithinOption = _selectedReturnsWithinOption != null ? _selectedReturnsWithinOption.Value : null;
				}

				rpp.returnPolicyInfo.shippingCostPaidByOption = _buyerPaysReturnShipping ? "Buyer" : "Seller";

				if (_siteSupportsWarranty)
				{
					// Warranty fields are sent only for sites with warranty support, and only
					// inside the returns-accepted branch.
					rpp.returnPolicyInfo.warrantyOfferedOption = _warrantyOfferedOption ? "WarrantyOffered" : "None";
					rpp.returnPolicyInfo.warrantyDurationOption = _selectedWarrantyDurationOption != null ? _selectedWarrantyDurationOption.Value : null;
					rpp.returnPolicyInfo.warrantyTypeOption = _selectedWarrantyTypeOption != null ? _selectedWarrantyTypeOption.Value : null;
				}
			}
			return rpp;
		}

		/// <summary>
		/// This method sets the <c>SelectedRefundOption</c>
		/// </summary>
		/// <param name="refundOption">refundOption</param>
		private void SetSelectedRefundOption(string refundOption)
		{
			if (_availableRefundOptions == null)
			{
				return;
			}
			// Picks the option whose raw Value equals the stored code, and the first match wins.
			// No match, including a null code, leaves the selection unchanged.
			foreach (NameValueDOType nvDO in _availableRefundOptions)
			{
				if (nvDO.Value.Equals(refundOption))
				{
					SelectedRefundOption = nvDO;
					break;
				}
			}
		}

		/// <summary>
		/// Same lookup as SetSelectedRefundOption against the returns-within list; e.g. the stored
		/// code Days_30 selects the entry shown as "30 days".
		/// </summary>
		private void SetSelectedReturnsWithinOption(string returnsWithinOption)
		{
			if (_availableReturnsWithinOptions == null)
			{
				return;
			}
			foreach (NameValueDOType nvDO in _availableReturnsWithinOptions)
			{
				if (nvDO.Value.Equals(returnsWithinOption))
				{
					SelectedReturnsWithinOption = nvDO;
					break;
				}
			}
		}

		/// <summary>
		/// Same lookup against the restocking list; e.g. Percent_10 selects the entry shown as "10
		/// %".
		/// </summary>
		private void SetSelectedRestockingFeeValueOption(string restockingFeeValueOption)
		{
			if (_availableRestockingFeeValueOptions == null)
			{
				return;
			}
			foreach (NameValueDOType nvDO in _availableRestockingFeeValueOptions)
			{
				if (nvDO.Value.Equals(restockingFeeValueOption))
				{
					SelectedRestockingFeeValueOption = nvDO;
					break;
				}
			}
		}

		/// <summary>
		/// Same lookup against the warranty type list, matching the raw code, not the shortened
		/// display name.
		/// </summary>
		private void SetWarrantyTypeOption(string warrantyTypeOption)
		{
			if (_availableWarrantyTypeOptions == null)
			{
				return;
			}
			foreach (NameValueDOType nvDO in _availableWarrantyTypeOptions)
			{
				if (nvDO.Value.Equals(warrantyTypeOption))
				{
					SelectedWarrantyTypeOption = nvDO;
					break;
				}
			}
		}

		/// <summary>
		/// Same lookup against the warranty duration list; e.g. Months_6 selects the entry shown as
		/// "6 months".
		/// </summary>
		private void SetWarrantyDurationOption(string warrantyDurationOption)
		{
			if (_availableWarrantyDurationOptions == null)
			{
				return;
			}
			foreach (NameValueDOType nvDO in _availableWarrantyDurationOptions)
			{
				if (nvDO.Value.Equals(warrantyDurationOption))
				{
					SelectedWarrantyDurationOption = nvDO;
					break;
				}
			}
		}
		#endregion
	}
}
