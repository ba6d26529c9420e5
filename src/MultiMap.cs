/*
 * Maps each key to an ArrayList of values held in a private Hashtable. Add appends to the key's
 * list and creates the list on first use. GetCSVData uses it to gather each column's cells before
 * moving the lists into its column table.
 */
using System;
using System.Collections;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Maps each key to a list of values.
	/// </summary>
	public class MultiMap
	{
		#region IDictionary members
		
		public ArrayList this[object key]
		{
			get
			{
				// Returns null for a key never added, as the Hashtable indexer does.
				return (ArrayList)this.map[key];
			}
			set
			{
				// Replaces the whole list for the key or adds the key; Clone relies on this.
				this.map[key] = value;
			}
		}
		
		#endregion
		
		#region IDictionary methods
		
		public void Add (object key, object item)
		{
			this.AddSingleMap(key, item);
		}
		
		public void Clear()
		{
			this.map.Clear();
		}
		
		/// <summary>
		/// Counts keys, not values.
		/// </summary>
		public int Count
		{
			get
			{
				return this.map.Count;
			}
		}
		
		public bool ContainsKey (object key)
		{
			return this.map.ContainsKey(key);
		}
		
		public bool ContainsValue (object item)
		{
			if (item != null)
			{
				foreach (DictionaryEntry e in this.map)
				{
					if (((ArrayList)e.Value).Contains(item))
						return true;
				}
			}
			else
			{
                // A null query matches any key mapped to an empty list, such as one created by Add
                // with a null first item.
                foreach (DictionaryEntry e in this.map)
                {
                    if (((ArrayList)e.Value).Count == 0)
                    {
                        return true;
                    }
                }
			}
			return false;
		}
		
		public IEnumerator GetEnumerator()
		{
			return this.map.GetEnumerator();
		}
		
		public void Remove (object key)
		{
			this.RemoveSingleMap(key);
		}
		
		#endregion
		
		#region ICloneable methods
		
		public object Clone()
		{
			MultiMap newCopy = new MultiMap();
			foreach (DictionaryEntry e in this.map)
			{
				// Each list is copied, but the items in it are shared with the original.
				newCopy[e.Key] = (ArrayList)((ArrayList)e.Value).Clone();
			}
			return newCopy;
		}
		
		#endregion
		
		#region Misc methods
		
		protected virtual void AddSingleMap (object key, object item)
		{
			if (this.map.ContainsKey(key))
			{
				// A null can create an empty list for a new key but is never added to an existing
				// one.
				if (item == null)
				{
					throw new ArgumentNullException("value", "Can not map a null to this key");
				}

				ArrayList itemArray = (ArrayList)this.map[key];
				itemArray.Add(item);
			}
			else
			{
				if (item == null)
				{
					this.map.Add(key, new ArrayList());
				}
				else
				{
					ArrayList itemArray = new ArrayList();
					itemArray.Add (item);
					this.map.Add(key, itemArray);
				}
			}
		}
		
		protected virtual void RemoveSingleMap (object key)
		{
			if (this.ContainsKey(key))
			{
				this.map.Remove(key);
			}
			else
			{
				// Removing an absent key throws ArgumentOutOfRangeException instead of doing
				// nothing.
				throw new ArgumentOutOfRangeException("key", key.ToString(), "This key does not exists in the map."); 
			}
		}		
		#endregion
		
		#region Members
		
		private Hashtable map = new Hashtable();
		
		#endregion
	}
}
