/*
 * Writes categorised log entries to a text file, usually as CSV lines of date, category and
 * message. It can also append XML dumps of API objects to separate files in the same directory.
 * The constructor validates the path, sets the category flags and opens a writer, falling back to
 * numbered file names if creating the file fails. Every Log call passes through a per-category
 * enable check, then into a buffer that Commit flushes to the file once it is full. Close commits
 * any remaining entries and releases the writer. Static helpers accept a null manager and return
 * false, so callers can log without checking for one.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;


namespace Common
{
    #region Public Classes
    public class LogManagerType
    {
        #region Private Variables
        /// <summary>
        /// The config object the buffer size is read from on every Log call, so a change to
        /// BufferSize takes effect on the next entry.
        /// </summary>
        LogConfigType _logConfig;
        /// <summary>
        /// Stays null if no file could be opened, and becomes null after Close. Log then drops
        /// entries without writing them.
        /// </summary>
        StreamWriter _logWriter;
        LogDataType[] _logBuffer;
        /// <summary>
        /// Number of entries waiting in _logBuffer. It is also the next slot to fill, and Commit
        /// resets it to zero.
        /// </summary>
        int _logIdx = 0;
        /// <summary>
        /// One flag per LogCategory name, indexed by the enum's numeric value. This relies on
        /// categories being numbered from zero without gaps.
        /// </summary>
        bool[] _logCategoriesEnabled = new bool[Enum.GetNames(typeof(LogCategory)).Length];
        /// <summary>
        /// When true, Commit writes "date,category,\"message\"" lines. When false, it writes the
        /// message text alone.
        /// </summary>
        bool _autoTimestamp;
        #endregion

        #region Public constructor and props
        public LogConfigType LogConfig
        {
            get { return _logConfig; }
            set { _logConfig = value; }
        }

        /// <summary>
        /// Order matters here: the path checks and directory creation run before the file is
        /// opened, and the category flags are set before the header is written.
        /// </summary>
        public LogManagerType(string logFileName, bool inDebugMode=false, bool appendMode=false, bool autoTimestamp=true)
        {
            _autoTimestamp = autoTimestamp;

            if(string.IsNullOrWhiteSpace(logFileName))
            {
                throw new InvalidDataException("LogFileName does not specify log file name");
            }

            // A bare name such as "app.csv" has no directory part, so GetDirectoryName returns an
            // empty string and the next check throws.
            string logFilePath = Path.GetDirectoryName(logFileName);
            if (string.IsNullOrWhiteSpace(logFilePath))
            {
                throw new InvalidDataException("LogFileName does not specify log directory name");
            }

            // log directory must exist
            if (Directory.Exists(logFilePath) == false)
            {
                Directory.CreateDirectory(logFilePath);
            }

            _logConfig = new LogConfigType();
            _logConfig.LogFileName = logFileName;

            // set defaults for enabled log categories
            EnableAll();

            // Outside debug mode, Error and Exception stay enabled, along with any category not
            // listed below.
            if (inDebugMode == false)
            {
                Disable(LogCategory.ApiCall);
                Disable(LogCategory.Debug);
                Disable(LogCategory.Info);
                Disable(LogCategory.Performance);
                Disable(LogCategory.SqlCall);
                Disable(LogCategory.Warning);
            }

            // buffer size must be at least 1
            if (_logConfig.BufferSize < 1)
            {
                _logConfig.BufferSize = 1;
            }

            // The buffer length is set here from the current BufferSize and resized on the next
            // Log call if BufferSize changes. With the default of 1, every entry is written as
            // soon as it is logged.
            _logBuffer = new LogDataType[_logConfig.BufferSize];

            // In create mode, a failed attempt moves on to a suffixed name. For example, if
            // "logs/app.csv" cannot be created, the next try is "logs/app.csv_1", up to
            // "logs/app.csv_99". If every attempt fails, _logWriter stays null.
            int fileIdx = 0;
            while(fileIdx < 100)
            {
                try
                {
                    if (appendMode)
                    {
                        _logWriter = File.AppendText(_logConfig.LogFileName);
                    }
                    else
                    {
                        if (fileIdx > 0)
                        {
                            _logWriter = File.CreateText(_logConfig.LogFileName + "_" + fileIdx.ToString());
                        }
                        else
                        {
                            _logWriter = File.CreateText(_logConfig.LogFileName);
                        }
                    }
                }
                catch (Exception)
                {
                    fileIdx++;
                    continue;
                }

                break;
            }
            

            // The header is written only in timestamped mode, because raw lines do not follow the
            // three-column layout. Without a writer there is nothing to write it to.
            if (autoTimestamp && _logWriter != null)
            {
                string csvFileHeader = "Date/Time,Category,Message";
                _logWriter.WriteLine(csvFileHeader);
                _logWriter.Flush();
            }
        }

        /// <summary>
        /// Writes the flag directly, so the change applies to the next Log call for that category.
        /// </summary>
        public void Enable(LogCategory categoryToEnableForLogging)
        {
            _logCategoriesEnabled[(int)categoryToEnableForLogging] = true;
        }

        public void Disable(LogCategory categoryToEnableForLogging)
        {
            _logCategoriesEnabled[(int)categoryToEnableForLogging] = false;
        }

        public void EnableAll()
        {
            for (int catIdx = 0; catIdx < _logCategoriesEnabled.Length; catIdx++)
            {
                _logCategoriesEnabled[catIdx] = true;
            }
        }

        public void DisableAll()
        {
            for (int catIdx = 0; catIdx < _logCategoriesEnabled.Length; catIdx++)
            {
                _logCategoriesEnabled[catIdx] = false;
            }
        }

        public bool IsEnabled(LogCategory logCategory)
        {
            bool isEnabled = _logCategoriesEnabled[(int)logCategory];
            return isEnabled;
        }

        /// <summary>
        /// The static helpers return false for a null manager or a disabled category. They return
        /// true once an entry is queued, even when no file is open.
        /// </summary>
        public static bool LogDebug(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.Debug, logContent);
        }
        public static bool LogInfo(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.Info, logContent);
        }
        public static bool LogWarning(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.Warning, logContent);
        }
        public static bool LogError(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.Error, logContent);
        }
        public static bool LogException(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.Exception, logContent);
        }
        /// <summary>
        /// Walks the InnerException chain and logs the message and then the stack trace at each
        /// level. An exception with one inner exception produces four entries. The walk stops early
        /// if a Log call returns false, which happens when Exception logging is disabled.
        /// </summary>
        public static bool LogException(LogManagerType logManager, Exception exception)
        {
            if (logManager == null) { return false; }

            bool returnValue = true;
            
            // log all inner exceptions
            while (exception != null)
            {
                returnValue = logManager.Log(LogCategory.Exception, exception.Message);
                if (returnValue == false)
                {
                    break;
                }

                returnValue = logManager.Log(LogCategory.Exception, exception.StackTrace);
                if (returnValue == false)
                {
                    break;
                }

                exception = exception.InnerException;
            }
            
            return returnValue;
        }
        public static bool LogPerformance(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.Performance, logContent);
        }
        public static bool LogAPICalls(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.ApiCall, logContent);
        }
        public static bool LogSqlCalls(LogManagerType logManager, string logContent)
        {
            if (logManager == null) { return false; }
            return logManager.Log(LogCategory.SqlCall, logContent);
        }

        /// <summary>
        /// Instance forms of the static helpers above, for callers that hold a manager.
        /// </summary>
        public bool LogDebug(string logContent)
        {
            return LogDebug(this, logContent);
        }
        public bool LogError(string logContent)
        {
            return LogError(this, logContent);
        }
        public bool LogException(Exception exception)
        {
            return LogException(this, exception);
        }
        public bool LogAPICalls(string logContent)
        {
            return LogAPICalls(this, logContent);
        }

        /// <summary>
        /// Serializes the object with XmlSerializer using its runtime type. A null object throws at
        /// GetType. The XML goes to its own file, not through the buffer or _logWriter.
        /// </summary>
        public bool LogApiCallAsXML(object objToLogAsXML, string xmlFileName)
        {
            if (IsEnabled(LogCategory.ApiCall) == false)
            {
                return false;
            }

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            using (StringWriter stringWriter = new StringWriter(stringBuilder))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(objToLogAsXML.GetType());
                xmlSerializer.Serialize(stringWriter, objToLogAsXML);
                stringWriter.Close();
            }

            // Each dump is followed by a line of asterisks, so successive calls appended to the
            // same file stay visually separated.
            LogContentAsXML(stringBuilder.ToString() + Environment.NewLine + "********************************************************************************" + Environment.NewLine, xmlFileName);

            return true;
        }
        public static bool LogApiCallAsXML(LogManagerType logManager, object dataToLogAsXML, string xmlFileName)
        {
            if (logManager == null) { return false; }
            return logManager.LogApiCallAsXML(dataToLogAsXML, xmlFileName);
        }

        /// <summary>
        /// Joins the values with ", " and writes null entries as "null". For example, {1, null,
        /// "a"} becomes "1, null, a". A null array throws at values.Length.
        /// </summary>
        public static bool LogDebugValues(LogManagerType logManager, object[] values)
        {
            if (logManager == null) { return false; }

            StringBuilder sb = new StringBuilder();
            for (int valueIdx = 0; valueIdx < values.Length; valueIdx++)
            {
                if (valueIdx > 0)
                {
                    sb.Append(", ");
                }
                if (values[valueIdx] != null)
                {
                    sb.Append(values[valueIdx].ToString());
                }
                else
                {
                    sb.Append("null");
                }
            }
            logManager.Log(LogCategory.Debug, sb.ToString());

            return true;
        }

        /// <summary>
        /// Commits the partly filled buffer before closing. Entries still buffered when BufferSize
        /// is above 1 reach the file only through this call or the next full buffer.
        /// </summary>
        public void Close()
        {
            if (_logWriter != null)
            {
                Commit();
                _logWriter.Close();
                _logWriter = null;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Does the category check before building the entry, so disabled categories cost no
        /// allocation. The timestamp is taken here, when LogDataType is created.
        /// </summary>
        bool Log(LogCategory category, string logContent)
        {
            if (IsEnabled(category) == false)
            {
                return false;
            }

            LogDataType logData = new LogDataType();
            logData.Category = category;
            logData.Data = logContent;
            Log(logData);

            return true;
        }

        void Log(LogDataType logData)
        {
            if (_logWriter == null)
            {
                return;
            }

            // The lock serializes the buffer index and writer across threads, so two callers
            // cannot claim the same slot.
            lock (this)
            {
                // If BufferSize has changed since the buffer was allocated, pending entries are
                // committed first, so _logIdx is zero before the new array replaces the old one.
                // Values below 1 are treated as 1.
                if (_logBuffer.Length != Math.Max(_logConfig.BufferSize, 1))
                {
                    Commit();
                    _logBuffer = new LogDataType[Math.Max(_logConfig.BufferSize, 1)];
                }
                // With BufferSize 3, the first two entries wait here and the third triggers a
                // Commit that writes all three.
                _logBuffer[_logIdx++] = logData;
                if (_logIdx == _logBuffer.Length)
                {
                    Commit();
                }
            }
        }

        /// <summary>
        /// Writes entries 0 to _logIdx-1 in order, then flushes. An entry logged at 10:00 in
        /// category Error with text "x" becomes the timestamp string followed by ",Error,\"x\"".
        /// </summary>
        void Commit()
        {
            for (int logDataIdx = 0; logDataIdx < _logIdx; logDataIdx++)
            {
                string line = string.Empty;
                if (_autoTimestamp)
                {
                    line = _logBuffer[logDataIdx].Date.ToString() + "," + _logBuffer[logDataIdx].Category.ToString() + ",\"" + _logBuffer[logDataIdx].Data + "\"";
                }
                else
                {
                    line = _logBuffer[logDataIdx].Data;
                }
                _logWriter.WriteLine(line);
            }
            _logIdx = 0;
            _logWriter.Flush();
        }

        /// <summary>
        /// The XML file sits next to the main log. With the log at "logs/app.csv" and name
        /// "api.xml", it appends to "logs/api.xml" in UTF-16 (Encoding.Unicode).
        /// </summary>
        void LogContentAsXML(string xmlContent, string xmlFileName)
        {
            string xmlFilePathName = Path.Combine(Path.GetDirectoryName(_logConfig.LogFileName), xmlFileName);
            File.AppendAllText(xmlFilePathName, xmlContent, Encoding.Unicode);
        }
        #endregion
    }
    #endregion

    #region Public Interface
    public class LogConfigType
    {
        #region Private Variables
        string _logFileName;
        /// <summary>
        /// Defaults to 1, so a new config writes every entry as soon as it is logged.
        /// </summary>
        int _bufferSize = 1;
        #endregion

        #region Public Properties
        public string LogFileName
        {
            get { return _logFileName; }
            set { _logFileName = value; }
        }

        /// <summary>
        /// How much log data to buffer before writing to the file.
        /// </summary>
        public int BufferSize
        {
            get { return _bufferSize; }
            set { _bufferSize = value; }
        }
        #endregion
    }
    #endregion

    #region Private Interface
    /// <summary>
    /// One buffered log entry: its category, its text and the time it was created.
    /// </summary>
    class LogDataType
    {
        #region Private Variables
        LogCategory _logCategory;
        /// <summary>
        /// Initialised when the entry is constructed, so the logged time is when Log was called,
        /// not when Commit wrote it to the file.
        /// </summary>
        DateTime _date = DateTime.Now;
        string _data;
        #endregion

        #region Private Props
        internal DateTime Date
        {
            get { return _date; }
        }

        internal LogCategory Category
        {
            get { return _logCategory; }
            set { _logCategory = value; }
        }

        internal string Data
        {
            get { return _data; }
            set { _data = value; }
        }
        #endregion
    }
    #endregion
}
