/*
 * Holds one shipping service option as a plain data object derived from BaseDOType: an ID, three
 * nullable flags, four nullable costs, a priority, a minimum and maximum shipping time, and two
 * strings. Each property reads and writes its own backing field. The setters assign only when the
 * new value differs and call nothing else, so an update triggers no change notification.
 */
using Common;
using Common.DataObject;

namespace Main.DataObject {
	public class ShippingServiceOptionDOType : BaseDOType {
		/// <summary>
		/// Not nullable, so a new instance holds ID 0 until a caller sets it, while every other
		/// field starts as null.
		/// </summary>
		private long _shippingServiceOptionID;
		private bool? _isDomestic;
		private bool? _expeditedService;
		private bool? _freeShipping;
		/// <summary>
		/// Comparisons on double? use lifted nullable equality: null equals only null, so going
		/// from null to 0.0 counts as a change and assigns.
		/// </summary>
		private double? _shippingInsuranceCost;
		/// <summary>
		/// Strings compare by value with !=, so assigning an equal but distinct string instance is
		/// skipped, while null and the empty string count as different.
		/// </summary>
		private string _shippingService;
		private double? _shippingServiceAdditionalCost;
		private double? _shippingServiceCost;
		private int? _shippingServicePriority;
		private double? _shippingSurcharge;
		/// <summary>
		/// Min and max are stored independently and no setter checks that ShippingTimeMin stays at
		/// or below ShippingTimeMax, so callers must keep that order themselves.
		/// </summary>
		private int? _shippingTimeMax;
		private int? _shippingTimeMin;
		private string _shipToLocation;

		public long ShippingServiceOptionID {
			get {
				return _shippingServiceOptionID;
			}
			set {
				if (_shippingServiceOptionID != value) {
					_shippingServiceOptionID = value;
				}
			}
		}
		public bool? IsDomestic {
			get {
				return _isDomestic;
			}
			set {
				if (_isDomestic != value) {
					_isDomestic = value;
				}
			}
		}
		public bool? ExpeditedService {
			get {
				return _expeditedService;
			}
			set {
				if (_expeditedService != value) {
					_expeditedService = value;
				}
			}
		}
		public bool? FreeShipping {
			get {
				return _freeShipping;
			}
			set {
				if (_freeShipping != value) {
					_freeShipping = value;
				}
			}
		}
		public double? ShippingInsuranceCost {
			get {
				return _shippingInsuranceCost;
			}
			set {
				if (_shippingInsuranceCost != value) {
					_shippingInsuranceCost = value;
				}
			}
		}
		public string ShippingService {
			get {
				return _shippingService;
			}
			set {
				if (_shippingService != value) {
					_shippingService = value;
				}
			}
		}
		public double? ShippingServiceAdditionalCost {
			get {
				return _shippingServiceAdditionalCost;
			}
			set {
				if (_shippingServiceAdditionalCost != value) {
					_shippingServiceAdditionalCost = value;
				}
			}
		}
		public double? ShippingServiceCost {
			get {
				return _shippingServiceCost;
			}
			set {
				if (_shippingServiceCost != value) {
					_shippingServiceCost = value;
				}
			}
		}
		public int? ShippingServicePriority {
			get {
				return _shippingServicePriority;
			}
			set {
				if (_shippingServicePriority != value) {
					_shippingServicePriority = value;
				}
			}
		}
		public double? ShippingSurcharge {
			get {
				return _shippingSurcharge;
			}
			set {
				if (_shippingSurcharge != value) {
					_shippingSurcharge = value;
				}
			}
		}
		public int? ShippingTimeMax {
			get {
				return _shippingTimeMax;
			}
			set {
				if (_shippingTimeMax != value) {
					_shippingTimeMax = value;
				}
			}
		}
		public int? ShippingTimeMin {
			get {
				return _shippingTimeMin;
			}
			set {
				if (_shippingTimeMin != value) {
					_shippingTimeMin = value;
				}
			}
		}
		public string ShipToLocation {
			get {
				return _shipToLocation;
			}
			set {
				if (_shipToLocation != value) {
					_shipToLocation = value;
				}
			}
		}

	}
}
