/*
 * Builds an editable two-column list of custom field names and values for one record, then turns
 * the edited list back into text. Initialize loads every custom field defined for a view type and
 * fills each value from the record's CFNamesAndValues text through ExtractAndSetCustomFieldValues.
 * GetCustomFieldValuesAsString later writes the same view back as one name=value entry per line,
 * which is the form Initialize parses.
 */
using System.Data;
using System;
using System.Collections.Generic;
using Common;

namespace Main.ViewModel
{
    public class CustomFieldValuesEditorViewModel : BaseViewModel
    {
        #region Properties

        private DataView _customFieldsAndValues;
        public DataView CustomFieldsAndValues
        {
            get { return _customFieldsAndValues; }
            set
            {
                this.SetNotifyingProperty(() => this.CustomFieldsAndValues, ref _customFieldsAndValues, value);
            }
        }

        #endregion

        #region Fields

        ViewType _viewType;

        #endregion


        #region Constructor

        public CustomFieldValuesEditorViewModel(BaseViewModel owner)
            : base(owner)
        {

        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Rebuilds CustomFieldsAndValues on each call, with one row per custom field defined for
        /// the view type, in the order the database returns them.
        /// </summary>
        internal void Initialize(ViewType viewType, DataRow dataRow)
        {
            _viewType = viewType;

            DataTable allCustomFields = DbManager.GetAllCustomFieldsForViewType(_viewType);

            // With no field definitions the view becomes null, which GetCustomFieldValuesAsString
            // treats as nothing to save.
            if (allCustomFields == null || allCustomFields.Rows.Count == 0)
            {
                this.CustomFieldsAndValues = null;
                return;
            }

            // CFValue is a fake column
            DataTable tableToDisplay = new DataTable();
            DataColumn columnCFName = new DataColumn("CFName", typeof(string));
            DataColumn columnCFValue = new DataColumn("CFValue", typeof(string));

            tableToDisplay.Columns.Add(columnCFName);
            tableToDisplay.Columns.Add(columnCFValue);

            Dictionary<string, string> dictionaryCFNameAndValues = ExtractAndSetCustomFieldValues(dataRow);

            // Load each custom field into a data table
            foreach (DataRow dataRow2 in allCustomFields.Rows)
            {
                string cfName = dataRow2["CFName"] as string;
                // A field missing from the record's text, or a record with no text at all, shows
                // an empty value.
                string cfValue = string.Empty;
                if (dictionaryCFNameAndValues != null && dictionaryCFNameAndValues.ContainsKey(cfName))
                    cfValue = dictionaryCFNameAndValues[cfName];

                DataRow dataRow3 = tableToDisplay.NewRow();

                dataRow3[columnCFName] = cfName;
                dataRow3[columnCFValue] = cfValue;

                tableToDisplay.Rows.Add(dataRow3);
            }


            this.CustomFieldsAndValues = tableToDisplay.AsDataView();
        }

        /// <summary>
        /// Returns null for a null record or for blank text.
        /// </summary>
        private Dictionary<string, string> ExtractAndSetCustomFieldValues(DataRow dataRow)
        {
            if (dataRow == null)
                return null;

            string cfNamesAndValues = dataRow["CFNamesAndValues"] as string;
            if (string.IsNullOrWhiteSpace(cfNamesAndValues))
                return null;

            Dictionary<string, string> dictionaryCFNameAndValues = new Dictionary<string, string>();
            // Splits on each \r and \n character separately, and RemoveEmptyEntries drops the
            // empty piece between them, so both CRLF and LF text work.
            string[] lines = cfNamesAndValues.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                // Splits at the first = only, so A=b=c gives A and b=c. Empty pieces are dropped,
                // so A= or =x leaves one part and that line is skipped.
                string[] cfNameValue = line.Split("=".ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);
                if (cfNameValue == null || cfNameValue.Length != 2)
                    continue;

                // Dictionary.Add throws if a name appears on two lines.
                dictionaryCFNameAndValues.Add(cfNameValue[0], cfNameValue[1]);
            }

            return dictionaryCFNameAndValues;

        }

        /// <summary>
        /// Returns null for a missing or empty view. Otherwise it returns one name=value line per
        /// field with a non-blank value, each line ending in Environment.NewLine, or an empty
        /// string when every value is blank. For example, Color set to Red with Size left blank
        /// gives Color=Red plus a newline.
        /// </summary>
        internal string GetCustomFieldValuesAsString()
        {
            if (CustomFieldsAndValues == null || CustomFieldsAndValues.Count == 0)
                return null;

            string cfNamesAndValues = string.Empty;

            foreach (DataRowView dataRowView in CustomFieldsAndValues)
            {
                if (string.IsNullOrWhiteSpace(dataRowView["CFValue"] as string))
                    continue;

                cfNamesAndValues += (dataRowView["CFName"] as string) + "=" + dataRowView["CFValue"] + Environment.NewLine;
            }

            return cfNamesAndValues;
        }

        #endregion
    }
}
