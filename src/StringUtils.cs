/*
 * Static helpers for text handling: splitting key/value strings, pulling out the whole lines that
 * contain regex matches, regex replacement, searching lists, and converting between delimited
 * strings and ArrayLists. GetTextLines reads either a file line by line or an in-memory string;
 * for a string, GetBeginningOfTextLine and GetEndOfTextLine widen each match out to the '\n'
 * boundaries around it. Apart from the empty constructor, every member is static and no state is
 * shared. Several helpers throw Exception or ArgumentException on empty input, a missing value or
 * a bad argument instead of returning a sentinel.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Summary description for StringUtils.
	/// </summary>
	public class StringUtils
	{
		public StringUtils()
		{
		}

		// token is the separator to separate first and rest of pattern.
		// NOTE: 
		//   if there are multiple entries of token, just the first token is taken into consideration.
		//       this will throw exception if the given string is empty.
		public static void ParseString(string stringIn, char token, out string firstPart, out string lastPart)
		{
			firstPart = "";
			lastPart = "";

			if (stringIn == "")
				throw new Exception("Could not parse an emty string.");

			string[] oneline = stringIn.Split(token);
			// Without the token, Split gives one piece and lastPart stays ""; "a=" gives two
			// pieces, so lastPart is also "".
			switch (oneline.Length)
			{
				case 1: firstPart = oneline[0].Trim();
					break;
				case 2: firstPart = oneline[0].Trim(); 
					lastPart = oneline[1].Trim();
					break;
				default: firstPart = oneline[0].Trim(); 
					// With more than one token, the rest is kept intact after the first token, for
					// example "a=b=c" gives "a" and "b=c".
					lastPart = stringIn.Substring(stringIn.IndexOf(token)+1).Trim();
					break;
			}
		} 
		//-----------------------------------------------------------

		//-----------------------------------------------------------
		// This will return all of matches
		public static System.Collections.ArrayList GetTextLines(string source, string pattern, bool isFileName)
		{
			string s = source;
			System.Collections.ArrayList aStr = new System.Collections.ArrayList();

			if (isFileName == true)
			{
				FileStream fin = new FileStream(source, 
					FileMode.Open, FileAccess.Read, FileShare.Read);
				StreamReader reader = new StreamReader(fin);
				try
				{
					s = reader.ReadLine();
					while (s != null)
					{
						// Each line is tested on its own, so a pattern cannot match across lines,
						// and the whole line is added once however many matches it has.
						Regex regex = new Regex(pattern, RegexOptions.Multiline);
						MatchCollection results = regex.Matches(s);
						if (results.Count > 0)
						{
							aStr.Add(s);
						}
						s = reader.ReadLine();
					}
				}
				finally
				{
					reader.Close();
					fin.Close();
				}
			}
			else
			{
				Regex regex = new Regex(pattern, RegexOptions.Multiline);
				MatchCollection results = regex.Matches(s);
				// Each match adds its own line, so a line with two matches is added twice.
				foreach (Match result in results)
				{
					// Example: for s = "ab\ncd\nef" and a match "d" at index 4, the start is 3 and
					// the end is 5 (the '\n'), so Substring(3, 2) gives "cd" without the newline.
					int offset = StringUtils.GetBeginningOfTextLine(s, result.Index);
					int offset2 = StringUtils.GetEndOfTextLine(s, result.Index + result.Length - 1);
					string fullContent = s.Substring(offset, offset2 - offset);
					aStr.Add(fullContent);
				}
			}
			
			return aStr;
		}

		public static int GetBeginningOfTextLine(string text, int startPosition)
		{
			// Scanning starts one character before startPosition, so a '\n' at startPosition
			// itself is not taken as the line break; a position out of range is returned as it
			// stands after this step.
			if (startPosition > 0)
			{
				startPosition--;
			}
			if (startPosition >= 0 && startPosition < text.Length)
			{
				for (int i = startPosition; i >= 0; i--)
				{
					if (text[i] == '\n')
					{
						return (i + 1);
					}
				}

				return 0;
			}
			else return startPosition;
		}
        
		/// <summary>
		/// Returns the index of the first '\n' at or after endPosition, or text.Length when none
		/// follows; a position out of range is returned unchanged.
		/// </summary>
		public static int GetEndOfTextLine(string text, int endPosition)
		{
			if (endPosition >= 0 && endPosition < text.Length)
			{
				for (int i = endPosition; i < text.Length; i++)
				{
					if (text[i] == '\n')
					{
						return i;
					}
				}
				return text.Length;
			}
			else return endPosition;
		}
		//-----------------------------------------------------------

		//-----------------------------------------------------------
		public static string Replace(string source, string matchPattern, string replaceStr)
		{
			return Replace(source, matchPattern, replaceStr, -1, 0);
		}

		/// <summary>
		/// By Regex.Replace, count -1 replaces every match and startPos is where the scan begins.
		/// </summary>
		public static String Replace(string source, string matchPattern, string replaceStr, int count, int startPos)
		{
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(matchPattern);
			string result = r.Replace(source, replaceStr, count, startPos);
			return result;
		}
		//-----------------------------------------------------------
		
		public static int FindIndexOf(ArrayList theArray, string searchName)
		{
			int iIndex = -1;
			
			for (int i = 0; i < theArray.Count; i++)
			{
				// Only the first equal element counts; when there is none, the method throws
				// instead of returning -1.
				if (theArray[i].Equals(searchName))
				{
					iIndex = i;
					break;
				}
			}

			if (iIndex < 0)
			{				
				throw new Exception(string.Format("Could not find the value: {0}", searchName));
			}
			return iIndex;
		}

		public static ArrayList ConvertStringToArrayList(string stringIn, char token)
		{
			ArrayList theArray = new ArrayList();
			string[] allItems = stringIn.Split(token);
			foreach (string each in allItems)
			{
				// Pieces that are empty or only whitespace are dropped, so "a,,b ," with ',' gives
				// "a" and "b".
				if (each.Trim() != "") theArray.Add(each.Trim());
			}
			return theArray;
		}

		public static string ConvertCollectionToDelimeterString(ICollection theCollection, char delimeter)
		{
			string result = "";
			// Each element is cast to string, and a delimiter is appended after each one; the
			// trailing delimiter is trimmed at the end, e.g. "a" and "b" with ';' give "a;b".
			foreach (string element in theCollection)
			{
				if (element.IndexOf(delimeter) >= 0)
				{
					throw new ArgumentException("Can not have a delimeter character in an element of the array."); // An element had the delimeter in it. 
				}
				result = result + element + delimeter;
			}
			return result.TrimEnd(delimeter);

		}
		//-----------------------------------------------------------
		public static System.Text.RegularExpressions.Match FindOccurrenceOf(string pattern, string source, int occurrence)
		{
			if (occurrence < 1)
				throw new System.ArgumentException("Cannot be less than 1", "occurrence");

			// occurrence is 1-based and is turned into a 0-based index; null is returned when
			// there are fewer matches than that.
			occurrence --;
			Regex r = new Regex(pattern, RegexOptions.Multiline);
			MatchCollection results = r.Matches(source);
			if (occurrence >= results.Count)
			{
				return null;
			}
			else
			{
				return results[occurrence];
			}
		}

		public static int FindOccurrenceOf(ArrayList patterns, string source)
		{
			int iCount = 0;
			foreach (string pattern in patterns)
			{
				Regex regex = new Regex(pattern, RegexOptions.Multiline);
				Match result = regex.Match(source);
				// A pattern is counted only when the text of its first match equals the pattern
				// string itself, e.g. "abc" counts if the source contains "abc".
				if (result.Value.Equals(pattern)) iCount++;
			}
			return iCount;
		}

		public static string RepeatString(int numTimes, char c)
		{
			// A numTimes of zero or less returns null, not "".
			string str = null;
			for (int i = 0; i < numTimes; i++)
			   str += c; 
			return str;
		}
	}
}
