using System.IO;
using System;
using System.Collections;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// This class is used as a container for all the diagnoses.
	/// Inside this container, diagnose will ke keeped in sorted ordrer based on its score.
	/// </summary>
	public class DiagnoseCollection
	{
		// Holds the SortedList data structure.
		private SortedList m_diagnose = new SortedList();

		/// <summary>
		/// Add a new diagnose into the list.
		/// </summary>
		/// <param name="newDiagnose"></param>
		public void AddDiagnose( Diagnose newDiagnose )
		{
			// Keys are DiagNum, so the list stays ordered by DiagNum, not by Score. Adding a
			// second diagnose with the same DiagNum throws ArgumentException from SortedList.
			m_diagnose.Add(newDiagnose.DiagNum,newDiagnose);
		}

		/// <summary>
		/// Get a new diagnose from the list.
		/// Diagnoses are sorted based on their score.
		/// 0 means they are not sorted.
		/// 1 means the highest score will be put in diagNum=1.
		/// 2 means the second highest score will be put in diagNum=2. 
		/// And so on.
		/// </summary>
		/// <param name="diagNum"></param>
		/// <returns></returns>
		public Diagnose GetDiagnose( int diagNum)
		{
			// A DiagNum that was never added returns null here, not an exception. Callers that go
			// on to touch members of the result will then fail.
			return (Diagnose)m_diagnose[diagNum];
		}

		/// <summary>
		/// Clear the diagnose list.
		/// </summary>
		public void Clear()
		{
			m_diagnose.Clear();	
		}

		/// <summary>
		/// Get the number of diagnoses in the list.
		/// </summary>
		/// <returns></returns>
		public int GetNumberOfDiagnoses()
		{
			return m_diagnose.Count;
		}
		
		/// <summary>
		/// Print the summary of diagnosis result in the file name log.
		/// </summary>
		/// <param name="fileName"></param>
		public void PrintDiagnoseResult( string fileName, int numDiags)
		{
			// Callers must have added diagnoses under every key from 1 to numDiags. GetDiagnose
			// returns null for a gap, and the loops below would then throw.
			bool exist = File.Exists(fileName);
			string nameComp;
			string nameSubComp;
			double scoreComp;
			double scoreSubComp;
			
			if (exist == true)
				File.Delete(fileName);
			FileStream theFile = new FileStream( fileName, FileMode.Create);
			StreamWriter sw = new StreamWriter(theFile);
			
			//Write the result to the log file.
			//All possible faults are printed out from high to low probability.
			//The top of the file will contain the most likelygoing to be
			//the location fault list.
			if ( numDiags > 0 )
			{
				// Only the first component of each diagnose is written. A diagnose with no
				// components writes no line at all.
				for(int i = 1; i<=numDiags; i++)
				{
					Diagnose diag = GetDiagnose( i );
					foreach(Compnt comp in diag.m_components)
					{
						sw.WriteLine(String.Format("{0:f2}|{1}|{2}|",diag.Score,comp.CompName,comp.CompComment));
						break;
					}
				}

				//To make the diagnosis more useful.
				//We decided to put some details on each diagnose.
				//Which is having info about each plausible ports on each component.
				sw.WriteLine();
				sw.WriteLine("DETAIL DIAGNOSES:");
				sw.WriteLine();
				// The summary block always describes diagnose 1, so key 1 must exist whenever
				// numDiags is above zero.
				this.GetDetailDiagnose(1, out nameComp, out scoreComp, out nameSubComp, out scoreSubComp);
				sw.WriteLine(String.Format("{0}{1:f2}%","Failure Score for Total Sub-Assembly: ",scoreComp));
				sw.WriteLine(String.Format("{0}{1:f2}%","Failure Score for most likely Sub Component: ",scoreSubComp));
				sw.WriteLine(String.Format("{0}{1}","Most likely failing Sub Component: ",nameSubComp));
				sw.WriteLine();
				for(int i = 1; i <= numDiags ; i++)
				{
					Diagnose diag = GetDiagnose( i );

					//Skip to print details of diagnose if there are no details.
					if (diag.m_plausibles.Count <= 0) continue;
					
					sw.WriteLine(String.Format("{0}","The details of diagnose " + i ));
					// The sort is in place and puts the highest Score first (see
					// Plausible.CompareTo). It reorders the stored list, and ArrayList.Sort does
					// not keep equal scores in their original order.
					diag.m_plausibles.Sort();
					int k = 0;
					foreach(Plausible plausible in diag.m_plausibles)
					{
						// At most the five highest-scoring plausibles are written per diagnose.
						// The rest are still counted but skipped.
						if (k < 5)
						{
							sw.WriteLine(String.Format("\t{0}", "Plausible Diagnose Index: " + plausible.Index));
							sw.WriteLine(String.Format("\t{0}", "Component: " + plausible.CompName));
							sw.WriteLine(String.Format("\t{0}{1:f2}%","Score: ", plausible.Score));
							sw.WriteLine(String.Format("\t{0}", "Details: " + plausible.Details));
							sw.WriteLine();
						}
						k++;
					}
				}
			}
			
			// The writer is closed before the stream so its buffered text is flushed. An exception
			// earlier in the method leaves both open.
			sw.Close();
			theFile.Close();
			
		}

		/// <summary>
		/// From the plausible details
		/// </summary>
		/// <param name="diagNum"></param>
		/// <returns></returns>
		public void GetDetailDiagnose(int diagNum, out string nameComp, out double scoreComp, out string nameSubComp, out double scoreSubComp)
		{
			nameComp = "";
			nameSubComp = "";
			scoreComp = 0;
			scoreSubComp = 0;
			string s1="";
			string s2="";
			string s3="";
			string s4="";
			// Throws NullReferenceException on the next line if diagNum was never added.
			Diagnose diag = (Diagnose)m_diagnose[diagNum];
			scoreComp = diag.Score;
			
			foreach(Compnt comp in diag.m_components)
			{
				nameComp = comp.CompName;
				break;
			}
			// The plausibles are sorted highest score first, and only the first one is used. NA
			// and 0 are reported when there are none or when its Details has nothing after the
			// comma.
			if (diag.m_plausibles.Count > 0)
			{
				diag.m_plausibles.Sort();
				foreach(Plausible p in diag.m_plausibles)
				{
					// Details is split at ',' and the part after it at '+'. The first piece of
					// that second split becomes the sub component name.
					StringUtils.ParseString(p.Details.Trim(),',', out s1, out s2);
					if (s2.Trim() == "")
					{
						nameSubComp = "NA";
						scoreSubComp = 0;
					}
					else
					{
						StringUtils.ParseString(s2.Trim(),'+', out s3, out s4);	
						nameSubComp = s3.Trim();
						scoreSubComp = p.Score;
					}
					break;
				}
			}
			else
			{
				nameSubComp = "NA";
				scoreSubComp = 0;
			}
		}
	}

	/// <summary>
	/// Diagnose is defined by
	/// DiagNum = its number in the list sorted based on score value.
	/// Score = its score value.
	/// NumOfComps = number of components in the diagnose.
	/// Compnt = choices of component collections in this diagnose.
	/// </summary>
	public class Diagnose
	{
		public int m_diagNum;
		/// <summary>
		/// NumOfComps is set by callers and is not kept in step with the m_components count.
		/// </summary>
		public int m_numOfComps=0;
		public double m_score=0;
		public ArrayList m_components;
		public ArrayList m_plausibles= new ArrayList();

		public Diagnose()
		{
			m_components = new ArrayList();
		}
		
		public int DiagNum
		{
			get
			{
				return m_diagNum;
			}
			set
			{
				m_diagNum = value;
			}
		}
		
		public double Score
		{
			get
			{
				return m_score;
			}
			set
			{
				m_score = value;
			}
		}
		
		public int NumOfComps
		{
			get
			{
				return m_numOfComps;
			}
			set
			{
				m_numOfComps = value;
			}
		}
		
		public ArrayList Compnt
		{
			get
			{
				return m_components;
			}
			set
			{
				m_components = value;
			}
		}
		public ArrayList Plausible
		{
			get
			{
				return m_plausibles;
			}
			set
			{
				m_plausibles = value;
			}
		}
	}
	
	/// <summary>
	/// This is the common structure of signal flow based diagnosis (diagnosis derived from signalflow view by devices.)
	/// </summary>
	public class Compnt
	{
		public string compName;
		public string compComment;
		public string compContent;
		
		/// <summary>
		/// Uninitialized data for class compnt.
		/// </summary>
		public Compnt()
		{
		}
		/// <summary>
		/// init the data.
		/// </summary>
		/// <param name="cname"></param>
		/// <param name="ccomment"></param>
		/// <param name="ccontent"></param>
		public Compnt( string cname, string ccomment, string ccontent )
		{
			compName = cname;
			compComment = ccomment;
			compContent = ccontent;
		}

		public string CompName
		{
			get
			{
				return compName;
			}
			set
			{
				compName = value;
			}
		}
		
		public string CompComment 
		{
			get
			{
				return compComment;
			}
			set
			{
				compComment = value;
			}
		}

		public string CompContent
		{
			get
			{
				return compContent;
			}
			set
			{
				compContent = value;
			}
		}
		
		public override string ToString()
		{
			return " Component Name: " + compName
				+ " Component Comment: " + compComment
				+ " Content:" + compContent;
		}

	}

	/// <summary>
	/// This is the plausible based diagnosis (diagnosis derived from equivalencyset information).
	/// </summary>
	public class Plausible : IComparable
	{
		/// <summary>
		/// Plausible orders by Score only. Index, CompName and Details take no part in comparison.
		/// </summary>
		private int index=0;				// index of the plausible diagnose.
		private double score=0;			// the score.
		private string compname;		// name of the component.
		private string details;			// the details regarding the plausible diagnose.
		
		public Plausible()
		{
		}
		
		public Plausible(int index, double score, string compname, string details)
		{
			this.index = index;
			this.score = score;
			this.compname = compname;
			this.details = details;
		}
		
		public int Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}
		
		public double Score
		{
			get
			{
				return score;
			}
			set
			{
				score = value;
			}
		}

		public string CompName
		{
			get
			{
				return compname;
			}
			set
			{
				compname = value;
			}
		}
		
		public string Details
		{
			get
			{
				return details;
			}
			set
			{
				details = value;
			}
		}
		
		/// <summary>
		/// method for comparing objects.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(Object obj)
		{
			// Comparing with null throws NullReferenceException from obj.GetType() rather than the
			// ArgumentException below.
			if(GetType() != obj.GetType())
			{
				throw new ArgumentException("Both objects being compared must be of type Plausible.");
			}
			Plausible plausible =(Plausible)obj;
			double a = Score;
			double b = plausible.Score;
			
			// If the objects are the same, return zero.
			if (a == b) 
			{ 
				return 0; 
			} 
			// Otherwise we'll have to determine which one is smaller.
			else 
			{ 
				// The less-than test is straightforward.
				if (a < b) 
				{ 
					// The sign is reversed from the usual numeric order, so Sort puts higher
					// scores first. For example, scores 40, 75, 10 sort to 75, 40, 10.
					return  1; 
				} 

				// The less-than test failed to evaluate to true.  Therefore we know
				// that the object is either greater than or equal to.
				else 
				{ 
					if (a > b)
					{
						return  -1; 
					}
					else
					{
						// Reached only when either score is NaN. Such a pair then reports "this
						// first" in both directions.
						return -1; 
					} 
				} 
			} 
		}
		
		public override string ToString()
		{
			return "Index: " + index + "  Score: " + score + "  Component Name: " + compname + "  Details: " + details; 
		}
	}
	
	/// <summary>
	/// Summary for PrintUtils class.
	/// </summary>
	public class PrintUtils
	{
		public PrintUtils()
		{
		}

		public static void PrintSummaryResults(string fileName, ResultCollection theResult)
		{
			// FileMode.Create truncates an existing file, so each call replaces the previous
			// summary.
			FileStream theFile = new FileStream( fileName, FileMode.Create);
			StreamWriter sw = new StreamWriter(theFile);
			for(int j=0; j<theResult.Count; j++)
			{
				ResultSet r = theResult.GetResult(j);
				// Skipped result sets are left out entirely, together with all of their
				// items.
				if( r.ResultSetStatus != (int)Status.skip)
				{
					foreach(Item i in r)
					{
						sw.WriteLine("{0}: {1}",i.ItemName,TestUtils.ToStringStatus(i.ItemStatus));
						sw.WriteLine();
					}
				}
			}
			sw.Close();
			theFile.Close();
		}
		
		public static void PrintTrResults(string fileName, string modelName, ResultCollection theResult)
		{
			FileStream theFile = new FileStream( fileName, FileMode.Create);
			StreamWriter sw = new StreamWriter(theFile);
			for(int j=0; j<theResult.Count; j++)
			{
				ResultSet r = theResult.GetResult(j);
				// Skipped and aborted result sets are left out.
				if( r.ResultSetStatus != (int)Status.skip && r.ResultSetStatus != (int)Status.abort)
				{
					foreach(Item i in r)
					{
						// The timestamp is taken per item, so items in one file can carry
						// different times.
						DateTime date = DateTime.Now;
						sw.WriteLine("test_result({0}\n,\"{1}\",\n{2},\n{3}\n).",modelName,date,i.ItemName,TestUtils.ToStringStatus(i.ItemStatus));
						sw.WriteLine();
					}
				}
			}
			sw.Close();
			theFile.Close();
		}

		public static void PrintTestData(ResultSet theSet, bool logDateTime)
		{
			string fmt1, fmt2, fmt3;
            string filetype = "";
			
			GetResultStringFormats(out fmt1, out fmt2, out fmt3);
			
			if (logDateTime)
			{
				// The _F_Log or _P_Log suffix is added only with logDateTime. Timestamped runs
				// therefore keep separate failed and passed files, and the plain name is
				// overwritten every time.
				if (theSet.ResultSetStatus == TestUtils.TEST_RESULT_FAILED)
					filetype = "_F_Log";
				else
					filetype = "_P_Log";
			}
			
			string fileName = TestUtils.GetDutDirectory() + theSet.ResultSetName + filetype + ".txt";
			
			bool exist = File.Exists(fileName);
			if (exist == true)
				File.Delete(fileName);
			FileStream theFile = new FileStream( fileName, FileMode.Create);
			StreamWriter sw = new StreamWriter(theFile);
			if (logDateTime)
			{
				string date = DateTime.Now.ToLongDateString();
				string time = DateTime.Now.ToLongTimeString();
				sw.WriteLine(String.Format("{0}   {1}",date, time));
				sw.WriteLine();
			}
			
			sw.WriteLine(String.Format(fmt1, theSet.ResultSetName, TestUtils.ToStringStatus(theSet.ResultSetStatus)));
			sw.WriteLine();
			
			// go through each item in the result set
			foreach(Item theItem in theSet)
			{
				// Items whose value equals the NA constant get only their name and status, with no
				// measurement table.
				if( theItem.ItemValue == Convert.ToDouble(ConstValue.NA) )
				{
					sw.WriteLine(String.Format(fmt1, theItem.ItemName, TestUtils.ToStringStatus(theItem.ItemStatus)));
					sw.WriteLine();
				}
				else
				{
					// write the result set name and status first...
					sw.WriteLine(String.Format(fmt1, theItem.ItemName, TestUtils.ToStringStatus(theItem.ItemStatus)));
					
					// write the format to clarify the readability
					sw.WriteLine(String.Format(fmt2, "Meas", "Units", "Min", "Max", "MU", "Result"));
					
					// write the formatted results...
					
					sw.WriteLine(String.Format(fmt3, theItem.ItemValue, theItem.ItemUnits, TestUtils.ToStringLimit(theItem.ItemMinLimit), 
						TestUtils.ToStringLimit(theItem.ItemMaxLimit), 
						theItem.ItemUncty,
						TestUtils.ToStringStatus(theItem.ItemStatus)));
					sw.WriteLine();
				}
			}
			
			sw.Close();
			theFile.Close();
		}

		/// <summary>
		/// The file is written only when some item has the failed status. Otherwise any file
		/// already at fileName is left as it was.
		/// </summary>
		public static void PrintFailedData(
			string fileName,
			ResultCollection theResult)
		{
			if(FoundStatus(theResult,
				TestUtils.TEST_RESULT_FAILED))  
				PrintDataFile(fileName, theResult,
					TestUtils.TEST_RESULT_FAILED);
		}

		public static void PrintSkippedData(string fileName, ResultCollection theResult)
		{
			if(FoundStatus(theResult, TestUtils.TEST_RESULT_SKIPPED))
				PrintDataFile(fileName,theResult, TestUtils.TEST_RESULT_SKIPPED);
		}

		
		///<summary>
		/// Generic function to write to a file the TSW results matching the request status.
		///</summary>
		///<param name="fileName">path and filename to save the data</param>
		///<param name="theResult">list of ResutSet classes containing the TSW data</param>
		///<param name="requestStatus">values of TestUtils.TEST_RESULT_FAILED or TestUtils.TEST_RESULT_SKIPPED</param>
		public static void PrintDataFile(
				string fileName,
				ResultCollection theResult,
				int requestStatus)
		{
			string fmt1, fmt2, fmt3;
			GetResultStringFormats(out fmt1, out fmt2, out fmt3);
			FileStream theFile = new FileStream(fileName, FileMode.Create);
			StreamWriter sw = new StreamWriter(theFile);
			// Items are selected by their own status, whatever the status of their result set.
			for(int j=0; j<theResult.Count; j++)
			{
				ResultSet r = theResult.GetResult(j);
				foreach(Item i in r)
				{
					if ( i.ItemStatus== requestStatus)
					{
						sw.WriteLine(String.Format(fmt1,i.ItemName,TestUtils.ToStringStatus(i.ItemStatus)));
						sw.WriteLine(String.Format(fmt2, "Meas","Units","Min","Max","MU", "Result"));
						sw.WriteLine(String.Format(fmt3,i.ItemValue,
							i.ItemUnits,
							TestUtils.ToStringLimit(i.ItemMinLimit),
							TestUtils.ToStringLimit(i.ItemMaxLimit),
							i.ItemUncty,
							TestUtils.ToStringStatus(i.ItemStatus)));
						sw.WriteLine();
					}
				}
			}
			sw.Close();
			theFile.Close();
		}

		public static void GetResultStringFormats( out string fmt1, out string fmt2, out string fmt3 )
		{
			fmt1 = "\t{0}: {1}";
			fmt2 = "\t{0}\t{1}\t{2}\t{3}\t{4}" + "\t{5}";
			// Only the measured value is fixed to two decimals. The limits are preformatted
			// strings, and the uncertainty uses its default format.
			fmt3 = "\t{0:F2}\t{1}\t{2}\t{3}\t{4}" + "\t{5}";
		}
		
		/// <summary>
		/// Returns at the first matching item. An empty collection gives false.
		/// </summary>
		public static bool FoundStatus(ResultCollection theResult, int searchStatus)
		{
			bool status = false;
			for(int j=0; j<theResult.Count; j++)
			{
				ResultSet r = theResult.GetResult(j);
				foreach(Item i in r)
				{
					if (i.ItemStatus == searchStatus)
					{
						status = true;
						return status;
					}
				}
			}
			return status;
		}
	}
	/// <summary>
	/// The Limits class uses the limit strategy.  Limit comparison
	/// is performed using the built-in "CompareTo" numeric and
	/// string class functions.
	/// 
	/// Note:  It is up to the caller of the limit class to correclty
	/// know how to format a particular limit test.  The possible limit
	/// configurations are as follows.
	/// 
	///	-Two sided limit test the value of "resultObject".
	/// 1. Inclusive
	///		minObject <= resultObject <= maxObject
	/// 2. Exclusive
	///		minObject < resultObject < maxObject
	/// 3. MinInclusiveMaxExclusive
	///		minObject <= resultObject < maxObject
	/// 4. MinExclusiveMaxInclusive
	///		minObject < resultObject <= maxObject
	///		
	///	- OneSidedType compares the value of "resultObject".
	///	1. LessThan
	///		resultObject < object
	/// 2. LessThanOrEqual
	///		resultObject <= object
	/// 3. GreaterThan
	///		resultObject > object
	///	4. GreaterThanOrEqual
	///		resultObject >= object
	/// </summary>
	/// 
	public class Limits
	{
		public enum TwoSidedType {Inclusive, Exclusive, MinInclusiveMaxExclusive, MinExclusiveMaxInclusive};
		public enum OneSidedType {GreaterThanOrEqual, LessThanOrEqual, GreaterThan, LessThan};

		#region Public Methods
		/// <summary>
		/// IsLessThan -- Method which determines whether the leftSideVar is less than the rightSideVar.  The
		/// leftSideVar will either be the limit variable or the value to be checked depending
		/// on the type of limit test being performed.
		/// </summary>
		/// <param name="leftSideVar">Value to be checked</param>
		/// <param name="rightSideVar">Reference value to check against</param>
		/// <returns>true if leftSideVar is less than the rightSideVar false otherwise.</returns>
		public static bool IsLessThan(IComparable leftSideVar, IComparable rightSideVar)
		{
			return Compare(leftSideVar, rightSideVar) < 0;
		}
	
		/// <summary>
		/// IsLessThanOrEqualTo -- Method which determines whether the lefttSideVar is less than or equal to 
		/// the rightSideVar.  The leftSideVar will either be the limit variable or the value to be checked depending
		/// on the type of limit test being performed.
		/// </summary>
		/// <param name="leftSideVar">Value to be checked</param>
		/// <param name="rightSideVar">Reference value to check against</param>
		/// <returns>true if leftSideVar is less than or equal to the rightSideVar false otherwise.</returns>
		public static bool IsLessThanOrEqualTo(IComparable leftSideVar, IComparable rightSideVar)
		{
			return Compare(leftSideVar, rightSideVar) <= 0;
		}

		/// <summary>
		/// IsGreaterThan -- Method which determines whether the leftSideVar is greater than the rightSideVar.  The
		/// leftSideVar will either be the limit variable or the value to be checked depending
		/// on the type of limit test being performed.
		/// </summary>
		/// <param name="leftSideVar">Value to be checked</param>
		/// <param name="rightSideVar">Reference value to check against</param>
		/// <returns>true if leftSideVar is greater than the rightSideVar false otherwise.</returns>
		public static bool IsGreaterThan(IComparable leftSideVar, IComparable rightSideVar)
		{
			return Compare(leftSideVar, rightSideVar) > 0;
		}
	
		/// <summary>
		/// IsGreaterThanOrEqualTo -- Method which determines whether the lefttSideVar is greater than or equal to 
		/// the rightSideVar.  The leftSideVar will either be the limit variable or the value to be checked depending
		/// on the type of limit test being performed.
		/// </summary>
		/// <param name="leftSideVar">Value to be checked</param>
		/// <param name="rightSideVar">Reference value to check against</param>
		/// <returns>true if leftSideVar is greater than or equal to the rightSideVar false otherwise.</returns>
		public static bool IsGreaterThanOrEqualTo(IComparable leftSideVar, IComparable rightSideVar)
		{
			return Compare(leftSideVar, rightSideVar) >= 0;
		}

		/// <summary>
		/// IsEqualTo -- Method which determines whether the leftSideVar is equal to the rightSideVar. Leftside var
		/// will either be the limit variable or the value to be checked depending
		/// on the type of limit test being performed.
		/// </summary>
		/// <param name="leftSideVar">Value to be checked</param>
		/// <param name="rightSideVar">Reference value to check against</param>
		/// <returns>true if leftSideVar is equal to the rightSideVar false otherwise.</returns>
		public static bool IsEqualTo(IComparable leftSideVar, IComparable rightSideVar)
		{
			return Compare(leftSideVar, rightSideVar) == 0;
		}
		

		/// <summary>
		/// Compares the values of two objects. Values are casted as equal type through type promotion.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static int Compare(object a, object b)
		{

			// Non-comparable inputs arrive here as null through the "as IComparable" casts in the
			// callers, so they end in this exception.
			if(a==null || b==null) throw new Exception("Object value can not be null");
			try
			{
				TypeCode typeA = Type.GetTypeCode(a.GetType());
				TypeCode typeB = Type.GetTypeCode(b.GetType());
				
				// Values of the same primitive type are compared directly, with no conversion.
				if(a.GetType().IsPrimitive && typeA == typeB)
					return ((IComparable)a).CompareTo(b);
				//chceking if they are integer or floating point types.
				if( (typeA>=TypeCode.SByte && typeA<=TypeCode.Decimal &&
					typeB>=TypeCode.SByte && typeB <= TypeCode.Decimal)
					)
				{
					//Coding type promotions like from int to double.
					//This will occur only if the types are different

					TypeCode commonType=typeA>typeB ? typeA : typeB;
					// The common type is the later of the two TypeCodes in the SByte..Decimal
					// range. For example, an int 3 against a double 2.5 compares as Double 3.0
					// against 2.5 and gives 1. Char sits below SByte, so it is excluded and goes
					// to Comparer.Default.
					object newA = Convert.ChangeType(a, commonType);
					object newB=Convert.ChangeType(b,commonType);
					return ((IComparable)newA).CompareTo(newB);
				}
				else
				{
					// Comparer.Default throws when the two objects are of unrelated types, such as
					// a string against a number. That error is rewrapped below with both values in
					// the message.
					return Comparer.Default.Compare(a,b);
				}
			}
			catch(Exception e)
			{
				// Every comparison failure reaches the caller as a plain Exception, with the
				// original error kept as InnerException.
				throw new Exception(string.Format("Error while limit checker comparing '{0}' and '{1}'.",a,b),e);
			}
		}

		public static double PromoteToDouble(object a)
		{

			if(a==null) throw new Exception("Could not convert a null object.");

			//the object is double no conversion needed.
			//This improve performance when all objects are double.
			if(a is double) return (double) a; 
			try
			{
				TypeCode typeA = Type.GetTypeCode(a.GetType());
				
				//accepts integer and floating point types only
				if((typeA>=TypeCode.SByte && typeA<=TypeCode.Double))
				{
					//Converting to double type.
					return (double)Convert.ChangeType(a, TypeCode.Double);
				}
				else
				{
					// This exception is caught by the handler below and wrapped a second time with
					// the same message.
					throw new Exception(string.Format("Error, cannot convert {0} to double", a));
				}
			}
			catch(Exception e)
			{
				throw new Exception(string.Format("Error, cannot convert {0} to double", a),e);
			}
		}

		/// <summary>
		/// Arrays match only when their rank and the length of every dimension are equal.
		/// </summary>
		public static bool CompareArraySize(Array array1, Array array2)
		{
			//checks if the ranks are not the same.
			if(array1.Rank != array2.Rank)
			{
				return false;
			}
			//check if every dimensions are not the same size
			for(int dimension=0; dimension<array1.Rank; dimension++)
			{
				if(array1.GetLength(dimension) != array2.GetLength(dimension))
					return false;
			}
			return true;
		}

		public static int DoOneSidedComparison(
			OneSidedType oneSidedComparison,
			object resultObject,
			object compareValueObject)
		{

			IComparable result = resultObject as IComparable;
			IComparable compareValue = compareValueObject as IComparable;

			// The default behavior is "failing".
			int testResult=TestUtils.TEST_RESULT_FAILED;

			switch (oneSidedComparison)
			{
				// signal less than the comparevalue (signal < cmpvalue) 
				case OneSidedType.LessThan:
					if( IsLessThan(result, compareValue) )
					{
						testResult = TestUtils.TEST_RESULT_PASSED;
					}
					break;
				// signal less than or equal to the comparevalue (signal <= cmpvalue) 
				case OneSidedType.LessThanOrEqual:
					if( IsLessThanOrEqualTo(result, compareValue) )
					{
						testResult = TestUtils.TEST_RESULT_PASSED;
					}
					break;
				// signal greater than the comparevalue (signal > cmpvalue) 
				case OneSidedType.GreaterThan:
					if( IsGreaterThan(result, compareValue) )
					{
						testResult = TestUtils.TEST_RESULT_PASSED;
					}
					break;
				// signal greater than or equal to the comparevalue (signal >= cmpvalue) 
				case OneSidedType.GreaterThanOrEqual:
					if( IsGreaterThanOrEqualTo(result, compareValue) )
					{
						testResult = TestUtils.TEST_RESULT_PASSED;
					}
					break;
				default:
					// This branch is reached only for a value outside the four named enum members.
					// It then tests for equality.
					if( IsEqualTo(compareValue, result) )
					{
						testResult = TestUtils.TEST_RESULT_PASSED;
					}
					break;
			}
			return testResult;
		}

		public static int DoTwoSidedComparison(
			TwoSidedType twoSidedComparison,
			object resultObject,
			object minObject,
			object maxObject)
		{

			// convert the ems results to a computative object.
			IComparable min = minObject as IComparable;
			IComparable max = maxObject as IComparable;
			IComparable result = resultObject as IComparable;

			switch (twoSidedComparison)
			{
				/// --------------------------------------------------------------
				/// Inclusive type limit checking.  The comparison statement is:
				///		minLimit <= measuredResult <= maxLimit
				/// This comparison is done "inclusively", i.e. the <= and >= symbols
				/// are used for the comparison.
				case TwoSidedType.Inclusive:
					// The min limit is passed as the left side here, so "min <= result" reads in
					// argument order.
					if( IsLessThanOrEqualTo(min, result) &&
						IsLessThanOrEqualTo(result, max) )
					{
						return TestUtils.TEST_RESULT_PASSED;						
					}
					else
					{
						return TestUtils.TEST_RESULT_FAILED;
					}
					/// --------------------------------------------------------------
					/// Exclusive type limit checking.  The comparison statement is:
					///		minLimit < measuredResult < maxLimit
					/// This comparison is done "exclusively", i.e. the < and > symbols
					/// are used for the comparison.
				case TwoSidedType.Exclusive:
					if( IsLessThan(min, result) &&
						IsLessThan(result, max) )
					{
						return TestUtils.TEST_RESULT_PASSED;
					}
					else
					{
						return TestUtils.TEST_RESULT_FAILED;
					}
					/// --------------------------------------------------------------
					/// Half inclusive/exclusive comparison.  The comparison statement is:
					///		minLimit <= measuredResult <  maxLimit
					/// This comparison is done "inclusively" on the left side, and
					/// "exclusively" on the right side, i.e. the <= and > symbols
					/// are used for the comparison.
				case TwoSidedType.MinInclusiveMaxExclusive:
					if( IsLessThanOrEqualTo(min, result) &&
						IsLessThan(result, max) )
					{
						return TestUtils.TEST_RESULT_PASSED;
					}
					else
					{
						return TestUtils.TEST_RESULT_FAILED;
					}
					/// --------------------------------------------------------------
					/// Half inclusive/exclusive comparison.  The comparison statement is:
					///		minLimit < measuredResult <= maxLimit
					/// This comparison is done "inclusively" on the right side, and
					/// "exclusively" on the left side, i.e. the < and >= symbols
					/// are used for the comparison.
				case TwoSidedType.MinExclusiveMaxInclusive:
					if( IsLessThan(min, result) &&
						IsLessThanOrEqualTo(result, max) )
					{
						return TestUtils.TEST_RESULT_PASSED;
					}
					else
					{
						return TestUtils.TEST_RESULT_FAILED;
					}
				default:
					if( IsLessThanOrEqualTo(min, result) &&
						IsLessThanOrEqualTo(result, max) )
					{
						return TestUtils.TEST_RESULT_PASSED;
					}
					else
					{
						return TestUtils.TEST_RESULT_FAILED;
					}
			}
		}

		public static bool IsFailedLimits(double measValue, double minLimit, double maxLimit)
		{
			bool eval;
			// Both bounds are exclusive: a value exactly equal to minLimit or maxLimit counts as
			// failed.
			if((measValue > minLimit) && (measValue < maxLimit))
			{
				eval = false;
			}
			else
			{
				eval = true;
			}
			return eval;
		}

		public static int WithinLimits(Array arrayValue, Array arrayMin, Array arrayMax, Array arrayUncert, out string[] arrayPassFail)
		{
			int result = TestUtils.TEST_RESULT_PASSED;
			int len=arrayValue.Length;
			arrayPassFail = new string[len];
			double value, min,max,uncert;
			// Lengths are checked against the shapes, but GetValue(i) below takes one index, so
			// only one-dimensional arrays get past the loop.
			if(CompareArraySize(arrayValue, arrayMin) ==false) throw new Exception(string.Format("Error not same size array {0}, {1}",arrayValue, arrayMin));
			if(CompareArraySize(arrayValue, arrayMax) ==false) throw new Exception(string.Format("Error not same size array {0}, {1}",arrayValue, arrayMax));
			if(CompareArraySize(arrayValue, arrayUncert) ==false) throw new Exception(string.Format("Error not same size array {0}, {1}",arrayValue, arrayUncert));
			for(int i=0; i<len; i++)
			{
				/// convert everything to double
				value=PromoteToDouble(arrayValue.GetValue(i));
				min=PromoteToDouble(arrayMin.GetValue(i));
				max=PromoteToDouble(arrayMax.GetValue(i));
				uncert=PromoteToDouble(arrayUncert.GetValue(i));
				
				/// checking of limits for errors.
				if(min!=PromoteToDouble(ConstValue.NA) && max!=PromoteToDouble(ConstValue.NA))
					if(min>max) throw new Exception(string.Format("Error max limit {0} less than min {1}",max,min));
				// Any element with an NA uncertainty aborts the whole call, even when its value is
				// NA.
				if(uncert==PromoteToDouble(ConstValue.NA))
				{
					throw new Exception("Error uncertain value is NA.");
				}

				// uses abs value only on uncert, because most uncert value is a deviation.
				if(uncert != PromoteToDouble(ConstValue.NA))
					uncert=Math.Abs(uncert);

				//Test if limits are NA or value is NA then: skip the test
				if(value==PromoteToDouble(ConstValue.NA))
				{
					arrayPassFail[i]="NA";
				}
				else if ( (value < min - uncert && min != PromoteToDouble(ConstValue.NA))    
					|| (value > max + uncert && max != PromoteToDouble(ConstValue.NA)) )
				{
					//Test fail value is below min-delta or above max-delta
					arrayPassFail[i]="fail";
					result = TestUtils.TEST_RESULT_FAILED;
				}
				else if ( (value < min + uncert && min != PromoteToDouble(ConstValue.NA))	
					|| (value > max - uncert && max != PromoteToDouble(ConstValue.NA)) )			
				{
					//Test skipped - value is below min+delta or above max-delta
					arrayPassFail[i]="skip";
					// A skip never hides an earlier fail: a failed element leaves the whole result
					// failed.
					if (result != TestUtils.TEST_RESULT_FAILED)
						result = TestUtils.TEST_RESULT_SKIPPED;
				}
				else
				{
					//value is above min+delta or below max-delta
					arrayPassFail[i]="pass";
				}
			}

			return result;
		}
		public static int WithinLimits(double measValue, double minLimit, double maxLimit, double uncerty, bool NALimit)
		{
			int result = TestUtils.TEST_RESULT_PASSED;
			// The NALimit argument is not read, so NA limits are handled the same way as in the
			// array overload.
			double value = PromoteToDouble(measValue);
			double min = PromoteToDouble(minLimit);
			double max = PromoteToDouble(maxLimit);
			double uncert = PromoteToDouble(uncerty);

			if(min!=PromoteToDouble(ConstValue.NA) && max!=PromoteToDouble(ConstValue.NA))
				if(min>max) throw new Exception(string.Format("Error max limit {0} less than min {1}",max,min));
			if(uncert==PromoteToDouble(ConstValue.NA))
			{
				throw new Exception("Error uncertain value is NA.");
			}
				
			// uses abs value only on uncert, because most uncert value is a deviation.
			if(uncert != PromoteToDouble(ConstValue.NA))
				uncert=Math.Abs(uncert);

			//Test if limits are NA or value is NA then: skip the test
			if ( (value < min - uncert && min != PromoteToDouble(ConstValue.NA))    
				|| (value > max + uncert && max != PromoteToDouble(ConstValue.NA)) )
			{
				//Test fail value is below min-delta or above max-delta
				result = TestUtils.TEST_RESULT_FAILED;
			}
			else if ( (value < min + uncert && min != PromoteToDouble(ConstValue.NA))	
				|| (value > max - uncert && max != PromoteToDouble(ConstValue.NA)) )			
			{
				//Test skipped - value is below min+delta or above max-delta
				result = TestUtils.TEST_RESULT_SKIPPED;
			}
			else
			{
				//value is above min+delta or below max-delta
				result = TestUtils.TEST_RESULT_PASSED;
			}

			return result;
		}
		/// <summary>
		/// used to check whether a measErrorValue is within min & max
		/// range & an added deltaErrorValue 
		/// </summary>
		/// <param name="measValue"></param>
		/// <param name="minLimit"></param>
		/// <param name="maxLimit"></param>
		/// <param name="uncert"></param>
		/// <returns>int</returns>
		public static int WithinLimits(
			double measValue,
			double minLimit,
			double maxLimit,
			double uncert)
		{
			int result=TestUtils.TEST_RESULT_PASSED;

			// Skip bands are tested before pass. With min 1, max 5 and uncert 0.2, values 0.9 and
			// 1.1 skip, while exactly 0.8 fails. A negative uncert makes both bands empty, which
			// leaves a plain inclusive check.
			if( IsLessThan( measValue, (minLimit+uncert))
				&& IsGreaterThan(measValue,(minLimit-uncert)))
			{
				//check min&max limit +uncert, if fail skip
				result=TestUtils.TEST_RESULT_SKIPPED;
			}
			else if( IsLessThan(measValue,(maxLimit+uncert))
				&& IsGreaterThan(measValue,(maxLimit-uncert)) )
			{
				//check min&max limit +uncert, if fail skip
				result=TestUtils.TEST_RESULT_SKIPPED;
			}
			else if( IsGreaterThanOrEqualTo(measValue, minLimit)
				&& IsLessThanOrEqualTo(measValue,maxLimit ))
			{
				result=TestUtils.TEST_RESULT_PASSED;
			}
			else result=TestUtils.TEST_RESULT_FAILED;
				
			return result;
		}
		

		/// <summary>
		/// Check the given list of results for TestUtils.TEST_RESULT_FAILED.
		/// If found, return TestUtils.TEST_RESULT_FAILED.  
		/// By default return TestUtils.TEST_RESULT_PASSED.
		/// </summary>
		/// <param name="results"></param>
		/// <returns></returns>
		public static int SummarizeTestResult(params int[] results)
		{
			// Skipped results never change the summary. The outcome is only passed or failed, and
			// an empty list gives passed.
			int status=TestUtils.TEST_RESULT_PASSED;
			int num;
			for(int i=0; i<results.Length; i++)
			{
				num=results[i];
				// check if the incoming number is not on of the valid ones.
				// if no, throw a not a number exception.
				if(num!=TestUtils.TEST_RESULT_PASSED && num!=TestUtils.TEST_RESULT_SKIPPED && num!=TestUtils.TEST_RESULT_FAILED) throw new Exception("Invalid test result.");
					
				//if one of them is an TestUtils.TEST_RESULT_FAILED, we have to return TestUtils.TEST_RESULT_FAILED.
				if((num==TestUtils.TEST_RESULT_FAILED) || (status == TestUtils.TEST_RESULT_FAILED)) 
					status=TestUtils.TEST_RESULT_FAILED;
			}
			return status;
		}

		public static int SummarizeTestResult(ArrayList results)
		{
			int status=TestUtils.TEST_RESULT_PASSED;
			int num;
			for(int i=0; i < results.Count; i++)
			{
				// The unboxing cast throws InvalidCastException for any element that is not a
				// boxed int, including a null entry.
				num= (int) results[i];
				// check if the incoming number is not on of the valid ones.
				// if no, throw a not a number exception.
				if(num!=TestUtils.TEST_RESULT_PASSED && num!=TestUtils.TEST_RESULT_SKIPPED && num!=TestUtils.TEST_RESULT_FAILED) throw new Exception("Invalid test result.");
					
				//if one of them is an TestUtils.TEST_RESULT_FAILED, we have to return TestUtils.TEST_RESULT_FAILED.
				if((num==TestUtils.TEST_RESULT_FAILED) || (status == TestUtils.TEST_RESULT_FAILED)) 
					status=TestUtils.TEST_RESULT_FAILED;
			}
			return status;
		}
		
		#endregion
	}
}
