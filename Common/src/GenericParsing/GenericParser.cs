using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GenericParsing
{
    /// <summary>
    /// Reads a delimited text file row by row. Set the options after SetDataSource and before the
    /// first Read. Fields may be enclosed in TextQualifier, inside which delimiters and line breaks
    /// are kept and a doubled qualifier stands for one. Empty lines are skipped.
    /// </summary>
    public class GenericParser : IDisposable
    {
        string _dataSource;
        TextReader _reader;
        ParserState _state = ParserState.NoDataSource;
        string[] _columnNames;
        string[] _values;
        int _expectedColumnCount;

        public char ColumnDelimiter { get; set; } = ',';
        public char? TextQualifier { get; set; } = '"';
        public bool FirstRowHasHeader { get; set; }
        /// <summary>
        /// When set, every row must have as many columns as the first row (the header, if any).
        /// </summary>
        public bool FirstRowSetsExpectedColumnCount { get; set; }
        /// <summary>
        /// Size in characters of the read buffer.
        /// </summary>
        public int MaxBufferSize { get; set; } = 4096;
        /// <summary>
        /// Number of rows read from the file so far, the header and empty lines included; while a
        /// row is current, its row number in the file.
        /// </summary>
        public int FileRowNumber { get; private set; }

        public void SetDataSource(string path)
        {
            Dispose();
            _dataSource = path;
            _columnNames = null;
            _values = null;
            _expectedColumnCount = 0;
            FileRowNumber = 0;
            _state = ParserState.Ready;
        }

        /// <summary>
        /// Moves to the next data row; false at the end of the file.
        /// </summary>
        public bool Read()
        {
            if (_state == ParserState.Ready)
            {
                _reader = new StreamReader(_dataSource, Encoding.Default, true, MaxBufferSize);
                _state = ParserState.Parsing;
                if (FirstRowHasHeader)
                {
                    _columnNames = ReadRow();
                }
            }
            if (_state != ParserState.Parsing)
            {
                return false;
            }

            _values = ReadRow();
            if (_values == null)
            {
                _state = ParserState.Finished;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Position of the header column with this name, or -1 when there is none.
        /// </summary>
        public int GetColumnIndex(string columnName)
        {
            return _columnNames == null ? -1 : Array.IndexOf(_columnNames, columnName);
        }

        /// <summary>
        /// Value of the named column in the current row; null when the column is absent.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                int columnIndex = GetColumnIndex(columnName);
                return (columnIndex < 0 || _values == null || columnIndex >= _values.Length) ? null : _values[columnIndex];
            }
        }

        public void Dispose()
        {
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
            }
            _state = ParserState.Finished;
        }

        /// <summary>
        /// Next non-empty row split into fields, or null at the end of the file.
        /// </summary>
        string[] ReadRow()
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            while (fields.Count == 0)
            {
                int c = _reader.Read();
                if (c == -1)
                {
                    return null;
                }
                FileRowNumber++;
                bool inQualifier = false;
                for (; c != -1; c = _reader.Read())
                {
                    char ch = (char)c;
                    if (inQualifier)
                    {
                        if (ch != TextQualifier)
                        {
                            field.Append(ch);
                        }
                        else if (_reader.Peek() == ch)
                        {
                            field.Append((char)_reader.Read());
                        }
                        else
                        {
                            inQualifier = false;
                        }
                    }
                    else if (ch == TextQualifier)
                    {
                        inQualifier = true;
                    }
                    else if (ch == ColumnDelimiter)
                    {
                        fields.Add(field.ToString());
                        field.Clear();
                    }
                    else if (ch == '\n')
                    {
                        break;
                    }
                    else if (ch != '\r')
                    {
                        field.Append(ch);
                    }
                }
                if (fields.Count > 0 || field.Length > 0)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
            }

            if (FirstRowSetsExpectedColumnCount)
            {
                if (_expectedColumnCount == 0)
                {
                    _expectedColumnCount = fields.Count;
                }
                else if (fields.Count != _expectedColumnCount)
                {
                    throw new InvalidDataException("Row " + FileRowNumber + " has " + fields.Count + " columns; " + _expectedColumnCount + " expected.");
                }
            }
            return fields.ToArray();
        }
    }
}
