/*
 * A user control that edits one DateTime as three parts: a day, an hour and a minute. The parts
 * are kept in sync with the bindable SelectedDateTime dependency property. A change to that
 * property splits it into three backing fields. A change to any part rebuilds a whole value with
 * zero seconds and writes it back through SetValue, and each direction raises PropertyChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Common;

namespace Main.View {
    /// <summary>
    /// Interaction logic for DateTimePickerView.xaml
    /// </summary>
    public partial class DateTimePickerView : UserControl , System.ComponentModel.INotifyPropertyChanged{
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Defaults to DateTime's default value and binds two-way unless a binding says otherwise,
        /// so a parent's binding receives the edits.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty =
            DependencyProperty.Register("SelectedDateTime", typeof(DateTime), typeof(DateTimePickerView), new FrameworkPropertyMetadata(new DateTime(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedDateTimePropertyChanged));

        public DateTime SelectedDateTime {
            get { return (DateTime)GetValue(SelectedDateTimeProperty); }
            set { SetValue(SelectedDateTimeProperty, value); }
        }

        /// <summary>
        /// WPF calls this static callback after the value changes, and it forwards to the instance
        /// method below.
        /// </summary>
        private static void OnSelectedDateTimePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
            var userControl = dependencyObject as DateTimePickerView;
            userControl.OnPropertyChanged("SelectedDateTime");
            userControl.OnSelectedDateTimePropertyChanged(e);
        }

        /// <summary>
        /// Splits the new value into its parts. For example, 14:37:52 on some day gives hour 14 and
        /// minute 37; the seconds are dropped.
        /// </summary>
        private void OnSelectedDateTimePropertyChanged(DependencyPropertyChangedEventArgs e) {
            DateTime newValue = (DateTime)e.NewValue;
            _selectedDate = new DateTime(newValue.Year, newValue.Month, newValue.Day);
            _selectedHour = newValue.Hour;
            _selectedMinute = newValue.Minute;

            // Writing back the same value does not run this callback again, because the dependency
            // property system only calls it when the value differs.
            this.SelectedDateTime = newValue;

            OnPropertyChanged("SelectedDate");
            OnPropertyChanged("SelectedHour");
            OnPropertyChanged("SelectedMinute");
            OnPropertyChanged("SelectedDateTime");
        }

        private DateTime _selectedDate;
        public DateTime SelectedDate {
            get { return _selectedDate; }
            set {
                // The equality check stops repeated writes. The SetValue below re-enters through
                // the callback, which stores the same numbers again.
                if (_selectedDate == value)
                    return;

                _selectedDate = value;

                OnPropertyChanged("SelectedDate");

                // Built from the stored hour and minute with zero seconds, so picking a new day
                // keeps the time of day.
                DateTime newValue = new DateTime(_selectedDate.Year, _selectedDate.Month, _selectedDate.Day, _selectedHour, _selectedMinute, 0);
                this.SetValue(SelectedDateTimeProperty, newValue);
            }
        }

        private int _selectedHour;
        public int SelectedHour {
            get { return _selectedHour; }
            set {
                if (_selectedHour == value)
                    return;

                _selectedHour = value;
                
                OnPropertyChanged("SelectedHour");

                // For example, hour 9 with minute 37 gives 09:37:00 on the stored day. An hour
                // outside 0 to 23 makes the DateTime constructor throw.
                DateTime newValue = new DateTime(_selectedDate.Year, _selectedDate.Month, _selectedDate.Day, _selectedHour, _selectedMinute, 0);
                this.SetValue(SelectedDateTimeProperty, newValue);
            }
        }

        private int _selectedMinute;
        public int SelectedMinute {
            get { return _selectedMinute; }
            set {
                if (_selectedMinute == value)
                    return;

                _selectedMinute = value;

                OnPropertyChanged("SelectedMinute");

                DateTime newValue = new DateTime(_selectedDate.Year, _selectedDate.Month, _selectedDate.Day, _selectedHour, _selectedMinute, 0);
                this.SetValue(SelectedDateTimeProperty, newValue);
            }
        }

        private MyObservableCollection<int> availableHours;
        public MyObservableCollection<int> AvailableHours {
            get { return availableHours; }
            set { availableHours = value; }
        }

        private MyObservableCollection<int> availableMinutes;
        public MyObservableCollection<int> AvailableMinutes {
            get { return availableMinutes; }
            set { availableMinutes = value; }
        }

        /// <summary>
        /// After the layout loads, fills the hour list with 0 to 23 and the minute list with 0 to
        /// 59.
        /// </summary>
        public DateTimePickerView() {
            InitializeComponent();

            this.AvailableHours = new MyObservableCollection<int>();
            for (int hour = 0; hour < 24; hour++) {
                this.AvailableHours.Add(hour);
            }

            this.AvailableMinutes = new MyObservableCollection<int>();
            for (int minute = 0; minute < 60; minute++) {
                this.AvailableMinutes.Add(minute);
            }

            // Only the root element gets this control as its data context. Inner bindings reach
            // the part properties, while the control's own DataContext is still inherited for
            // outside bindings.
            this.RootElement.DataContext = this;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
        }
    }
}
