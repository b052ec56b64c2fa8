/*
 * Static helpers for WPF applications on Windows. They pump the WPF dispatcher so queued UI work
 * can run during long tasks, and format string collections as single-quoted comma lists. They copy
 * and compare DataTables, collections and nullable bools, map unit abbreviations to a
 * measurement-system name, and read operating-system and hardware data through WMI. They also
 * shift DateTime values and DataTable date columns between UTC and local time, and name the
 * running Windows version. The only state is one eagerly created instance, which DoEvents uses to
 * reach the instance methods DoEvents2 and ExitFrame.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Management;

using System.Data.SqlClient;

namespace Common
{
    public class UtilsType   
    {
        /// <summary>
        /// Created by the static initializer before first use; Instance returns this same object
        /// every time.
        /// </summary>
        static UtilsType _instance = new UtilsType();
        public static UtilsType Instance
        {
            get{ return _instance; }
        }
       

        /// <summary>
        /// Lets pending dispatcher work run before returning. Every exception is swallowed,
        /// including the one thrown when Application.Current is null outside a WPF application, so
        /// a call that did nothing looks the same to the caller as one that worked.
        /// </summary>
        public static void DoEvents()
        {
            try
            {
                _instance.DoEvents2();
            }
            catch (Exception)
            {
            }
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public  void  DoEvents2() 
        { 
            // A DispatcherFrame keeps its nested message loop running until its Continue property
            // becomes false.
            DispatcherFrame frame = new DispatcherFrame();  

            // ExitFrame is scheduled at Background priority, below input and rendering, so
            // higher-priority queued work is processed before it. ExitFrame then clears the
            // frame's Continue flag, and PushFrame's nested loop stops.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);  
            Dispatcher.PushFrame(frame);  
        }  
        
        /// <summary>
        /// The dispatcher callback receives the frame as its argument and stops it; Invoke's return
        /// value is not used here, so the callback returns null.
        /// </summary>
        public object ExitFrame(object f)  
        {   
            ((DispatcherFrame)f).Continue = false;  
  
            return null;  
        }

        /// <summary>
        /// Wraps each element in single quotes and joins them with commas and no spaces, so
        /// {"x","y"} gives 'x','y'. A null array or an empty array gives an empty string, and a
        /// null element becomes ''.
        /// </summary>
        public static string StringArrayToCSV(string[] arrOfStrings)
        {
            if (arrOfStrings == null)
            {
                return String.Empty;
            }

            StringBuilder strBldr = new StringBuilder();
            // Because of firstPass, a comma goes before every element except the first, so the
            // result never ends with a comma.
            bool firstPass = true;

            foreach (string str in arrOfStrings)
            {
                if (!firstPass)
                {
                    strBldr.Append(",");
                }
                else
                {
                    firstPass = false;
                }
                strBldr.Append("'" + str +"'");
            }

            return strBldr.ToString();
        }

        

        /// <summary>
        /// Copies the collection to an array and reuses StringArrayToCSV, so the output format
        /// matches it exactly.
        /// </summary>
        public static string StringListToCSV(MyObservableCollection<string> listOfStrings)
        {
            return StringArrayToCSV(listOfStrings.ToArray());
        }

        /// <summary>
        /// Uses the same quoting and comma rules; the element order is the HashSet's enumeration
        /// order, which is not specified.
        /// </summary>
        public static string StringSetToCSV(HashSet<string> setOfStrings)
        {
            if (setOfStrings == null)
            {
                return String.Empty;
            }

            StringBuilder strBldr = new StringBuilder();
            bool firstPass = true;

            foreach (string str in setOfStrings)
            {
                if (!firstPass)
                {
                    strBldr.Append(",");
                }
                else
                {
                    firstPass = false;
                }
                strBldr.Append("'" + str + "'");
            }

            return strBldr.ToString();
        }

        /// <summary>
        /// Uses the same quoting and comma rules for any ICollection&lt;string&gt;, so it accepts
        /// lists and sets alike.
        /// </summary>
        public static string StringCollectionToCSV(ICollection<string> setOfStrings)
        {
            if (setOfStrings == null)
            {
                return String.Empty;
            }

            StringBuilder strBldr = new StringBuilder();
            bool firstPass = true;

            foreach (string str in setOfStrings)
            {
                if (!firstPass)
                {
                    strBldr.Append(",");
                }
                else
                {
                    firstPass = false;
                }
                strBldr.Append("'" + str + "'");
            }

            return strBldr.ToString();
        }

        /// <summary>
        /// Formats each element through ToString inside single quotes, so {1,2} gives '1','2'. A
        /// null element of a reference type throws NullReferenceException when its ToString is
        /// called.
        /// </summary>
        public static string CollectionToCSV<T>(ICollection<T> collection, bool generateQuoted = false)
        {
            if (collection == null)
            {
                return String.Empty;
            }

            StringBuilder strBldr = new StringBuilder();
            bool firstPass = true;

            foreach (T t in collection)
            {
                if (!firstPass)
                {
                    strBldr.Append(",");
                }
                else
                {
                    firstPass = false;
                }
                if (generateQuoted)
                {
                    strBldr.Append("'" + t.ToString() + "'");
                }
                else
                {
                    strBldr.Append("'" + t.ToString() + "'");
                }
            }

            return strBldr.ToString();
        }

        /// <summary>
        /// Runs a new WMI query against Win32_OperatingSystem on every get. It maps each property
        /// name to its value as a string, or to null when WMI returns no value. If the query
        /// returned more than one object, the repeated property names would make Add throw.
        /// </summary>
        public static IDictionary<string, string> GetSystemInfo
        {
            get
            {
                IDictionary<string, string> toReturn = new Dictionary<string, string>();
                ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                ManagementObjectCollection moc = mos.Get();

                foreach (ManagementObject os in moc)
                {
                    PropertyDataCollection properties = os.Properties;
                    foreach (PropertyData p in properties)
                    {
                        if (p.Value != null)
                        {
                            toReturn.Add(p.Name, p.Value.ToString());
                        }
                        else
                        {
                            toReturn.Add(p.Name, null);
                        }
                    }
                }
                
                return toReturn;
            }
        }

        /// <summary>
        /// Runs the same WMI query but builds one Name=Value line per property, each ending in
        /// Environment.NewLine. A null value gives "Name=" with nothing after it.
        /// </summary>
        public static string GetSystemInfoAsString
        {
            get
            {
                string toReturn = "";
                ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                ManagementObjectCollection moc = mos.Get();

                foreach (ManagementObject os in moc)
                {
                    PropertyDataCollection properties = os.Properties;
                    foreach (PropertyData p in properties)
                    {
                        if (p.Value != null)
                        {
                            toReturn += p.Name + "=" + p.Value.ToString();
                        }
                        else
                        {
                            toReturn += p.Name + "=";
                        }
                        toReturn +=  Environment.NewLine;
                    }
                }

                return toReturn;
            }
        }

        /// <summary>
        /// Copies column names and row values into a new table; a null source gives null. The
        /// copied columns keep only their names, so they take DataColumn's default type, string,
        /// and no keys, constraints or table name carry over.
        /// </summary>
        public static DataTable CreateDuplicateDataTable(DataTable source)
        {
            if (source == null)
            {
                return null;
            }
            DataTable retVal = new DataTable();

            foreach (DataColumn dc in source.Columns)
            {
                DataColumn retValDC = new DataColumn();
                retValDC.ColumnName = dc.ColumnName;
                retVal.Columns.Add(retValDC);
            }

            foreach (DataRow dr in source.Rows)
            {
                DataRow newRow = retVal.NewRow();
                // Copies by position, which lines up because the new columns were added in the
                // source's column order.
                for (int x = 0; x < dr.ItemArray.Length; x++)
                {
                    newRow[x] = dr[x];
                }
                retVal.Rows.Add(newRow);
                // AcceptChanges marks each copied row Unchanged instead of Added, so the copy
                // reports no pending changes.
                newRow.AcceptChanges();
            }
            return retVal;
        }

        /// <summary>
        /// Two null tables are equal. Otherwise the tables must match in column count, row count,
        /// column names in the same order (compared case-sensitively) and row-by-row values as
        /// judged by CompareDataRows. Column types and table names are not compared.
        /// </summary>
        public static bool AreEqual(DataTable table1, DataTable table2)
        {
            if (table1 == null && table2 == null)
            {
                return true;
            }
            else if (table1 == null && table2 != null)
            {
                return false;
            }
            else if (table1 != null && table2 == null)
            {
                return false;
            }

            if (table1.Columns.Count != table2.Columns.Count)
            {
                return false;
            }

            if (table1.Rows.Count != table2.Rows.Count)
            {
                return false;
            }

            bool equalsColumns = true;
            for (int columnIndex = 0; columnIndex < table1.Columns.Count; columnIndex++)
            {
                if (!table1.Columns[columnIndex].ColumnName.Equals(table2.Columns[columnIndex].ColumnName))
                {
                    equalsColumns = false;
                    break;
                }
            }

            if (!equalsColumns)
            {
                return false;
            }

            bool retValue = true;
            for (int rowIndex = 0; rowIndex < table1.Rows.Count; rowIndex++)
            {
                // Rows are paired by position, so the same rows in a different order compare as
                // unequal.
                retValue = CompareDataRows(table1.Rows[rowIndex], table2.Rows[rowIndex]);
                if (!retValue)
                {
                    break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Compares the two rows value by value at each position. Two DBNulls count as equal, a
        /// single DBNull counts as unequal, and any other pair is compared through its ToString
        /// text, so an int 1 and a string "1" match. The row counts of both tables were already
        /// checked in AreEqual.
        /// </summary>
        private static bool CompareDataRows(DataRow dataRow1, DataRow dataRow2)
        {
            bool retVal = true;
            for (int x = 0; x < dataRow1.ItemArray.Length; x++)
            {
                if (dataRow1.ItemArray[x] == DBNull.Value && dataRow2.ItemArray[x] == DBNull.Value)
                {
                    continue;
                }
                else if (dataRow1.ItemArray[x] != DBNull.Value && dataRow2.ItemArray[x] == DBNull.Value)
                {
                    retVal = false;
                    break;
                }
                else if (dataRow1.ItemArray[x] == DBNull.Value && dataRow2.ItemArray[x] != DBNull.Value)
                {
                    retVal = false;
                    break;   
                }
                else if (dataRow1.ItemArray[x].ToString() != dataRow2.ItemArray[x].ToString())
                {
                    retVal = false;
                    break;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Makes a shallow copy: a new collection holding the same elements in the same order. A
        /// null source gives null.
        /// </summary>
        public static MyObservableCollection<T> CreateDuplicateMyObservableCollection<T>(MyObservableCollection<T> sourceList)
        {
            if (sourceList == null)
            {
                return null;
            }

            MyObservableCollection<T> copiedList = new MyObservableCollection<T>();
            for (int index = 0; index < sourceList.Count; index++)
            {
                copiedList.Add(sourceList[index]);
            }

            return copiedList;
        }

        /// <summary>
        /// Makes a shallow copy into a new HashSet that uses the default equality comparer, not the
        /// source set's comparer; a null source gives null.
        /// </summary>
        public static HashSet<T> CreateDuplicate<T>(HashSet<T> sourceList)
        {
            if (sourceList == null)
            {
                return null;
            }

            HashSet<T> copiedList = new HashSet<T>();
            foreach (T t in sourceList)
            {
                copiedList.Add(t);
            }

            return copiedList;
        }

        /// <summary>
        /// Compares in order: both lists must have the same count, and the strings at each index
        /// must match under string ==, which is ordinal and case-sensitive. Two nulls are equal,
        /// and a single null is unequal.
        /// </summary>
        public static bool AreEqual(MyObservableCollection<string> list1, MyObservableCollection<string> list2)
        {
            if (list1 == null && list2 == null)
            {
                return true;
            }
            else if (list1 == null && list2 != null)
            {
                return false;
            }
            else if (list1 != null && list2 == null)
            {
                return false;
            }

            if (list1.Count != list2.Count)
            {
                return false;
            }
            else
            {
                bool areEqualLists = true;
                for (int index = 0; index < list1.Count; index++)
                {
                    if (list1[index] != list2[index])
                    {
                        areEqualLists = false;
                        break;
                    }
                }
                return areEqualLists;
            }
        }

        /// <summary>
        /// Compares regardless of order: the counts must match and every entry of set1 must be
        /// found in set2 under set2's comparer. Because sets hold no duplicates, this means the
        /// sets have the same members. Two empty sets are equal.
        /// </summary>
        public static bool AreEqual(HashSet<string> set1, HashSet<string> set2)
        {
            if (set1 == null && set2 == null)
            {
                return true;
            }
            else if (set1 == null && set2 != null)
            {
                return false;
            }
            else if (set1 != null && set2 == null)
            {
                return false;
            }

            if (set1.Count != set2.Count)
            {
                return false;
            }
            else
            {
                bool areEqualSets = true;
                foreach (string entry in set1)
                {
                    areEqualSets = set2.Contains(entry);
                    if (!areEqualSets)
                    {
                        break;
                    }
                }
                return areEqualSets;
            }
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise the two values are compared;
        /// this gives the same result as == on nullable bools.
        /// </summary>
        public static bool AreEqual(bool? b1, bool? b2)
        {
            if (!b1.HasValue && !b2.HasValue)
            {
                return true;
            }
            else if (!b1.HasValue && b2.HasValue)
            {
                return false;
            }
            else if (b1.HasValue && !b2.HasValue)
            {
                return false;
            }

            return (b1.Value == b2.Value);
        }

        /// <summary>
        /// Lower-cases the unit and checks for an exact match: "in", "ft" or "feet" give "English",
        /// and anything else, such as "cm" or "inch", gives "Metric". A null unit throws
        /// NullReferenceException.
        /// </summary>
        public static string DeduceMeasurementSystemFromDimensionUnit(string unit)
        {
            if (unit.ToLower().Equals("in"))
            {
                return MeasurementSystemCodeType.English.ToString();
            }

            if (unit.ToLower().Equals("ft"))
            {
                return MeasurementSystemCodeType.English.ToString();
            }

            if (unit.ToLower().Equals("feet"))
            {
                return MeasurementSystemCodeType.English.ToString();
            }

            return MeasurementSystemCodeType.Metric.ToString();
        }

        /// <summary>
        /// Only exact matches of "lb", "pound", "oz" or "ounce", in any letter case, give
        /// "English"; "lbs", for example, falls through to "Metric". A null unit throws
        /// NullReferenceException.
        /// </summary>
        public static string DeduceMeasurementSystemFromWeightUnit(string unit)
        {
            if (unit.ToLower().Equals("lb"))
            {
                return MeasurementSystemCodeType.English.ToString();
            }

            if (unit.ToLower().Equals("pound"))
            {
                return MeasurementSystemCodeType.English.ToString();
            }

            if (unit.ToLower().Equals("oz"))
            {
                return MeasurementSystemCodeType.English.ToString();
            }

            if (unit.ToLower().Equals("ounce"))
            {
                return MeasurementSystemCodeType.English.ToString();
            }

            return MeasurementSystemCodeType.Metric.ToString();
        }

        /// <summary>
        /// Builds "processorId:volumeSerial" from the first processor's ProcessorId and the C:
        /// drive's volume serial number. The result is assigned only at the end, so any exception
        /// along the way, such as a missing C: drive or a null property, leaves the return value as
        /// an empty string.
        /// </summary>
        public static string GetUniqueComputerIdentifier()
        {
            string uniqueCompId = string.Empty;
            try
            {
                string CPUInfo = string.Empty;
                ManagementClass managClass = new ManagementClass("win32_processor");
                ManagementObjectCollection managCollection = managClass.GetInstances();
                foreach (ManagementObject managObj in managCollection)
                {
                    // Reads only the first processor instance; if there are none, CPUInfo stays
                    // empty and the result starts with ':'.
                    CPUInfo = managObj.Properties["processorID"].Value.ToString();
                    break;
                }
                string disk = "C";
                ManagementObject disk1 = new ManagementObject("win32_logicaldisk.deviceid=\"" + disk + ":\"");
                disk1.Get();

                string hddInfo = disk1["VolumeSerialNumber"].ToString();
                uniqueCompId = CPUInfo + ":" + hddInfo;
                
            }
            catch(Exception)
            {
            }
            return uniqueCompId;
        }

        /// <summary>
        /// Treats the input as UTC whatever its Kind says. For example, 12:00 returns 14:00 when
        /// the machine's zone is UTC+2, even if the input was already local time.
        /// </summary>
        public  static DateTime UtcToLocalDate(DateTime utcDateTime)
        {
            return DateTime.SpecifyKind(utcDateTime, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// Treats the input as local time whatever its Kind says; for example, 14:00 in a UTC+2
        /// zone gives 12:00 UTC.
        /// </summary>
        public static DateTime LocalToUtcDate(DateTime localDateTime)
        {
            return DateTime.SpecifyKind(localDateTime, DateTimeKind.Local).ToUniversalTime();
        }

        /// <summary>
        /// Rewrites the named column in place, from UTC to local time, in every row that is not
        /// deleted, and leaves DBNull cells unchanged. It does nothing when the table is null or
        /// the column is missing. Writing a value into a row that was Unchanged marks it Modified.
        /// </summary>
        public static void ConvertUtcToLocalDate(DataTable dataTable, string columnName)
        {
            if (dataTable == null)
            {
                return;
            }
            if (!dataTable.Columns.Contains(columnName))
            {
                return;
            }

            DateTime dateTime = DateTime.UtcNow;
            foreach (DataRow dr in dataTable.Rows)
            {
                // Deleted rows are skipped because reading their current values throws
                // DeletedRowInaccessibleException.
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (dr[columnName] != DBNull.Value)
                {
                    dateTime = Convert.ToDateTime(dr[columnName]); ;
                    dr[columnName] = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToLocalTime();
                }
            }
        }

        /// <summary>
        /// Applies the same conversion to several columns; names the table lacks are skipped on
        /// every row. A null columnNames throws once the first row that is not deleted is reached.
        /// </summary>
        public static void ConvertUtcToLocalDate(DataTable dataTable, HashSet<string> columnNames)
        {
            if (dataTable == null)
            {
                return;
            }
            
            DateTime dateTime = DateTime.UtcNow;
            foreach (DataRow dr in dataTable.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                foreach (string columnName in columnNames)
                {
                    if (!dataTable.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    if (dr[columnName] != DBNull.Value)
                    {
                        dateTime = Convert.ToDateTime(dr[columnName]); ;
                        dr[columnName] = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToLocalTime();
                    }
                }
            }
        }

        /// <summary>
        /// Does the reverse of the single-column UTC conversion: each non-null cell is treated as
        /// local time and rewritten as UTC. Deleted rows are skipped, and a null table or a missing
        /// column returns at once.
        /// </summary>
        public static void ConvertLocalToUtcDate(DataTable dataTable, string columnName)
        {
            if (dataTable == null)
            {
                return;
            }
            if (!dataTable.Columns.Contains(columnName))
            {
                return;
            }

            DateTime dateTime = DateTime.UtcNow;
            foreach (DataRow dr in dataTable.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (dr[columnName] != DBNull.Value)
                {
                    dateTime = Convert.ToDateTime(dr[columnName]); ;
                    dr[columnName] = DateTime.SpecifyKind(dateTime, DateTimeKind.Local).ToUniversalTime();
                }
            }
        }

        /// <summary>
        /// Tries the version predicates from oldest to newest and returns the first matching name.
        /// Any platform or version outside the seven pairs they cover falls back to the text of
        /// Environment.OSVersion.
        /// </summary>
        public static string GetOperatingSystemName()
        {
            string strOsName = string.Empty;

            if (IsWin2000())
            {
                strOsName = "Windows 2000";
            }
            else if (IsWinXP())
            {
                strOsName = "Windows XP";
            }
            else if (IsWinXP64OrWinServer2003OrWinServer2003R2())
            {
                strOsName = "Windows XP 64-bit / Windows Server 2003 / Windows Server 2003 R2";
            }
            else if (IsWinVistaOrWinServer2008())
            {
                strOsName = "Windows Vista / Windows Server 2008";
            }
            else if (IsWin7OrWinServer2008R2())
            {
                strOsName = "Windows 7 / Windows Server 2008 R2";
            }
            else if (IsWin8OrWinServer2012())
            {
                strOsName = "Windows 8 / Windows Server 2012";
            }
            else if (IsWin8Dot1OrWinServer2012R2())
            {
                strOsName = "Windows 8.1 / Windows Server 2012 R2";
            }
            else
            {
                strOsName = Environment.OSVersion.ToString();
            }
            return strOsName;
        }

        /// <summary>
        /// Each Is* predicate needs the Win32NT platform and an exact major.minor pair from
        /// Environment.OSVersion: 5.0 for this one, then 5.1, 5.2, 6.0, 6.1, 6.2 and 6.3 for the
        /// later ones.
        /// </summary>
        public static bool IsWin2000()
        {
            OperatingSystem os = Environment.OSVersion;
            return (os.Platform == PlatformID.Win32NT) && (os.Version.Major == 5) && (os.Version.Minor == 0);
        }

        public static bool IsWinXP()
        {
            OperatingSystem os = Environment.OSVersion;
            return (os.Platform == PlatformID.Win32NT) && (os.Version.Major == 5) && (os.Version.Minor == 1);
        }

        public static bool IsWinXP64OrWinServer2003OrWinServer2003R2()
        {
            OperatingSystem os = Environment.OSVersion;
            return (os.Platform == PlatformID.Win32NT) && (os.Version.Major == 5) && (os.Version.Minor == 2);
        }

        public static bool IsWinVistaOrWinServer2008()
        {
            OperatingSystem os = Environment.OSVersion;
            return (os.Platform == PlatformID.Win32NT) && (os.Version.Major == 6) && (os.Version.Minor == 0);
        }

        public static bool IsWin7OrWinServer2008R2()
        {
            OperatingSystem os = Environment.OSVersion;
            return (os.Platform == PlatformID.Win32NT) && (os.Version.Major == 6) && (os.Version.Minor == 1);
        }

        public static bool IsWin8OrWinServer2012()
        {
            OperatingSystem os = Environment.OSVersion;
            return (os.Platform == PlatformID.Win32NT) && (os.Version.Major == 6) && (os.Version.Minor == 2);
        }

        public static bool IsWin8Dot1OrWinServer2012R2()
        {
            OperatingSystem os = Environment.OSVersion;
            return (os.Platform == PlatformID.Win32NT) && (os.Version.Major == 6) && (os.Version.Minor == 3);
        }
    }
}
