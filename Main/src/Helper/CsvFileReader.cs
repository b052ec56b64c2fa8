using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Main.Helper
{
    /// <summary>
    /// The fields of one CSV line.
    /// </summary>
    public class CsvRow : List<string>
    {
    }

    /// <summary>
    /// Reads a CSV file line by line. Fields are separated by commas; a field in double quotes may
    /// hold commas and doubled quotes ("") that stand for one quote.
    /// </summary>
    public class CsvFileReader : StreamReader
    {
        public CsvFileReader(string fileName)
            : base(fileName)
        {
        }

        /// <summary>
        /// Fills row with the fields of the next non-empty line; false at the end of the file.
        /// </summary>
        public bool ReadRow(CsvRow row)
        {
            string line;
            do
            {
                line = ReadLine();
                if (line == null)
                    return false;
            } while (line.Length == 0);

            row.Clear();
            int pos = 0;
            while (pos <= line.Length)
            {
                StringBuilder value = new StringBuilder();
                if (pos < line.Length && line[pos] == '"')
                {
                    pos++;
                    while (pos < line.Length)
                    {
                        if (line[pos] == '"')
                        {
                            if (pos + 1 < line.Length && line[pos + 1] == '"')
                            {
                                pos++;
                            }
                            else
                            {
                                pos++;
                                break;
                            }
                        }
                        value.Append(line[pos++]);
                    }
                    while (pos < line.Length && line[pos] != ',')
                        pos++;
                }
                else
                {
                    while (pos < line.Length && line[pos] != ',')
                        value.Append(line[pos++]);
                }
                row.Add(value.ToString());
                pos++;
            }
            return true;
        }
    }
}
