/*
 * Holds one dashboard entry: a title, a count and a decimal total, linked to a
 * DashboardWidgetViewModel and tagged with an integer id. The three display values raise change
 * notification only when the new value differs, while Owner and DashboardDOID change without
 * notice.
 */
using Common.DataObject;
using Main.ViewModel;
using System;

namespace Main.Model
{
    public class DashboardWidgetDO : BaseDOType
    {
        private DashboardWidgetViewModel _owner;
        private string _objTitle;
        private Int64 _objCount;
        private Decimal _objTotals;

        /// <summary>
        /// This is a public field, not a property, so assigning it raises no change notification.
        /// </summary>
        public int DashboardDOID;

        public DashboardWidgetViewModel Owner
        {
            get { return _owner; }
            // The setter is private, so only the constructor sets the owner.
            private set
            {
                if (_owner != value)
                {
                    _owner = value;
                }
            }
        }

        public string ObjTitle
        {
            get { return _objTitle; }
            set
            {
                if (_objTitle != value)
                {
                    _objTitle = value;
                    OnPropertyChanged("ObjTitle");
                }
            }
        }

        public Int64 ObjCount
        {
            get { return _objCount; }
            set
            {
                if (_objCount != value)
                {
                    _objCount = value;
                    OnPropertyChanged("ObjCount");
                }
            }
        }

        public Decimal ObjTotals
        {
            get { return _objTotals; }
            set
            {
                if (_objTotals != value)
                {
                    _objTotals = value;
                    OnPropertyChanged("ObjTotals");
                }
            }
        }

        /// <summary>
        /// The defaults of 0 equal the field defaults, so a zero count or total raises no
        /// notification here, but a non-null title does.
        /// </summary>
        public DashboardWidgetDO(DashboardWidgetViewModel owner, int dashboardDOID, String objTitle, int objCount = 0, Decimal totals = 0)
        {
            Owner = owner;
            DashboardDOID = dashboardDOID;
            ObjTitle = objTitle;
            ObjCount = objCount;
            ObjTotals = totals;
        }
    }
}
