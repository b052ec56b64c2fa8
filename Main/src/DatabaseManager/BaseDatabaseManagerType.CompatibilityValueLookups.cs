/*
 * Reads a vehicle-compatibility lookup table, scoped by site and compatible vehicle type, either
 * as sorted distinct values of one property column (for narrowing a choice step by step) or as
 * full matching rows. The code binds the generic PropertyValue1..5 columns in two layouts: in the
 * first, PropertyValue2 is make, 3 is model, 1 is year, 4 is trim or submodel and 5 is engine; in
 * the second (the engine-type and USBoats methods), PropertyValue1 is make, 2 is engine type, 3 is
 * year, 4 is engine and 5 is model. Every query is built as SQL text with @pN placeholders. Each
 * placeholder @pN is filled from array slot N-1 of the array returned by GetDbParameters. The
 * private helpers keep the IN-list placeholders, the array size and the slot positions in step. A
 * second region reads description template groups and templates per site, and merges groups from a
 * description-templates response into the stored table before saving it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using eBayAPIManager.ebaySvc;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region MyTopSellers Compatibility

        /// <summary>
        /// Lists the distinct models (PropertyValue3) for one make (PropertyValue2) in the first
        /// layout, sorted ascending by the database.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllModelsForMake(SiteCodeType siteCode, string compatibleVehicleType, string make, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String sql = "SELECT DISTINCT PropertyValue3 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 ";
            sql += "ORDER BY PropertyValue3";

            // Three placeholders @p1..@p3 fill array slots 0..2, so the slot index is always one
            // less than the placeholder number.
            DbParameter[] dbParameters = GetDbParameters(3);
            // The site is bound as its enum name text, so the SiteID column has to hold those
            // names for any row to match.
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;

            // The optional connection and transaction go to ExecuteSelectSQL unchanged, so a
            // caller can run this lookup inside its own transaction.
            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach(DataRow dataRow in dataTable.Rows)
            {
                // The `as` cast gives null for a DBNull or non-string cell instead of throwing, so
                // the returned collection can hold a null entry.
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct engine types (PropertyValue2) for one make (PropertyValue1) in the
        /// second layout.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllEngineTypesForMake(SiteCodeType siteCode, string compatibleVehicleType, string make, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String sql = "SELECT DISTINCT PropertyValue2 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue1 = @p3 ";
            sql += "ORDER BY PropertyValue2";

            DbParameter[] dbParameters = GetDbParameters(3);
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct years (PropertyValue1) for a make and model in the first layout,
        /// newest first.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllYearsForMakeAndModel(SiteCodeType siteCode, string compatibleVehicleType, string make, string model, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String sql = "SELECT DISTINCT PropertyValue1 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 AND PropertyValue3 = @p4 ";
            // The DESC sort works on the stored values; when years are four-digit strings, text
            // order matches numeric order, so "2011" comes before "2009".
            sql += "ORDER BY PropertyValue1 DESC";


            DbParameter[] dbParameters = GetDbParameters(4);
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;
            dbParameters[3].Value = model;

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct years (PropertyValue3) for a make and engine type in the second
        /// layout, sorted descending like the first-layout year list.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllYearsForMakeAndEngineType(SiteCodeType siteCode, string compatibleVehicleType, string make, string engineType, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String sql = "SELECT DISTINCT PropertyValue3 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue1 = @p3 AND PropertyValue2 = @p4 ";
            sql += "ORDER BY PropertyValue3 DESC";


            DbParameter[] dbParameters = GetDbParameters(4);
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;
            dbParameters[3].Value = engineType;

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct trims (PropertyValue4) for a make, model and any of several years, in
        /// the first layout.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllTrimsForMakeModelAndYears(SiteCodeType siteCode, string compatibleVehicleType, string make, string model, Common.MyObservableCollection<string> years, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT DISTINCT PropertyValue4 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            // The year placeholders start at @p5, right after the four fixed ones; with years
            // ["2010","2011"] the clause becomes IN (@p5, @p6).
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 AND PropertyValue3 = @p4 AND PropertyValue1 IN (" + GetInParameterNames(5, years) + ") ";
            sql += "ORDER BY PropertyValue4";

            // The array needs the four fixed slots plus one per year; two years give six slots,
            // indexes 0..5.
            DbParameter[] dbParameters = GetDbParameters(4 + GetValueCount(years));
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;
            dbParameters[3].Value = model;
            // Slot 4 is the zero-based match for @p5, so the two years in the example go into
            // slots 4 and 5.
            SetInParameterValues(dbParameters, 4, years);

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct engines (PropertyValue5) for make, model, years and trim in the first
        /// layout.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllEnginesForMakeModelYearsAndTrim(SiteCodeType siteCode, string compatibleVehicleType, string make, string model, Common.MyObservableCollection<string> years, string trim, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT DISTINCT PropertyValue5 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            // @p5 is taken by the trim even though it appears after the IN list in the text, so
            // the years start at @p6; three years give @p6, @p7, @p8.
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 AND PropertyValue3 = @p4 AND PropertyValue1 IN (" + GetInParameterNames(6, years) + ") AND PropertyValue4 = @p5 ";
            sql += "ORDER BY PropertyValue5";

            // Five fixed slots plus the years; three years give eight slots, with trim in slot 4
            // and the years in slots 5..7.
            DbParameter[] dbParameters = GetDbParameters(5 + GetValueCount(years));
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;
            dbParameters[3].Value = model;
            dbParameters[4].Value = trim;
            SetInParameterValues(dbParameters, 5, years);

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct models (PropertyValue5) for make, engine type, years and engine
        /// (PropertyValue4) in the second layout.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllModelsForMakeEngineTypeYearsAndEngine(SiteCodeType siteCode, string compatibleVehicleType, string make, string engineType, Common.MyObservableCollection<string> years, string engine, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT DISTINCT PropertyValue5 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            // Same numbering as the trim-to-engine query: @p5 is the engine, and the year
            // placeholders begin at @p6.
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue1 = @p3 AND PropertyValue2 = @p4 AND PropertyValue3 IN (" + GetInParameterNames(6, years) + ") AND PropertyValue4 = @p5 ";
            sql += "ORDER BY PropertyValue5";

            DbParameter[] dbParameters = GetDbParameters(5 + GetValueCount(years));
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;
            dbParameters[3].Value = engineType;
            dbParameters[4].Value = engine;
            SetInParameterValues(dbParameters, 5, years);

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct engines (PropertyValue4) for make, engine type and years in the
        /// second layout.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllEnginesForMakeEngineTypeAndYears(SiteCodeType siteCode, string compatibleVehicleType, string make, string engineType, Common.MyObservableCollection<string> years, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT DISTINCT PropertyValue4 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            // Years filter PropertyValue3 here and start at @p5; their slots begin at index 4.
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue1 = @p3 AND PropertyValue2 = @p4 AND PropertyValue3 IN (" + GetInParameterNames(5, years) + ") ";
            sql += "ORDER BY PropertyValue4";

            DbParameter[] dbParameters = GetDbParameters(4 + GetValueCount(years));
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;
            dbParameters[3].Value = engineType;
            SetInParameterValues(dbParameters, 4, years);

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Lists the distinct submodels (PropertyValue4) for make, model and years; it builds the
        /// same SQL and bindings as the trim list.
        /// </summary>
        public Common.MyObservableCollection<string> GetAllSubmodelsForMakeModelAndYears(SiteCodeType siteCode, string compatibleVehicleType, string make, string model, Common.MyObservableCollection<string> years, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT DISTINCT PropertyValue4 ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 AND PropertyValue3 = @p4 AND PropertyValue1 IN (" + GetInParameterNames(5, years) + ") ";
            sql += "ORDER BY PropertyValue4";

            DbParameter[] dbParameters = GetDbParameters(4 + GetValueCount(years));
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;
            dbParameters[2].Value = make;
            dbParameters[3].Value = model;
            SetInParameterValues(dbParameters, 4, years);

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                oResultCollection.Add(dataRow[0] as string);
            }

            return oResultCollection;
        }

        /// <summary>
        /// Returns all matching rows for make, model and years in the first layout, or null when
        /// any of them is missing.
        /// </summary>
        public DataTable GetAlleBayCompatibilitySearchValues(SiteCodeType siteCode, string compatibleVehicleType, string make, string model, Common.MyObservableCollection<string> years, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Blank or whitespace-only text counts as missing, and the result is null rather than
            // an empty table, so callers must check for null before reading rows.
            if (string.IsNullOrWhiteSpace(make))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(model))
            {
                return null;
            }
            else if (years == null || years.Count == 0)
            {
                return null;
            }
            else
            {
                // SELECT * with no ORDER BY, so the row order is whatever the database returns.
                string sql = "SELECT * ";
                sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
                sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 AND PropertyValue3 = @p4 AND PropertyValue1 IN (" + GetInParameterNames(5, years) + ")";

                DbParameter[] dbParameters = GetDbParameters(4 + GetValueCount(years));
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;
                dbParameters[2].Value = make;
                dbParameters[3].Value = model;
                SetInParameterValues(dbParameters, 4, years);

                DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                return dataTable;
            }
        }

        /// <summary>
        /// Second-layout counterpart: all rows for make (PropertyValue1), engine type
        /// (PropertyValue2) and years (PropertyValue3), or null when any of them is missing.
        /// </summary>
        public DataTable GetAlleBayCompatibilitySearchValuesForUSBoats(SiteCodeType siteCode, string compatibleVehicleType, string make, string engineType, Common.MyObservableCollection<string> years, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            if (string.IsNullOrWhiteSpace(make))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(engineType))
            {
                return null;
            }
            else if (years == null || years.Count == 0)
            {
                return null;
            }
            else
            {
                string sql = "SELECT * ";
                sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
                // Years start at @p5 and fill slots from index 4, matching the four fixed
                // placeholders.
                sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue1 = @p3 AND PropertyValue2 = @p4 AND PropertyValue3 IN (" + GetInParameterNames(5, years) + ")";

                DbParameter[] dbParameters = GetDbParameters(4 + GetValueCount(years));
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;
                dbParameters[2].Value = make;
                dbParameters[3].Value = engineType;
                SetInParameterValues(dbParameters, 4, years);

                DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                return dataTable;
            }
        }

        /// <summary>
        /// Returns the sorted distinct values of any one column, filtered by site, vehicle type and
        /// an arbitrary map from column name to the values allowed for that column.
        /// </summary>
        public Common.MyObservableCollection<string> GetDistincteBayCompatibilitySearchValuesForProperty(SiteCodeType siteCode, string compatibleVehicleType, string propertyNameToReturn, Dictionary<string, Common.MyObservableCollection<string>> propertyNameAndValuesFilter, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // A blank column name gives an empty collection, not null, so callers of this method
            // can always enumerate the result.
            if (string.IsNullOrWhiteSpace(propertyNameToReturn))
            {
                return new Common.MyObservableCollection<string>();
            }
            else
            {
                // The table schema is fetched on every call so that each caller-supplied column
                // name can be checked before it is put into the SQL text.
                DataColumnCollection columns = GetCompatibilitySearchValuesColumns(dbConnection, dbTransaction);
                // An unknown column name throws ArgumentException here, before any data query
                // runs.
                string returnColumnName = GetCompatibilitySearchValuesColumnName(columns, propertyNameToReturn);
                string sql = "SELECT DISTINCT " + returnColumnName + " ";

                // This counter holds the next placeholder number, not an array index; it starts at
                // 3 because @p1 and @p2 are already used for site and type.
                int currentParameterIndex = 3;
                sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
                sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2";

                // With a null filter the query is narrowed only by site and vehicle type.
                if (propertyNameAndValuesFilter != null)
                {
                    //Iterate through our dictionary which maps each column name with one or more column values
                    foreach (string propertyName in propertyNameAndValuesFilter.Keys)
                    {
                        string localPropertyName = propertyName;
                        Common.MyObservableCollection<string> thisPropertyValues = propertyNameAndValuesFilter[localPropertyName];

                        //Handle the case where there is just one column value
                        if (thisPropertyValues.Count == 1)
                        {
                            // A single value becomes an equality test on one placeholder; the
                            // post-increment moves the counter past it.
                            sql += " AND " + GetCompatibilitySearchValuesColumnName(columns, localPropertyName) + " = @p" + currentParameterIndex++;
                        }
                        //Handle the case where there are multiple column values 
                        else
                        {
                            // Several values become an IN list starting at the current number; for
                            // {"Make":["Ford"],"Year":["2010","2011"]} this gives Make = @p3 and
                            // Year IN (@p4, @p5), and the counter ends at 6.
                            sql += " AND " + GetCompatibilitySearchValuesColumnName(columns, localPropertyName) + " IN (" + GetInParameterNames(currentParameterIndex, thisPropertyValues) + ")";
                            currentParameterIndex += thisPropertyValues.Count;
                        }
                    }
                }

                sql += " ORDER BY " + returnColumnName;

                // After the loop the counter is one past the last placeholder, so subtracting 1
                // gives the slot count; the example needs 5 slots.
                DbParameter[] dbParameters = GetDbParameters(currentParameterIndex - 1);
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;

                // The counter restarts as a zero-based array index; slot 2 belongs to @p3. Both
                // passes read the same unchanged dictionary, so its keys come back in the same
                // order and each value lands in the slot its placeholder expects.
                currentParameterIndex = 2;
                if (propertyNameAndValuesFilter != null)
                {
                    //Iterate through our dictionary which maps each column name with one or more column values
                    foreach (string propertyName in propertyNameAndValuesFilter.Keys)
                    {
                        string localPropertyName = propertyName;
                        Common.MyObservableCollection<string> thisPropertyValues = propertyNameAndValuesFilter[localPropertyName];

                        //Handle the case where there is just one column value
                        if (thisPropertyValues.Count == 1)
                        {
                            // A single value goes into the next slot; in the example "Ford" goes
                            // into slot 2, which fills @p3.
                            dbParameters[currentParameterIndex++].Value = thisPropertyValues[0];
                        }
                        //Handle the case where there are multiple column values 
                        else
                        {
                            // Multiple values fill consecutive slots; in the example the two years
                            // go into slots 3 and 4, which fill @p4 and @p5.
                            SetInParameterValues(dbParameters, currentParameterIndex, thisPropertyValues);
                            currentParameterIndex += thisPropertyValues.Count;
                        }
                    }
                }

                DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                Common.MyObservableCollection<string> oResultCollection = new Common.MyObservableCollection<string>();

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The result holds the single selected column, so index 0 is the requested
                    // property; DBNull becomes a null entry.
                    oResultCollection.Add(dataRow[0] as string);
                }

                return oResultCollection;
            }
        }

        //Based on item specifics returned from ebay
        public DataTable GetAlleBayCompatibilitySearchValues(SiteCodeType siteCode, string compatibleVehicleType, Dictionary<string, Common.MyObservableCollection<string>> propertyNameAndValuesFilter, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The schema is read so that every filter key is checked against real column names
            // before it reaches the SQL text.
            DataColumnCollection columns = GetCompatibilitySearchValuesColumns(dbConnection, dbTransaction);

            string sql = "SELECT * ";
            sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
            sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2";

            // Placeholder numbering starts at 3 after the two fixed filters; an empty dictionary
            // leaves it at 3 and gives a two-slot array.
            int currentParameterIndex = 3;
            foreach (string propertyName in propertyNameAndValuesFilter.Keys)
            {
                string localPropertyName = propertyName;
                Common.MyObservableCollection<string> thisPropertyValues = propertyNameAndValuesFilter[localPropertyName];

                //Handle the case where there is just one column value
                if (thisPropertyValues.Count == 1)
                {
                    sql += " AND " + GetCompatibilitySearchValuesColumnName(columns, localPropertyName) + " = @p" + currentParameterIndex++;
                }
                //Handle the case where there are multiple column values 
                else
                {
                    sql += " AND " + GetCompatibilitySearchValuesColumnName(columns, localPropertyName) + " IN (" + GetInParameterNames(currentParameterIndex, thisPropertyValues) + ")";
                    currentParameterIndex += thisPropertyValues.Count;
                }
            }

            // The slot count is the last placeholder number used; one single-value key and one
            // two-value key give 5.
            DbParameter[] dbParameters = GetDbParameters(currentParameterIndex - 1);
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;

            // The restart at slot 2 must follow the same key order as the first loop, which the
            // single unchanged dictionary gives.
            currentParameterIndex = 2;
            foreach (string propertyName in propertyNameAndValuesFilter.Keys)
            {
                string localPropertyName = propertyName;
                Common.MyObservableCollection<string> thisPropertyValues = propertyNameAndValuesFilter[localPropertyName];

                //Handle the case where there is just one column value
                if (thisPropertyValues.Count == 1)
                {
                    dbParameters[currentParameterIndex++].Value = thisPropertyValues[0];
                }
                //Handle the case where there are multiple column values 
                else
                {
                    SetInParameterValues(dbParameters, currentParameterIndex, thisPropertyValues);
                    currentParameterIndex += thisPropertyValues.Count;
                }
            }

            DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            return dataTable;
        }

        /// <summary>
        /// First-layout rows for make, model, years and trim; a missing value at any level returns
        /// null.
        /// </summary>
        public DataTable GetAlleBayCompatibilitySearchValues(SiteCodeType siteCode, string compatibleVehicleType, string make, string model, Common.MyObservableCollection<string> years, string trim, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            if (string.IsNullOrWhiteSpace(make))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(model))
            {
                return null;
            }
            else if (years == null || years.Count == 0)
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(trim))
            {
                return null;
            }
            else
            {
                string sql = "SELECT * ";
                sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
                // The trim is @p5, so the years are numbered from @p6 even though the IN list
                // comes first in the text.
                sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 AND PropertyValue3 = @p4 AND PropertyValue1 IN (" + GetInParameterNames(6, years) + ") AND PropertyValue4 = @p5";

                // Five fixed slots plus one per year; the trim sits in slot 4 and the years start
                // at slot 5.
                DbParameter[] dbParameters = GetDbParameters(5 + GetValueCount(years));
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;
                dbParameters[2].Value = make;
                dbParameters[3].Value = model;
                dbParameters[4].Value = trim;
                SetInParameterValues(dbParameters, 5, years);

                DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                return dataTable;
            }
        }

        /// <summary>
        /// Second-layout rows for make, engine type, years and engine (PropertyValue4); a missing
        /// value returns null.
        /// </summary>
        public DataTable GetAlleBayCompatibilitySearchValuesForUSBoats(SiteCodeType siteCode, string compatibleVehicleType, string make, string engineType, Common.MyObservableCollection<string> years, string engine, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            if (string.IsNullOrWhiteSpace(make))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(engineType))
            {
                return null;
            }
            else if (years == null || years.Count == 0)
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(engine))
            {
                return null;
            }
            else
            {
                string sql = "SELECT * ";
                sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
                // As in the trim overload, @p5 is the engine and the years run from @p6.
                sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue1 = @p3 AND PropertyValue2 = @p4 AND PropertyValue3 IN (" + GetInParameterNames(6, years) + ") AND PropertyValue4 = @p5";

                DbParameter[] dbParameters = GetDbParameters(5 + GetValueCount(years));
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;
                dbParameters[2].Value = make;
                dbParameters[3].Value = engineType;
                dbParameters[4].Value = engine;
                SetInParameterValues(dbParameters, 5, years);

                DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                return dataTable;
            }
        }

        /// <summary>
        /// First-layout rows narrowed to one trim (PropertyValue4) and one engine (PropertyValue5)
        /// as well as make, model and years.
        /// </summary>
        public DataTable GetAlleBayCompatibilitySearchValues(SiteCodeType siteCode, string compatibleVehicleType, string make, string model, Common.MyObservableCollection<string> years, string trim, string engine, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            if (string.IsNullOrWhiteSpace(make))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(model))
            {
                return null;
            }
            else if (years == null || years.Count == 0)
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(trim))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(engine))
            {
                return null;
            }
            else
            {
                string sql = "SELECT * ";
                sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
                // Six fixed placeholders, so the years start at @p7; two years give IN (@p7, @p8).
                sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue2 = @p3 AND PropertyValue3 = @p4 AND PropertyValue1 IN (" + GetInParameterNames(7, years) + ") AND PropertyValue4 = @p5 AND PropertyValue5 = @p6";

                // Two years give eight slots: 0..5 for the fixed values and 6..7 for the years.
                DbParameter[] dbParameters = GetDbParameters(6 + GetValueCount(years));
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;
                dbParameters[2].Value = make;
                dbParameters[3].Value = model;
                dbParameters[4].Value = trim;
                dbParameters[5].Value = engine;
                SetInParameterValues(dbParameters, 6, years);

                DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                return dataTable;
            }
        }

        /// <summary>
        /// Second-layout rows narrowed to engine (PropertyValue4) and model (PropertyValue5); here
        /// the model comes last among the arguments, matching its column.
        /// </summary>
        public DataTable GetAlleBayCompatibilitySearchValuesForUSBoats(SiteCodeType siteCode, string compatibleVehicleType, string make, string engineType, Common.MyObservableCollection<string> years, string engine, string model, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            if (string.IsNullOrWhiteSpace(make))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(engineType))
            {
                return null;
            }
            else if (years == null || years.Count == 0)
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(engine))
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(model))
            {
                return null;
            }
            else
            {
                string sql = "SELECT * ";
                sql += "FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " ";
                // Years start at @p7 after six fixed placeholders, and their slots start at index
                // 6.
                sql += "WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND PropertyValue1 = @p3 AND PropertyValue2 = @p4 AND PropertyValue3 IN (" + GetInParameterNames(7, years) + ") AND PropertyValue4 = @p5 AND PropertyValue5 = @p6";

                DbParameter[] dbParameters = GetDbParameters(6 + GetValueCount(years));
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;
                dbParameters[2].Value = make;
                dbParameters[3].Value = engineType;
                dbParameters[4].Value = engine;
                dbParameters[5].Value = model;
                SetInParameterValues(dbParameters, 6, years);

                DataTable dataTable = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                return dataTable;
            }
        }

        /// <summary>
        /// Treats a null collection as empty, so the callers' size arithmetic gives just the fixed
        /// slots when no values are passed.
        /// </summary>
        private static int GetValueCount(ICollection<string> values)
        {
            return values == null ? 0 : values.Count;
        }

        private static string GetInParameterNames(int firstParameterNumber, ICollection<string> values)
        {
            List<string> parameterNames = new List<string>();
            for (int i = 0; i < GetValueCount(values); i++)
            {
                parameterNames.Add("@p" + (firstParameterNumber + i));
            }
            return string.Join(", ", parameterNames);
        }

        /// <summary>
        /// The start argument is a zero-based slot index, one less than the first placeholder
        /// number given to GetInParameterNames; values are written in list order, so the list order
        /// must match the placeholder order.
        /// </summary>
        private static void SetInParameterValues(DbParameter[] dbParameters, int firstParameterIndex, IList<string> values)
        {
            // A null list writes nothing and leaves those slots untouched.
            if (values == null)
            {
                return;
            }
            for (int i = 0; i < values.Count; i++)
            {
                // The array must already have room for every value; GetDbParameters is sized
                // beforehand from the same count.
                dbParameters[firstParameterIndex + i].Value = values[i];
            }
        }

        /// <summary>
        /// Returns the table's column set without reading any rows, for checking names the callers
        /// pass in.
        /// </summary>
        private DataColumnCollection GetCompatibilitySearchValuesColumns(DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // The condition 1 = 0 is never true, so no rows come back, but the result table still
            // carries every column definition.
            string sql = "SELECT * FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " WHERE 1 = 0";
            return ExecuteSelectSQL(sql, GetDbParameters(0), dbConnection, dbTransaction).Columns;
        }

        /// <summary>
        /// Only names that appear in the fetched column set get past this check, so filter and
        /// return names put into SQL text are limited to the table's own columns.
        /// </summary>
        private static string GetCompatibilitySearchValuesColumnName(DataColumnCollection columns, string columnName)
        {
            if (string.IsNullOrWhiteSpace(columnName) || !columns.Contains(columnName))
            {
                throw new ArgumentException("Unknown column name: " + columnName);
            }
            // The name is returned as the column collection spells it, rather than as the caller
            // passed it.
            return columns[columnName].ColumnName;
        }

        #endregion

        #region Description Templates
        /// <summary>
        /// Returns every stored description template group for one site, ordered by group name.
        /// </summary>
        public DataTable GetAllDescTemplateGroups(SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * ";
            sql += "FROM " + TableNamesEnum.eBayDescTemplateGroups + " ";
            sql += "WHERE SiteID = @p1 ";
            sql += "ORDER BY GroupName";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = siteCode.ToString();

            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Merges the theme groups in a description-templates response into the stored group rows
        /// for one site and saves them. It returns the result of SaveChanges, or false after an
        /// exception has been passed to HandleException.
        /// </summary>
        public bool SaveeBayDescTemplateGroups(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, eBayAPIManager.ebaySvc.GetDescriptionTemplatesResponseType getDescriptionTemplatesResponse, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The response object is created first so the caller's out value always exists, even
            // when an exception is caught.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayDescTemplateGroups;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            // The start time is taken before the try block, so the finally step times the whole
            // operation, including the failure path.
            DateTime proceduresStartTime = DateTime.UtcNow;
            try
            {
                //Get Descriptions Templates already existing in this database for this siteID
                string sql = "SELECT * ";
                sql += "FROM " + TableNamesEnum.eBayDescTemplateGroups + " ";
                sql += "WHERE SiteID = @p1";

                DbParameter[] dbParameters = GetDbParameters(1);
                dbParameters[0].Value = siteCode.ToString();

                // Loads the site's existing rows so that groups already stored are updated in
                // place instead of added again.
                DataTable dtDescTemplateGroups = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                // The two-column key makes SiteId and GroupId unique and non-null within the
                // loaded table, which also constrains the rows added for new groups.
                dtDescTemplateGroups.PrimaryKey = new DataColumn[] { dtDescTemplateGroups.Columns["SiteId"],
                                                                     dtDescTemplateGroups.Columns["GroupId"]
                };
                // The column returned here is kept so that the same column can be removed before
                // saving.
                DataColumn deletedColumn = AddDeletedColumnToTable(dtDescTemplateGroups);

                // A response with no theme groups changes no rows, but the save still runs on the
                // loaded table.
                if (getDescriptionTemplatesResponse.ThemeGroup != null)
                {
                    foreach (ThemeGroupType themeGroup in getDescriptionTemplatesResponse.ThemeGroup)
                    {
                        UpdateDescTemplateGroupData(siteCode, dtDescTemplateGroups, themeGroup);
                    }
                }

                // Removing the added column before SaveChanges comes after every row update, so
                // the update helper can still use the table's full column set.
                RemoveDeletedColumnFromTable(dtDescTemplateGroups, deletedColumn);
                return SaveChanges(dtDescTemplateGroups, TableNamesEnum.eBayDescTemplateGroups.ToString(), dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                // The exception is handled here and not rethrown; execution continues to the false
                // return after the finally step.
                HandleException(ex);
            }
            finally
            {
                // Runs on success, on a caught exception, and after SaveChanges returns, so the
                // timing is always recorded.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - proceduresStartTime).TotalMilliseconds;
            }

            return false;
        }

        /// <summary>
        /// Updates the row for one theme group, or adds a new row: it finds the row by site and
        /// group ID, sets its fields, and adds it only if it is new.
        /// </summary>
        private void UpdateDescTemplateGroupData(SiteCodeType siteCode, DataTable dtDescTemplateGroups, ThemeGroupType themeGroup)
        {
            DataRow dr;
            // The filter quotes both values as text; Select also sees rows added earlier in the
            // same loop, so a group ID that appears twice in one response updates a single row.
            DataRow[] drs = dtDescTemplateGroups.Select(string.Format("SiteId = '{0}' AND GroupId = '{1}'", siteCode.ToString(), themeGroup.GroupID));
            bool addDataRow = false;
            if (drs.Length > 0)
            {
                // Only the first match is used; the primary key allows at most one row per site
                // and group.
                dr = drs[0];
            }
            else
            {
                // A new row stays detached from the table until it is added below.
                dr = dtDescTemplateGroups.NewRow();
                addDataRow = true;
            }

            // Every group found in the response is marked as not deleted, whether it is new or
            // already stored.
            dr["IsDeleted"] = false;
            dr["SiteId"] = siteCode.ToString();
            dr["GroupId"] = themeGroup.GroupID;
            dr["GroupName"] = themeGroup.GroupName;

            if (addDataRow)
            {
                // The row is added only after SiteId and GroupId are set, because the primary key
                // columns do not allow null and adding the row earlier would fail.
                dtDescTemplateGroups.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Returns every stored description template for one site, ordered by template name.
        /// </summary>
        public DataTable GetAllDescTemplates(SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * ";
            sql += "FROM " + TableNamesEnum.eBayDescTemplates + " ";
            sql += "WHERE SiteID = @p1 ";
            sql += "ORDER BY Name";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = siteCode.ToString();

            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        #endregion
    }
}
