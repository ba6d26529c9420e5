using System;
using System.Collections;
using System.IO;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Summary description for TestUtils.
	/// </summary>
	// Miscellaneous static helper functions:
	// Retrieve File Name or Directories used within SA Fault Detectives Framework,
	// parsing string, enum to string and vice versa, restructuring ArrayLists and Hashtables,
	// and others.
	public class TestUtils
	{
		// Test results that Limits returns and PrintUtils compares, tied to the Status enum.
		public const int TEST_RESULT_PASSED = (int)Status.pass;
		public const int TEST_RESULT_FAILED = (int)Status.fail;
		public const int TEST_RESULT_SKIPPED = (int)Status.skip;

		public TestUtils()
		{
		}

		// Get the name of directory where the DUT log file must reside
		public static string GetDutDirectory()
		{
			// TestEnv must be constructed first; until then the startup path is empty and every
			// directory here resolves to a root-relative "\dut\" style path.
			return TestEnv.GetStartupPath() + @"\dut\";
		}

		// Get the name of directory where the FDM class library, JSP, and css files must reside
		public static string GetFDMDirectory()
		{
			return TestEnv.GetStartupPath() + @"\fdm\";
		}

		// Get the name of directory where the CSV files must reside
		public static string GetCSVDirectory()
		{
			return TestEnv.GetStartupPath() + @"\csv\";
		} 

		// Get the name of directory where the configuration file must reside
		public static string GetConfigDirectory()
		{
			return TestEnv.GetStartupPath() + @"\config\";
		}

		// Get the default configuration file
		public static string GetConfigFileName()
		{
			string filename = "dutconfig.txt";			
			// The result is the config directory plus "dutconfig.txt", for example
			// "<startup>\config\dutconfig.txt".
			filename = TestUtils.GetConfigDirectory() + filename;
			return filename;
		}

		//-----------------------------------------------------------

		// Get the validated device family from the config file
		protected static string GetDevFamilyFromConfigFile()
		{
			string devFamily = TestUtils.ReadConfigInfo("Family");
			// This throws unless the family appears in the "Device List" entry of the "Family
			// Names" row in TestList.csv, so each family lookup reads that file once more.
			ValidateDevFamily(devFamily);
			return devFamily;
		}

		// Get CSV Directory Name for the configured device family
		protected static string GetCSVFamilyModelDir()
		{
			string devFamily = TestUtils.GetDevFamilyFromConfigFile();
			// The path ends in a backslash so a model file name can be appended directly, for
			// example "<startup>\csv\<family>\<model>.csv".
			string filename = TestUtils.GetCSVDirectory() + devFamily + @"\";
			return filename;
		}

		// Get CSV file name for the given model
		// USED FOR MODEL SPECIFIC CSV FILE
		public static string GetCSVModelFileName(string filename)
		{
			string fileName = TestUtils.GetCSVFamilyModelDir();
			fileName = fileName + filename + ".csv";
			return fileName;
		}

		// Get CSV file name 
		// USED FOR SOFTWARE WIDE CSV FILE
		public static string GetCSVFileName(string filename)
		{
			return TestUtils.GetCSVDirectory() + filename + ".csv";
		}

		// Get sub-list of the test sequence list of entire devices from the TestList.csv
		// repective to each factory config.
		public static ArrayList GetCSVTestList(string factConfig)
		{
			ArrayList testList;
			
			string device = TestUtils.GetDevFamilyFromConfigFile();
			// The column name is built from the factory config, so "X" requests the "X Test List"
			// column of the family's row.
			string requestParam = factConfig + " Test List";
			string csvFileName = GetCSVFileName("TestList");
			CSVDrivingData csvData = new CSVDrivingData(csvFileName);
			csvData.GetData(device, requestParam, out testList);
			csvData.Clear();

			return testList;
		}

		// Get CSV data filtered by requestData.
		public static ArrayList GetCSVTestListItem(string requestData) 
		{
			ArrayList testList;

			string csvFileName = GetCSVFileName("TestList");
			string deviceName = GetDevFamilyFromConfigFile();

			CSVDrivingData csvData = new CSVDrivingData(csvFileName);
			csvData.GetData(deviceName, requestData, out testList);
			csvData.Clear();

			return testList;
		}
 
		public static void ValidateDevFamily(string devFamily)
		{
			ArrayList list;
			string csvFileName = GetCSVFileName("TestList");
			CSVDrivingData csvData = new CSVDrivingData(csvFileName);
			csvData.GetData("Family Names", "Device List", out list); 
			csvData.Clear();

			// The match is exact and case-sensitive; a null family (the "Family" key missing from
			// the config) is never in the list and throws.
			if (!list.Contains(devFamily))
			{
				throw new Exception(string.Format("Invalid device family '{0}' in the config file.", devFamily));
			}
		}
		//-----------------------------------------------------------

		// Get parameter value that is filtered by the designated product model:
		// The request parameter must be listed on the first column in the csv file.
		// It will return the parameter value that is listed in the entry of the csv file
		// of the designated product model. A different value is returned for a different product model.
		// This is helpful when the value describes the product model: e.g. hardware revision (a,b,c).
		public static string GetCSVApplicationItem(string requestParameter) 
		{
			string theValue = null;
			
			string csvFileName = GetCSVFileName("Application");
			CSVDrivingData csvData = new CSVDrivingData(csvFileName);
			string modelName = TestUtils.ReadConfigInfo("Model");
			
			// The row is the configured "Model" value, not the family, so each model can return a
			// different value.
			csvData.GetData(modelName, requestParameter, out theValue);
			csvData.Clear();
			return theValue;
		}

		// Get parameter value included with hardware revision that is filtered by the designated product model
		public static string GetCSVApplicationItem(string requestParameter, bool bIncludeHwRev) 
		{
			string theValue = GetCSVApplicationItem(requestParameter);
			if (bIncludeHwRev)
			{
				string hwRev = TestUtils.ReadConfigInfo("Hardware Revision");
				// A null application value still concatenates, giving ".rev"; a missing revision
				// gives a trailing ".".
				theValue = theValue + "." + hwRev;
			}
			return theValue;
		}
		//-----------------------------------------------------------

		public static void RemoveDutLogFile(string filename)
		{
			string dir = GetDutDirectory();
			filename = dir + filename;
			FileUtils.RemoveFile(filename);
		}

		public static void RemoveDutLogFiles(ArrayList aFileNames)
		{
			string dir = GetDutDirectory();

			foreach (string name in aFileNames)
			{
				string filename = dir + name;
				FileUtils.RemoveFile(filename);
			}

		}

		public static string GetProcessStageName(int stage, bool IsUseEnvLimits)
		{
			string procName = ""; 
			string envName = "Env ";

			switch (stage)
			{
				case (int)ProcessStage.TOEI:
					procName = "TOEI";
					break;
				case (int)ProcessStage.LFEI:
					procName = "LFEI";
					break;
				case (int)ProcessStage.TOEF:
				case (int)ProcessStage.LFEF:
				case (int)ProcessStage.QC:
					procName = "Final";
					break;
				case (int)ProcessStage.FIELD:
					procName = "Field Service";
					break;
				// An unknown stage falls back to TOEI limits.
				default: //we donno, so as lotta limits as possible
					procName = "TOEI";
					break;
			}

			// The "Env " prefix selects the environmental limit set, for example "Env Final".
			if (IsUseEnvLimits) return envName + procName;
			else return procName;
		}
		//-----------------------------------------------------------

		// Read from config file the value that is tagged with desiredParameter, and return it.
		public static string ReadConfigInfo(string desiredParameter)
		{
			string filename = GetConfigFileName();
			string theValue = ReadFileInfo(filename, desiredParameter);
			return theValue;
		}

		public static string ReadFileInfo(string fileName, string desiredParameter)
		{
			bool found = false;
			FileStream fstr = null;
			string theValue = null;

			try
			{
				fstr = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				StreamReader fileReader = new StreamReader(fstr);
				// The loop stops at the first matching key, so a duplicated key yields its first
				// value.
				while(fileReader.Peek() != -1 && !found)
				{
					string line = fileReader.ReadLine();
					// Only the text between the first and second '=' is kept as the value; a
					// matching line with no '=' throws IndexOutOfRange.
					string[] oneline = line.Split('=');
					if (oneline[0].Trim() == desiredParameter.Trim())
					{
						theValue = oneline[1].Trim();
						found = true;
					}
				}//while
			}
			catch (FileNotFoundException)
			{
				throw new Exception(string.Format("{0}: File Not Found", fileName));
			}
			finally
			{
				if (fstr != null) fstr.Close();
			}
			// This returns null when the key is absent; only a missing file raises an exception.
			return theValue;
		}

		public static void WriteConfigInfo(string searchParameter, string replaceValue)
		{
			string filename = GetConfigFileName();
			WriteFileInfo(filename, searchParameter, replaceValue);
		}

		public static void WriteFileInfo(string fileName, string searchParameter, string replaceValue)
		{
			// The temp file is relative to the current working directory, not the config folder,
			// so two writers at once collide.
			string filenameTemp = "tempFile.txt";
			FileStream fstr = null;
			FileStream fstrTemp = null;
			bool found = false;

			try
			{
				fstr = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				StreamReader fileReader = new StreamReader(fstr);
				fstrTemp = new FileStream(filenameTemp, FileMode.Create);
				StreamWriter fileWriter = new StreamWriter(fstrTemp);
				while (fileReader.Peek() != -1)
				{
					string line = fileReader.ReadLine();
					// Blank lines are dropped, so any rewrite compacts the file.
					if (line != "")
					{
						string[] oneline = line.Split('=');
						if (oneline[0].Trim() == searchParameter.Trim())
						{
							// Every line with the key is rewritten, and spacing is normalized to
							// "key = value".
							fileWriter.WriteLine(string.Format("{0} = {1}", searchParameter.Trim(), replaceValue.Trim()));
							found = true;
						}
						else fileWriter.WriteLine(line);
					}
				}//while
				
				fileWriter.Close();
			}
			catch (FileNotFoundException)
			{
				throw new Exception(string.Format("{0}: File Not Found", fileName));
			}
			finally
			{
				if (fstr != null) fstr.Close();
				// The temp stream must be closed before the copy or delete below can open the file,
				// and when reading fails.
				if (fstrTemp != null) fstrTemp.Close();
			}

			if (!found)
			{
				try
				{
					// When the key is absent the original file is appended to, not replaced; the
					// temp copy is only deleted.
					fstrTemp = new FileStream(fileName, FileMode.Append);
					StreamWriter fileWriter = new StreamWriter(fstrTemp);
					fileWriter.WriteLine(string.Format("{0} = {1}", searchParameter.Trim(), replaceValue.Trim()));
					fileWriter.Close();				
				}
				catch (FileNotFoundException)
				{
					throw new Exception(string.Format("{0}: File Not Found", fileName));
				}
				finally
				{
					fstrTemp.Close();
					File.Delete(filenameTemp);
				}
			}
			else
			{
				// The copy overwrites the original in place; a failure here leaves the temp file
				// behind.
				File.Copy(filenameTemp, fileName, true);
				File.Delete(filenameTemp);
			}//if
		}

		//-----------------------------------------------------------
		// Return a list of Keys in the given hashtable
		public static ArrayList GetKeys(Hashtable table)
		{
			return new ArrayList(table.Keys);
		}
		
		// Return a list of Values in the given hashtable
		public static ArrayList GetValues(Hashtable table)
		{
			return new ArrayList(table.Values);
		}

		// Retype Hashtable to Array
		public static Object[] ArrayFromHashTable(Hashtable table)
		{
			ArrayList array = new ArrayList();
			IDictionaryEnumerator dicEnum = table.GetEnumerator();
			while ( dicEnum.MoveNext() ) {
				// Keys and values alternate in the flat array: [k0, v0, k1, v1, ...], in hashtable
				// order.
				array.Add(dicEnum.Key);
				array.Add(dicEnum.Value);
			}
			
			return array.ToArray();
		}
		//-----------------------------------------------------------

		// Convert a limit value to a string value: This is used to manage ConstValue.NA
		// It means to use the default value.
		public static string ToStringLimit(double dValue)
		{
			string theStringLimit = null;
			
			//use default value: None
			if (dValue == Limits.PromoteToDouble(ConstValue.NA)) 
				theStringLimit = "NA";
			else
				theStringLimit = dValue.ToString();
			return theStringLimit;
		}

		// Convert a limit object to double value: This is used to manage ConstValue.NA
		// USAGE: ToDoubleLimit(limit.upperLimit);
		// It means to use the default value.
		public static double ToDoubleLimit(object oValue)
		{
			double limit = 0;

			// Equals compares against the string "NA"; any other object must convert to double or
			// Convert throws.
			if (oValue.Equals("NA")) limit = Convert.ToDouble(ConstValue.NA);
			else
				limit = Convert.ToDouble(oValue);
			return limit;
		}

		// Convert status to a string value 
		public static string ToStringStatus(int status)
		{
			string statusStr;
			switch(status)
			{
				case (int)Status.skip: statusStr = Status.skip.ToString();
					break;
				case (int)Status.pass: statusStr = Status.pass.ToString();			
					break;
				case (int)Status.fail: statusStr = Status.fail.ToString();			
					break;
				case (int)Status.failnodiag: statusStr = Status.failnodiag.ToString();		
					break;
				case (int)Status.abort: statusStr = Status.abort.ToString();			
					break;
				default:
					statusStr = "undefined";					
					break;
			}
			
			return statusStr;
		}

		// Convert status to a string value 
		public static string GetStatusValue(int status)
		{
			string strStatus;
			switch(status)
			{
				case (int)Status.skip: strStatus = "SKIPPED";
					break;
				case (int)Status.pass: strStatus = "PASSED";			
					break;
				case (int)Status.fail: strStatus = "FAILED";			
					break;
				case (int)Status.failnodiag: strStatus = "FAILED WITH NO DIAGNOSIS";		
					break;
				case (int)Status.abort: strStatus = "ABORTED";			
					break;
				default:
					strStatus = "UNDEF";					
					break;
			}
			
			return strStatus;
		}

		// Return an ArrayList of Status of the results in the ResultCollection
		public static ArrayList GetStatusList(ResultCollection theResult)
		{
			ArrayList statusList = new ArrayList();

			for (int i = 0; i < theResult.Count; i++)
			{
				ResultSet tempResultSet = theResult.GetResult(i);
				statusList.Add(tempResultSet.ResultSetStatus);
			}
			return statusList;
		}
		//-----------------------------------------------------------

		// Return matched list which are listed in the CSV file. 
		// The source string must be in the searchCol for collecting the purpose
		// e.g. Since for each entry in TestList.csv could have as much as 22 "None", 
		//      this is DATASET-EXPRESSION through which we might able to find something matching in.
 		public static ArrayList GetMatchedList(CSVDrivingData csvData, string source, string searchCol)
		{
			ArrayList retList = new ArrayList();

			ArrayList keyList = csvData.GetKeyDataList();
			int iCount = 0;
			foreach (string keyModel in keyList)
			{
				ArrayList aData;
				csvData.GetData(keyModel, searchCol, out aData);

				// "STD" in the first cell marks a key that always matches, whatever the source.
				if (aData[0].ToString() == "STD")
				{
					retList.Add(keyModel);
				}
				else
				{
					iCount = StringUtils.FindOccurrenceOf(aData, source);
					// A key matches only when every pattern in the column is found literally in
					// the source.
					if (iCount == aData.Count)
						retList.Add(keyModel);
				}
			}
			return retList;
		}

		// Return an ArrayList which contains source and search matched values
		public static ArrayList GetMatchedList(ArrayList sourceList, ArrayList searchList)
		{
			ArrayList resultList = new ArrayList();
			
			foreach (string val in searchList)
			{
				// The result follows searchList order, and duplicates in searchList repeat.
				if (sourceList.Contains(val)) resultList.Add(val);
			}
			return resultList;
		}

		// Return an ArrayList which contains a portion of search list matching with the source: e.g. exist*1.15
		// where delimiter is specified as '*'; 'exist' might be matching, so return value is 'exist'
		public static ArrayList GetMatchedList(ArrayList sourceList, ArrayList searchList, char cDelimiter)
		{
			string[] aVal = null;
			
			ArrayList resultList = new ArrayList();
			foreach (string val in searchList)
			{
				// Only the text before the first delimiter is compared, so "exist*1.15" matches on
				// "exist".
				aVal = val.Split(cDelimiter);
				//only the first is supposed to be the matching
				if (sourceList.Contains(aVal[0]))
				{
					resultList.Add(aVal[0]);
				}
			}
			return resultList;
		}
		//-----------------------------------------------------------
		//-----------------------------------------------------------

		// Remove certain items of the given ArrayList
		public static void RemoveItemsFromList(int iStartIndex, ref ArrayList testList)
		{
			// This keeps items 0 through iStartIndex; for Count=5, iStartIndex=1 gives 3 removals,
			// at indexes 4, 3 and 2 in that order, working from the back toward the front.
			int iRanges = testList.Count - (iStartIndex + 1);
			for (int i = 0; i < iRanges; i++) testList.RemoveAt(iStartIndex + iRanges - i);
		}

		//-----------------------------------------------------------
		//-----------------------------------------------------------
		public static string GetFormattedDateTime()
		{
			DateTime localDate = DateTime.Now;
			// The "u" format is "yyyy-MM-dd HH:mm:ssZ", so fixed offsets pick out the fields, for
			// example "20240102.030405".
			string tmp = localDate.ToString("u"); //universal sortable format
			string dateIDPart = tmp.Substring(0, 4) + tmp.Substring(5, 2) + tmp.Substring(8, 2);
			string timeIDPart = "." + tmp.Substring(11, 2) + tmp.Substring(14, 2) + tmp.Substring(17, 2);
			string rtnStr = dateIDPart + timeIDPart;
			
			return rtnStr;
		}
		
	}
}
