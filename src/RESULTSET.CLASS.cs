/*
 * Holds a named list of Item results and a status code set by the caller. The items are enumerated
 * through a nested enumerator that indexes the live list. Each Item carries a name, status,
 * measured value, low and high limits, an uncertainty and units.
 */
using System;
using System.Collections;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// This class stores a set of results
	/// </summary>
	public class ResultSet: IEnumerable
	{
		public ResultSet()
		{
		}

		public ResultSet(string name)
		{
			resultSetName = name;
		}

		public class ResultSetEnumerator: IEnumerator
		{
			private ResultSet resultSet;
			/// <summary>
			/// -1 places the enumerator before the first item; reading Current before MoveNext, or
			/// after it returns false, throws ArgumentOutOfRangeException from the ArrayList.
			/// </summary>
			private int index = -1;

			public ResultSetEnumerator(ResultSet ResultSetEnum)
			{
				resultSet = ResultSetEnum;				
			}

			public bool MoveNext()
			{
				index++;
				if (index >= resultSet.Count)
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
					return resultSet.itemArray[index];
				}
			}
		}
		
		#region variables

		string resultSetName = "";
		int resultSetStatus = 0;
		ArrayList itemArray = new ArrayList();
		
		#endregion

		#region Properties
		public string ResultSetName{
			get{return this.resultSetName;}
		}

		public int ResultSetStatus{
			get{return this.resultSetStatus;}
			set{this.resultSetStatus = value;}
		}

		public int Count{
			get { return itemArray.Count;}
		}

		#endregion

		#region Method
		public int AddItems(string name, int status, double measValue, double minLimit, 
							double maxLimit, double uncty, string units)
		{		
			// Returns the position of the new item, which GetResultSet accepts.
			return itemArray.Add(new Item(name, status, measValue, minLimit, maxLimit, uncty, units));
		}

		public int AddItems(string name, int status)
		{		
			return itemArray.Add(new Item(name, status));
		}

		/// <summary>
		/// Returns the Item at index, not a ResultSet; an index outside 0 to Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public Item GetResultSet (int index)
		{
			return (Item)itemArray[index];
		}

		public bool Contains(string name)
		{
			// Linear scan with ordinal, case-sensitive string equality. Repeated names are
			// allowed, and this only reports whether at least one exists.
			foreach (Item item in itemArray)
			{
				if (item.ItemName == name)
					return true;
			}
			return false;
		}
		
		public IEnumerator GetEnumerator()
		{
			return new ResultSetEnumerator(this);
		}

		#endregion
	}

	public class Item
	{
		#region variables
		string itemName = "";
		int itemStatus = 0;
		double itemValue;
		double itemMinLimit;
		double itemMaxLimit;
		double itemUncty;
		string itemUnits;
		#endregion
		#region Properties

		public Item(string name, int status, double measValue, double minLimit, 
			double maxLimit, double uncty, string units)
		{		
			this.itemName = name;
			this.itemStatus = status;
			this.itemValue = measValue;
			this.itemMinLimit = minLimit;
			this.itemMaxLimit = maxLimit;
			this.itemUncty = uncty;
			this.itemUnits = units;
		}

		/// <summary>
		/// The numeric fields keep their default of 0 and itemUnits stays null.
		/// </summary>
		public Item(string name, int status)
		{		
			this.itemName = name;
			this.itemStatus = status;
		}

		public string ItemName{
			get{return this.itemName;}
			set{this.itemName =  value;}
		}

		public int ItemStatus{
			get{return this.itemStatus;}
			set{this.itemStatus =  value;}
		}

		public double ItemValue{
			get{return this.itemValue;}
			set{this.itemValue =  value;}
		}
		public double ItemMinLimit{
			get{return this.itemMinLimit;}
			set{this.itemMinLimit =  value;}
		}
		public double ItemMaxLimit{
			get{return this.itemMaxLimit;}
			set{this.itemMaxLimit =  value;}
		}
		public double ItemUncty{
			get{return this.itemUncty;}
			set{this.itemUncty =  value;}
		}
		public string ItemUnits{
			get{return this.itemUnits;}
			set{this.itemUnits =  value;}
		}

		#endregion
	}
}
