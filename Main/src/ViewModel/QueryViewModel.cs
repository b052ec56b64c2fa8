/*
 * Holds the state of one search row, which is a chosen field, an operator and one or two values,
 * and turns it into a SQL condition fragment. Picking a field clears the entered values, raises
 * change notices for the input-visibility properties and rebuilds the operator list for that
 * field's data type. Rebuilding the list selects the first operator alphabetically, and that
 * selection clears the values again. The Visibility-named string properties decide which input
 * control is shown: a combo box when the field has a non-empty AvailableValues set or is Bool, a
 * date picker for Date fields, and a text box for the other text or number types. The static
 * GenerateSearchSqlCondition reads its inputs only from its parameters and reports errors through
 * its return string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Main.DataObject;
using System.Windows;
using Main.DatabaseManager;
using System.Linq.Expressions;
using System.Globalization;

namespace Main.ViewModel
{
    /// <summary>
    /// ViewModel for all Query User Controls
    /// Holds the instance of QueryDO as the Logical View
    /// Controller is the corresponding User Control
    /// </summary>

    public class QueryViewModel : BaseViewModel, IComparer<QueryOperator>
    {
        /// <summary>
        /// Shared operator instances used by every view model; Compare sorts them by Title, so
        /// these strings also fix their order in the list.
        /// </summary>
        private static QueryOperator EqualTo = new QueryOperator("Equal to", OperationEnum.EqualTo);
        private static QueryOperator NotEqualTo = new QueryOperator("Not equal to", OperationEnum.NotEqualTo);
        private static QueryOperator LessThan = new QueryOperator("Less than", OperationEnum.LessThan);
        private static QueryOperator LessThanEqualTo = new QueryOperator("Less than equal to", OperationEnum.LessThanEqualTo);
        private static QueryOperator GreaterThan = new QueryOperator("Greater than", OperationEnum.GreaterThan);
        private static QueryOperator GreaterThanEqualTo = new QueryOperator("GreaterThan than equal to", OperationEnum.GreaterThanEqualTo);
        private static QueryOperator Contains = new QueryOperator("Contains", OperationEnum.Contains);
        private static QueryOperator StartingWith = new QueryOperator("Starting with", OperationEnum.StartingWith);
        private static QueryOperator EndingWith = new QueryOperator("Ending with", OperationEnum.EndingWith);
        private static QueryOperator DoesNotContain = new QueryOperator("Does not contain", OperationEnum.DoesNotContain);
        private static QueryOperator NotStartingWith = new QueryOperator("Not starting with", OperationEnum.NotStartingWith);
        private static QueryOperator NotEndingWith = new QueryOperator("Not ending with", OperationEnum.NotEndingWith);
        private static QueryOperator Between = new QueryOperator("Between", OperationEnum.Between);
        private List<QueryFieldDO> _availableQueryFields;
        public List<QueryFieldDO> AvailableQueryFields
        {
            get { return _availableQueryFields; }
            set
            {
                // Notifies only when a different list reference is assigned; changing the contents
                // of the current list raises nothing.
                if (_availableQueryFields != value)
                {
                    _availableQueryFields = value;
                    OnPropertyChanged("AvailableQueryFields");
                }
            }
        }

        
        private QueryFieldDO _selectedQueryField;
        /// <summary>
        /// The field to query for
        /// </summary>
        public QueryFieldDO SelectedQueryField
        {
            get
            {
                return _selectedQueryField;
            }
            set
            {
                // When a new field is picked, the old values are cleared first so a value typed
                // for one data type is never carried over to another.
                if (_selectedQueryField != value)
                {
                    _selectedQueryField = value;
                    Value1ToSearch = null;
                    Value2ToSearch = null;
                    OnPropertyChanged("SelectedQueryField");
                    OnPropertyChanged("Value1ToSearch");
                    OnPropertyChanged("Value2ToSearch");
                    OnPropertyChanged("TextBoxVisibility");
                    OnPropertyChanged("ComboBoxVisibility");
                    OnPropertyChanged("DatePickerTextBoxVisibility");
                    OnPropertyChanged("RangeVisibility");
                    OnPropertyChanged("AvailableValues");
                    // Runs after the notifications above; it sets SelectedOperator, which clears
                    // the values again and raises RangeVisibility a second time for the new
                    // operator.
                    BuildListOfAvailableOperators(_selectedQueryField.DataType);
                }
            }
        }

        private List<QueryOperator> _availableOperators;
        /// <summary>
        /// The list of available operators for the selected query field
        /// </summary>
        public List<QueryOperator> AvailableOperators
        {
            get { return _availableOperators; }
            // Replaced only as a whole by BuildListOfAvailableOperators, so bindings see a new
            // list rather than in-place edits.
            private set { SetNotifyingProperty(() => AvailableOperators, ref _availableOperators, value); }
        }

        private QueryOperator _selectedOperator;
        /// <summary>
        /// The Operator selected by user for the query
        /// </summary>
        public QueryOperator SelectedOperator
        {
            get { return _selectedOperator; }
            set
            {
                // The values are cleared on every assignment, even when the same operator is set
                // again, because this setter has no equality check before the reset.
                Value1ToSearch = null;
                Value2ToSearch = null;
                SetNotifyingProperty(() => SelectedOperator, ref _selectedOperator, value);
                OnPropertyChanged("RangeVisibility");
            }
        }

        /// <summary>
        /// Passes through the selected field's value map; the visibility getters treat a non-empty
        /// map as meaning "pick from a list".
        /// </summary>
        public Dictionary<object, object> AvailableValues
        {
            get
            {
                return SelectedQueryField.AvailableValues;
            }
        }

        private object _value1ToSearch;
        /// <summary>
        /// First value entered by the user to be used for the selected query on the selected query field 
        /// </summary>
        public object Value1ToSearch
        {
            get { return _value1ToSearch; }
            set
            {
                SetNotifyingProperty(() => Value1ToSearch, ref _value1ToSearch, value);
            }
        }


        private object _value2ToSearch;
        /// <summary>
        /// Second value entered by the user for the BETWEEN operator
        /// </summary>
        public object Value2ToSearch
        {
            get { return _value2ToSearch; }
            set
            {
                SetNotifyingProperty(() => Value2ToSearch, ref _value2ToSearch, value);
            }
        }

        public String TextBoxVisibility
        {
            get
            {
                // A non-empty AvailableValues map takes priority over the data type, so such a
                // field gets the combo box and never the text box or date picker.
                if ((SelectedQueryField.AvailableValues != null) && (SelectedQueryField.AvailableValues.Count > 0))
                {
                    return Visibility.Collapsed.ToString();
                }
                else if (SelectedQueryField.DataType == DataTypeEnum.Amount ||
                    SelectedQueryField.DataType == DataTypeEnum.DirPath ||
                    SelectedQueryField.DataType == DataTypeEnum.Number ||
                    SelectedQueryField.DataType == DataTypeEnum.String ||
                    SelectedQueryField.DataType == DataTypeEnum.URL)
                {
                    return Visibility.Visible.ToString();
                }
                return Visibility.Collapsed.ToString();
            }
        }

        public String ComboBoxVisibility
        {
            get
            {
                if ((SelectedQueryField.AvailableValues != null) && (SelectedQueryField.AvailableValues.Count > 0))
                {
                    return Visibility.Visible.ToString();
                }
                else if (SelectedQueryField.DataType == DataTypeEnum.Bool)
                {
                    return Visibility.Visible.ToString();
                }
                return Visibility.Collapsed.ToString();
            }
        }

        public String DatePickerTextBoxVisibility
        {
            get
            {
                if ((SelectedQueryField.AvailableValues != null) && (SelectedQueryField.AvailableValues.Count > 0))
                {
                    return Visibility.Collapsed.ToString();
                }
                else if (SelectedQueryField.DataType == DataTypeEnum.Date)
                {
                    return Visibility.Visible.ToString();
                }
                return Visibility.Collapsed.ToString();
            }
        }

        public String RangeVisibility
        {
            get
            {
                // The second input appears only when the field allows ranges and the operator is
                // Between; Between can be offered for a field whose IsRangeSupported is false, and
                // the second box then stays hidden.
                if (SelectedQueryField.IsRangeSupported && SelectedOperator != null && SelectedOperator.Operation == OperationEnum.Between)
                {
                    return Visibility.Visible.ToString();
                }
                return Visibility.Collapsed.ToString();
            }
        }


       

        public QueryViewModel(BaseViewModel owner)
            : base(owner)
        {
            // Starts with an empty list so the operator control has something to bind to before
            // any field is selected.
            AvailableOperators = new List<QueryOperator>();
        }

        /// <summary>
        /// Builds the available list of operators depending on the datatype of the selected query field
        /// </summary>
        protected void BuildListOfAvailableOperators(DataTypeEnum dataType)
        {
            List<QueryOperator> lst = new List<QueryOperator>();
            // EqualTo is offered for every data type; Bool and any type not named below get only
            // this operator.
            lst.Add(EqualTo);
            if (dataType == DataTypeEnum.Amount || dataType == DataTypeEnum.Date || 
                dataType == DataTypeEnum.Number)
            {
                lst.Add(NotEqualTo);
                lst.Add(LessThan);
                lst.Add(LessThanEqualTo);
                lst.Add(GreaterThan);
                lst.Add(GreaterThanEqualTo);
                lst.Add(Between);
            }
            else if (dataType == DataTypeEnum.DirPath || dataType == DataTypeEnum.String ||
                dataType == DataTypeEnum.URL)
            {
                lst.Add(NotEqualTo);
                lst.Add(Contains);
                lst.Add(StartingWith);
                lst.Add(EndingWith);
                lst.Add(DoesNotContain);
                lst.Add(NotStartingWith);
                lst.Add(NotEndingWith);
            }
            // Sorts by Title using this class as the comparer. A Number field therefore starts
            // with "Between" and a String field with "Contains", since those sort first.
            lst.Sort(this);
            AvailableOperators = lst;
            // Selecting the first entry always gives the user a valid operator, and through the
            // SelectedOperator setter it also clears both values.
            SelectedOperator = AvailableOperators[0];
        }



        public int Compare(QueryOperator x, QueryOperator y)
        {
            // Plain string comparison of titles, which is culture-sensitive, not ordinal.
            return x.Title.CompareTo(y.Title);
        }


        /// <summary>
        /// Returns an empty string on success with the fragment in sqlCondition, or a user-facing
        /// message on failure, in which case sqlCondition may hold a partly built text. The column
        /// is always written as prefix.ColumnName.
        /// </summary>
        public static String GenerateSearchSqlCondition(QueryFieldDO queryField, QueryOperator queryOperator, object srchValue1, object srchValue2, out String sqlCondition)
        {
            sqlCondition = String.Empty;
            String prefix = BaseDatabaseManagerType.GetTablePrefix(queryField.TableName);

            // An empty or whitespace first value is an error, except for EqualTo and NotEqualTo on
            // non-Bool fields, where it means "search for missing values".
            if (srchValue1 == null || String.IsNullOrWhiteSpace(srchValue1.ToString()))
            {
                if (queryOperator.Operation == OperationEnum.EqualTo || queryOperator.Operation == OperationEnum.NotEqualTo)
                {
                    if (queryField.DataType == DataTypeEnum.Bool)
                    {
                        return "Please select a value to search";
                    }
                    else
                    {
                        if (queryOperator.Operation == OperationEnum.EqualTo)
                        {
                            // For example, with prefix p and column Name this gives " (p.Name IS
                            // NULL OR p.Name = '') ", treating NULL and the empty string alike.
                            sqlCondition = sqlCondition + " (" + prefix + "." + queryField.ColumnName + " IS NULL OR " + prefix + "." + queryField.ColumnName + " = '') ";
                        }
                        else
                        {
                            sqlCondition = sqlCondition + " (" + prefix + "." + queryField.ColumnName + " IS NOT NULL AND " + prefix + "." + queryField.ColumnName + " != '') ";
                        }
                        // This path returns before the final wrapping step, so its result keeps
                        // only the parentheses written here.
                        return String.Empty;
                    }
                }
                else
                {
                    return "Starting value must be entered for the selected operation.";
                }
            }
            else
            {
                // Starts the normal condition as column, operator symbol and a trailing space; the
                // value is appended below according to the operator and data type.
                sqlCondition = sqlCondition + prefix + "." + queryField.ColumnName + " " + queryOperator.OperationSymbol + " ";
            }

            if (queryOperator.Operation == OperationEnum.Contains ||
               queryOperator.Operation == OperationEnum.DoesNotContain)
            {
                // Single quotes are doubled so the value stays inside the literal, and % and _ are
                // put in brackets so they match as literal characters rather than wildcards:
                // 50%_off becomes '%50[%][_]off%'.
                srchValue1 = (srchValue1 as String).Replace("'", "''");
                srchValue1 = (srchValue1 as String).Replace("%", "[%]");
                srchValue1 = (srchValue1 as String).Replace("_", "[_]");
                sqlCondition = sqlCondition + "'%" + srchValue1 + "%'";
            }
            else if (queryOperator.Operation == OperationEnum.StartingWith ||
               queryOperator.Operation == OperationEnum.NotStartingWith)
            {
                srchValue1 = (srchValue1 as String).Replace("'", "''");
                srchValue1 = (srchValue1 as String).Replace("%", "[%]");
                srchValue1 = (srchValue1 as String).Replace("_", "[_]");
                // Only a trailing wildcard is added, so "ab" becomes 'ab%' and matches values that
                // begin with ab.
                sqlCondition = sqlCondition + "'" + srchValue1 + "%'";
            }
            else if (queryOperator.Operation == OperationEnum.EndingWith ||
               queryOperator.Operation == OperationEnum.NotEndingWith)
            {
                srchValue1 = (srchValue1 as String).Replace("'", "''");
                srchValue1 = (srchValue1 as String).Replace("%", "[%]");
                srchValue1 = (srchValue1 as String).Replace("_", "[_]");
                // Only a leading wildcard is added, so "ab" becomes '%ab' and matches values that
                // end with ab.
                sqlCondition = sqlCondition + "'%" + srchValue1 + "'";
            }
            else
            {
                if (queryField.DataType == DataTypeEnum.Amount || queryField.DataType == DataTypeEnum.Number)
                {
                    try
                    {
                        // The entered text is read as a number and appended unquoted, with a '.'
                        // decimal point whatever the culture.
                        double d = Convert.ToDouble(srchValue1);
                        sqlCondition = sqlCondition + d.ToString(CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return "Starting value is not numeric";
                    }
                }
                else
                {
                    if (queryField.DataType == DataTypeEnum.Date)
                    {
                        try
                        {
                            // The date is converted to UTC and written in ISO form without time
                            // zone, then quoted by the line below like any other text value.
                            srchValue1 = Convert.ToDateTime(srchValue1).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            return "Starting value is not a valid date";
                        }
                    }
                    // Values for all other data types are quoted, with single quotes doubled, so
                    // O'Brien becomes 'O''Brien'.
                    sqlCondition = sqlCondition + "'" + srchValue1.ToString().Replace("'", "''") + "'";
                }

                // The upper bound is added only for Between with a non-null second value; if the
                // second value is null the condition keeps just the first comparison.
                if (queryOperator.Operation == OperationEnum.Between && srchValue2 != null)
                {
                    if (queryField.DataType == DataTypeEnum.Amount || queryField.DataType == DataTypeEnum.Number)
                    {
                        try
                        {
                            double d = Convert.ToDouble(srchValue2);
                            // The upper bound is inclusive, so Between 10 and 20 on column
                            // p.Amount ends in " AND p.Amount <= 20".
                            sqlCondition = sqlCondition + " AND " + prefix + "." + queryField.ColumnName +
                                " <= " + d.ToString(CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            return "Ending value is not numeric";
                        }
                    }
                    else
                    {
                        if (queryField.DataType == DataTypeEnum.Date)
                        {
                            try
                            {
                                // The end value is taken to UTC first, and the next line then adds
                                // one day minus one second, so an end time T becomes T plus
                                // 23:59:59 and stays inclusive.
                                srchValue2 = Convert.ToDateTime(srchValue2).ToUniversalTime();
                                srchValue2 = (srchValue2 as DateTime?).Value.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                                return "Ending value is not a valid date";
                            }
                        }
                        sqlCondition = sqlCondition + " AND " + prefix + "." + queryField.ColumnName +
                            " <= ";
                        // The end value is quoted and escaped in the same way as the start value.
                        sqlCondition = sqlCondition + "'" + srchValue2.ToString().Replace("'", "''") + "'";
                    }
                }
            }
            // Wraps the whole condition, including any Between upper bound, so that callers can
            // join several conditions with AND or OR without changing their meaning.
            sqlCondition = "(" + sqlCondition + ")";
            return String.Empty;
        }
    }
}
