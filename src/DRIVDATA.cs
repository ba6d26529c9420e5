/*
 * Loads CSV files of driving data into a grid that callers query by row label and column label,
 * and keeps loaded grids in a collection keyed by file name. CSVDrivingData's constructor reads
 * the file through ReadCSVFile. GetCSVData then builds a BaseCSV from the lines: rows keyed by
 * their first cell, an index for each cell of the row whose first cell is "Variables", and
 * per-column lists gathered with a MultiMap. Each GetData overload goes through GetStringValue,
 * which finds the column index and the row and then converts the trimmed cell text to the
 * requested type.
 */
using System;
using System.IO;
using System.Collections;

namespace Agilent.SAFaultDetectives.TestLib 
{
	/// <summary>
	/// Class to load driving data from a CSV format file to be used in measurements.
	/// </summary>
	public class DrivingDataCollection
	{
		#region Variables
		/// <summary>
		/// Keyed by CSVFileName and kept sorted by it.
		/// </summary>
		private SortedList m_collection;		
		#endregion
		
		#region Constructors
        public DrivingDataCollection()
		{
            m_collection = new SortedList();
		}
		#endregion
        
        public void AddDrivingData(CSVDrivingData newData)
        {
            // SortedList.Add throws ArgumentException if a set with the same file name is already
            // stored, so a file can only be added again after Clear.
            m_collection.Add(newData.CSVFileName, newData);
        }

        public CSVDrivingData GetDrivingData(string filename)
        {
            // Yields null, not an exception, when no set was added under filename.
            CSVDrivingData theData = (CSVDrivingData)m_collection[filename];
            return theData;
        }

        public void Clear()
        {
            m_collection.Clear();
        }
	}


    public class CSVDrivingData
    {
        #region Variables
        string m_csvFilename;
        /// <summary>
        /// The constructor replaces this instance with the grid read from the file.
        /// </summary>
        BaseCSV m_drivingdata = new BaseCSV();
        #endregion

        #region Constructor
        public CSVDrivingData(string csvFilename)
        {
            m_csvFilename = csvFilename;
            // Any read or parse error is thrown from here, so no object is made for a bad file.
            // This covers a missing file, a repeated row key, a missing "Variables" row and a
            // repeated column label.
            m_drivingdata = GetCSVData(csvFilename);
        }
        #endregion

        #region Properties
        public string CSVFileName
        {
            get { return m_csvFilename; }
        }

        #endregion
        #region Method
        public void Clear()
        {
            this.m_drivingdata.Clear();
            this.m_csvFilename = "";

        }
        #endregion

        #region Protected Method

        /// <summary>
        /// Example: the lines "Variables,Freq,Level", "B,5" and "A,1,NA" give rows keyed "A", "B"
        /// and "Variables" in that sorted order. The column labels are Variables=0, Freq=1 and
        /// Level=2, and row "B" is padded to ["B","5",""]. m_dataCols then holds
        /// Freq=["1","5","Freq"], Level=["NA","","Level"] and Variables=["A","B","Variables"].
        /// </summary>
        protected BaseCSV GetCSVData(string filename)
        {
            ArrayList keyList = new ArrayList();
            SortedList slist = this.ReadCSVFile(filename, ref keyList);

            BaseCSV  new_csv = new BaseCSV();
            new_csv.m_keyList = (ArrayList)keyList.Clone();
            new_csv.m_dataRows = (SortedList)slist.Clone();
            new_csv.m_filename = filename;

            // GetRowData throws ArgumentException when no line starts with "Variables". That row's
            // first cell is the label itself, so column 0 is the key column and data columns start
            // at 1. Hashtable.Add throws on a repeated label.
            ArrayList varList = new ArrayList(new_csv.GetRowData("Variables"));
            for (int j = 0; j < varList.Count; j++)
                new_csv.m_colLabel.Add(varList[j], j);
            // Row positions follow the sorted key order of m_dataRows, not the order of lines in
            // the file.
            IList keyDataList = new_csv.m_dataRows.GetKeyList();
            for (int i = 0; i < keyDataList.Count; i++)
                new_csv.m_rowLabel.Add(keyDataList[i], i);
            MultiMap columnSelections = new MultiMap();
            for (int i = 0; i < varList.Count; i++)
            {
                for (int j = 0; j < keyDataList.Count; j++)
                {
                    // GetRowData returns the stored list, so the padding below also changes the
                    // row kept in m_dataRows, and later index lookups find "" there instead of
                    // running past the end. Cells beyond the length of the "Variables" row are
                    // never put into any column.
                    ArrayList rowDataList = new_csv.GetRowData(keyDataList[j].ToString());
                    // A row shorter than "Variables" ended in blank cells, so it is filled out with "".
                    while (rowDataList.Count < varList.Count)
                        rowDataList.Add("");
                    // Each column label gets one value per row, in sorted row order, so every list
                    // in m_dataCols has as many entries as there are rows.
                    columnSelections.Add(varList[i], rowDataList[i]);
                }
            }

            foreach (DictionaryEntry table in columnSelections)
                new_csv.m_dataCols.Add(table.Key.ToString(), columnSelections[table.Key]);

            // Clearing drops only the map's entries; the lists were already handed to m_dataCols
            // and stay there.
            columnSelections.Clear();
            return new_csv;
        }

        /// <summary>
        /// Returns rows keyed by their trimmed first cell, each holding all its cells, and appends
        /// each non-empty first cell to keyList in file order.
        /// </summary>
        protected SortedList ReadCSVFile(string filename, ref ArrayList keyList)
        {
            SortedList slist = new SortedList();
            char csvSeperator = ',';
				
            FileStream fileStream = null;
            try
            {
                // Only FileNotFoundException is rewrapped below; other I/O errors, such as a
                // missing directory, propagate unchanged, and the finally block closes the stream
                // either way.
                fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);                
                StreamReader sr = new StreamReader(fileStream);
                while(sr.Peek() != -1)
                {
                    string key = "";
                    string aLine = sr.ReadLine();
                    string[] mLine = aLine.Split(csvSeperator);
                    // A line with a non-empty first cell keeps that cell after trailing blanks are
                    // trimmed, so every key in keyList also becomes a row.
                    if ((key = mLine[0].Trim()) != "")
                        keyList.Add(key);
                    //... Extract out the variables for each key
                    ArrayList varsList = new ArrayList();
                    for (int j = 0; j < mLine.Length; j++)
                    {
                        // Blank cells are kept as "", so each value stays under its column label.
                        if ((key = mLine[j].Trim()) == "" || key.Substring(0, 1) != csvSeperator.ToString())
                            varsList.Add(key);
                    }
                    // Trailing blank cells are dropped, so a blank row is still skipped.
                    while (varsList.Count > 0 && (string)varsList[varsList.Count - 1] == "")
                        varsList.RemoveAt(varsList.Count - 1);

                    // A line with an empty first cell but other text is stored under the key "".
                    // SortedList.Add throws ArgumentException when two lines share a first cell,
                    // including two such lines.
                    if (varsList.Count > 0)
                        slist.Add(mLine[0].Trim(), varsList);                    
                }
            }
            catch (FileNotFoundException)
            {
                throw new Exception(string.Format("{0}: File Not Found", filename));
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
			
            return slist;		
        }

        /// <summary>
        /// Throws ArgumentException for an unknown row or column label. Example: with "Freq" at
        /// index 1 and row "A" as ["A","1","NA"], ("A","Freq") returns "1". ("A","Level") finds
        /// "NA" and returns ConstValue.NA converted to double and back to text. Asking for column
        /// "Variables" returns the row's own key.
        /// </summary>
        protected string GetStringValue(string rLabel, string cLabel)
        {
            string sValue = "";
            int iIndex;
            ArrayList rowList;

            iIndex = m_drivingdata.FindIndexOfColLabel(cLabel);
            rowList = m_drivingdata.GetRowData(rLabel);
            sValue = rowList[iIndex].ToString().Trim();
            // Only a whole cell equal to "NA" after trimming is replaced, case-sensitively; an
            // "NA" inside a ';' list is left as text.
            if (sValue == "NA")
                sValue = Convert.ToDouble(ConstValue.NA).ToString();
            return sValue;
        }

        #endregion

        #region Public Method
        public void GetData(string rLabel, string cLabel, out bool bValue)
        {                
            // Convert.ToBoolean accepts only "True" or "False" in any letter case; other text,
            // including "", throws FormatException.
            bValue = Convert.ToBoolean(GetStringValue(rLabel, cLabel));
        }

        public void GetData(string rLabel, string cLabel, out int iValue)
        {
            // A blank cell or non-integer text throws FormatException.
            iValue = Convert.ToInt32(GetStringValue(rLabel, cLabel));
        }

        public void GetData(string rLabel, string cLabel, out string sValue)
        {
            sValue = GetStringValue(rLabel, cLabel);
        }

        /// <summary>
        /// Retrieve cell value(s) from a row/column intersection and return an array of its value.
        /// By default, each value in the cell is seperated by a semi-colon (;). For example,
        /// "1; 2; 3; 4".
        /// 
        /// This method assumes that the cell only has string-base value after breaking it apart.
        /// </summary>
        /// <param name="rLabel">Row Label</param>
        /// <param name="cLabel">Column Label</param>
        /// <param name="aValues">Value(s) from the row/column intersection</param>
        public void GetData(string rLabel, string cLabel, out ArrayList aValues)
        {
            // The cell "1; 2;3" gives ["1","2","3"]; a blank cell gives one empty string, not an
            // empty list.
            string tmpStr = GetStringValue(rLabel, cLabel);
            string[] splitStr = tmpStr.Split(';');
            aValues = new ArrayList();
            for (int i = 0; i < splitStr.Length; i++)
                aValues.Add(splitStr[i].Trim());
        }

        public void GetData(string rLabel, string cLabel, out string[] vsValues)
        {
            string tmpStr = GetStringValue(rLabel, cLabel);
            string[] splitStr = tmpStr.Split(';');
            vsValues = new string[splitStr.Length];
            for (int i = 0; i < splitStr.Length; i++)
                vsValues.SetValue(splitStr[i].Trim(), i);
        }

        /// <summary>
        /// Each ';' piece is parsed with the current culture; a blank piece, as from an empty cell
        /// or a trailing ';', throws FormatException.
        /// </summary>
        public void GetData(string rLabel, string cLabel, out double[] vdValues)
        {
            string tmpStr = GetStringValue(rLabel, cLabel);
            string[] splitStr = tmpStr.Split(';');
            vdValues = new double[splitStr.Length];
            for (int i = 0; i < splitStr.Length; i++)
                vdValues.SetValue(Convert.ToDouble(splitStr[i]), i);
        }

        public void GetData(string rLabel, string cLabel, out double dValue)
        {
            // A blank cell throws FormatException, while an "NA" cell yields the value of
            // ConstValue.NA.
            dValue = Convert.ToDouble(GetStringValue(rLabel, cLabel));
        }

        /// <summary>
        /// Returns the stored m_keyList itself rather than a copy, in file order. Its first
        /// "Variables" entry is removed for good, and any change the caller makes is seen by later
        /// calls.
        /// </summary>
        public ArrayList GetKeyDataList()
        {
            ArrayList keyDataList = m_drivingdata.m_keyList;
            keyDataList.Remove("Variables");
            return keyDataList;
        }

        #endregion
        #region Protected Class
        /// <summary>
        /// Holds one parsed file; the fields are public so GetCSVData can fill them directly.
        /// </summary>
        protected class BaseCSV
        {
            public string m_filename;
            /// <summary>
            /// First cells of stored lines in file order, including "Variables".
            /// </summary>
            public ArrayList m_keyList;
            /// <summary>
            /// Row key to that row's cells, first cell included, sorted by key.
            /// </summary>
            public SortedList m_dataRows;
            /// <summary>
            /// Column label to that column's values, one per row in sorted row order.
            /// </summary>
            public SortedList m_dataCols;
            /// <summary>
            /// Row key to its position in the sorted order of m_dataRows.
            /// </summary>
            public Hashtable m_rowLabel;
            /// <summary>
            /// Each cell of the "Variables" row mapped to its column index.
            /// </summary>
            public Hashtable m_colLabel;
            private string m_keyname = "Variables";

            public BaseCSV()
            {
                m_keyList = new ArrayList();
                m_dataRows = new SortedList();
                m_dataCols = new SortedList();
                m_rowLabel = new Hashtable();
                m_colLabel = new Hashtable();
                m_filename = "";
            }

            public string KeyName
            {
                get { return this.m_keyname; }
                set { m_keyname = value; }
            }

            public string Filename
            {
                get { return this.m_filename; }
                set { this.m_filename = value; }
            }

            /// <summary>
            /// m_filename is kept, so later error messages still name the same file.
            /// </summary>
            public void Clear()
            {
                this.m_keyList.Clear();
                this.m_dataRows.Clear();
                this.m_dataCols.Clear();
                this.m_rowLabel.Clear();
                this.m_colLabel.Clear();
            }

            public void AddRowData(string rowName, ArrayList newRow)
            {
                // Throws ArgumentException if rowName is already present, as AddColData does for
                // columns.
                this.m_dataRows.Add(rowName, newRow);
            }

            public void AddColData(string colName, ArrayList newCol)
            {
                this.m_dataCols.Add(colName, newCol);
            }

            public ArrayList GetRowData(string rowName)
            {
                // The SortedList indexer yields null for a missing key, which is turned here into
                // an ArgumentException naming the file.
                ArrayList rowData = (ArrayList)m_dataRows[rowName];

                if (rowData == null)
                    throw new ArgumentException(string.Format("Could not find row '{0}' in {1}", rowName, this.m_filename));

                return rowData;
            }

            public ArrayList GetColData(string colName)
            {
                ArrayList colData = (ArrayList)m_dataCols[colName];

                if (colData == null)
                    throw new ArgumentException(string.Format("Could not find column '{0}' in {1}", colName, this.m_filename));

                return colData;
            }

            public int FindIndexOfRowLabel(string rLabel)
            {
                Object indexObj = m_rowLabel[rLabel];
                if (indexObj == null)
                    throw new ArgumentException(string.Format("Could not find '{0}' in {1}", rLabel, this.m_filename));				

                // The stored values are the boxed ints put in by GetCSVData.
                return Convert.ToInt32(indexObj);
            }

            public int FindIndexOfColLabel(string cLabel)
            {
                Object indexObj = m_colLabel[cLabel];
                if (indexObj == null)
                    throw new ArgumentException(string.Format("Could not find '{0}' in {1}", cLabel, this.m_filename));				

                return Convert.ToInt32(indexObj);
            }
        }
        #endregion
    }
}
