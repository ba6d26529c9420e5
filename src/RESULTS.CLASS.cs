/*
 * Collects ResultSet objects in insertion order and enumerates them with a nested enumerator that
 * reads the live list by index. Names from AddName go into a separate list that Count, GetResult
 * and enumeration never read.
 */
using System;
using System.Collections;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Stores collection of result sets for console spreadsheet format.
	/// </summary>
	public class ResultCollection: IEnumerable
	{
		public class ResultCollectionEnumerator: IEnumerator
		{
			private ResultCollection resObj;
			/// <summary>
			/// Starts before the first item, so Current is valid only after MoveNext returns true.
			/// </summary>
			private int index = -1;

			public ResultCollectionEnumerator(ResultCollection theResult)
			{
				resObj = theResult;
			}
			public bool MoveNext()
			{
				index++;
				if (index >= resObj.Count)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			public void Reset()
			{
				index = -1;
			}
			public object Current
			{
				get
				{
					return resObj.resultArray[index];
				}
			}
		}

		public ResultCollection()
		{
		}

		private ArrayList nameArray = new ArrayList();
		private ArrayList resultArray = new ArrayList();

		public int Count{
			get{return resultArray.Count;}
		}

		public IEnumerator GetEnumerator()
		{
			return new ResultCollectionEnumerator(this);
		}

		public void AddResult(ResultSet theSet)
		{
			this.resultArray.Add(theSet);
		}
		public int AddName(string name)
		{
			// Returns the index of the new name in its own list.
			return nameArray.Add(name);
		}

		public ResultSet GetResult(int resultIndex)
		{			
			return (ResultSet)resultArray[resultIndex];
		}

		public void Clear()
		{
			nameArray.Clear();
			resultArray.Clear();		
		}

	}
}
