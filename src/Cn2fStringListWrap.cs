/*
 * Exposes a .NET IList<string> as the foreign StringList, reading and changing the held list in
 * place. The base receives the same list through Cn2tCollectionWrap, so foreign enumeration walks
 * an array snapshot while the members here touch m_List directly. Search, range, reverse and sort
 * operations go through getAdapter. Text reads join items with a delimiter, while text writes
 * split input through a temporary StringListClass. Sorted, LineBreak and Unique are local flags.
 * Add is the only member that applies LineBreak and Unique, and setting Sorted to true sorts once.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace Dorlalix.P5.Interop.Marshalers
{
	internal partial class Cn2fStringListWrap : Cn2fCollectionWrap, Dorlalix.P5.Interop.ForeCollections.StringList
	{
		public Cn2fStringListWrap(IList<string> _List)
		: base(new Cn2tCollectionWrap<string>(_List))
		{
			m_List = _List;
		}

		/// <summary>
		/// возвращает ArrayList (созданный
		/// </summary>
		private ArrayList getAdapter()
		{
			ArrayList Result = null;
			// ArrayList.Adapter does not copy, so edits made through it land in m_List. If m_List
			// is not also a non-generic IList, the cast gives null and Adapter throws
			// ArgumentNullException.
			Result = ArrayList.Adapter(m_List as System.Collections.IList);
			return Result;
		}

		public virtual int Capacity
		{
			get
			{
				int Result = 0;
				// Capacity has no storage of its own: it reports the item count and the setter
				// discards the value.
				Result = m_List.Count;
				return Result;
			}
			
			set
			{
			}
		}
		
		public virtual string get_Item(int index)
		{
			string Result = null;
			Result = m_List[index];
			return Result;
		}
		
		public virtual void set_Item(int index, string value)
		{
			m_List[index] = value;
		}

		string Dorlalix.P5.Interop.ForeCollections.IStringList.this[int index]
		{
			get
			{
				return get_Item(index);
			}

			set
			{
				set_Item(index, value);
			}
		}
		
		/// <summary>
		/// The delimiter goes only between items. For example, "a","b","c" with ";" gives "a;b;c",
		/// one item gives just that item, and an empty list gives "".
		/// </summary>
		public virtual string get_Text(string sDelimit)
		{
			System.Collections.Generic.IEnumerator<string> enumerator = null;
			System.Text.StringBuilder sb;
            IDisposable disposable;
            bool first;
            string st = null;


			sb = new System.Text.StringBuilder();
			first = true;
			enumerator = m_List.GetEnumerator();
			string Result = null;
			try
			{
				while (enumerator.MoveNext())
				{
					st = enumerator.Current;
					if (!first)
					{
						sb.Append(sDelimit);
					}
					sb.Append(st);
					first = false;
				}
			}
			finally
			{
				disposable = enumerator;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
            Result = sb.ToString();
			return Result;
		}
		
		public virtual void set_Text(string sDelimit, string value)
		{
			System.Collections.IEnumerator enumerator;
			Dorlalix.P5.Interop.ForeCollections.StringListClass text = null;
			enumerator = null;
			IDisposable disposable;
			string st = null;

			text = new Dorlalix.P5.Interop.ForeCollections.StringListClass();
			// The text is parsed into the temporary list before m_List is cleared, so a throw
			// while splitting leaves the current items in place.
			text.set_Text(sDelimit, value);
			m_List.Clear();
			enumerator = text.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					st = (string)enumerator.Current;
					m_List.Add(st);
				}
			}
			finally
			{
				disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		public virtual bool Sorted
		{
			[return : MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				bool Result = false;
				Result = m_Sorted;
				return Result;
			}

			[param : MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				// Work happens only when the value changes. Setting true sorts once, no member
				// here re-sorts after later additions, and setting false leaves the order as it
				// is.
				if (m_Sorted != value)
				{
					if (value)
					{
						Sort();
					}
					m_Sorted = value;
				}
			}
		}
		
		
		/// <summary>
		/// Returns the length of the item at index, for example 3 for "abc". IndexerName gives this
		/// indexer the member name ItemLength.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("ItemLength")]
		public virtual int this[int index]
		{
			get
			{
				int Result = 0;
				Result = m_List[index].Length;
				return Result;
			}
		}
		
		
        public virtual string AsString
		{
			get
			{
				string Result = null;
				// Reads join with CRLF and writes split on CRLF, so a read followed by a write
				// gives back the same items.
				Result = get_Text("\r\n");
				return Result;
			}

			set
			{
				set_Text("\r\n", value);
			}
		}
		
        public virtual bool LineBreak
		{
			[return : MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				bool Result = false;
				Result = m_LineBreak;
				return Result;
			}
			
			[param : MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				m_LineBreak = value;
			}
		}
        
        /// <summary>
        /// A temporary native list applies the LineBreak and Unique settings to str and may give
        /// zero or more lines; with Unique, a line the list already holds is not appended.
        /// </summary>
        public virtual int Add(string str)
		{
			int Result = 0;
			Dorlalix.P5.Interop.ForeCollections.StringListClass tmpStrings = null;
			IEnumerator enumerator = null;
            IDisposable disposable;
            string st = null;


			tmpStrings = new Dorlalix.P5.Interop.ForeCollections.StringListClass();
			tmpStrings.LineBreak = m_LineBreak;
			tmpStrings.Unique = m_Unique;
			// The result is what tmpStrings.Add returns plus m_List's count taken before anything
			// is appended. For example, if tmpStrings.Add returns 0 and m_List holds 5 items, Add
			// returns 5.
			Result = tmpStrings.Add(str);
			Result = Result + m_List.Count;
			enumerator = tmpStrings.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					st = (string)enumerator.Current;
					// Contains checks the list as it grows, so with Unique set, repeats among the
					// new lines themselves are also dropped.
					if (!m_Unique || !m_List.Contains(st))
						m_List.Add(st);
				}
			}
			finally
			{
				disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return Result;
		}
		
		public virtual void Clear()
		{
			m_List.Clear();
		}
		
		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool Contains(string value)
		{
			bool Result = false;
			Result = m_List.Contains(value);
			return Result;
		}
		
		public virtual int IndexOf(string value)
		{
			int Result = 0;
			Result = m_List.IndexOf(value);
			return Result;
		}
		
		public virtual void Insert(int index, string item)
		{
			m_List.Insert(index, item);
		}
		
		/// <summary>
		/// Only the first occurrence is removed, and the result of IList&lt;string&gt;.Remove is
		/// discarded, so a missing item passes silently.
		/// </summary>
		public virtual void Remove(string item)
		{
			m_List.Remove(item);
		}
	
		public virtual void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}
	
		public virtual void AddRange(Dorlalix.P5.Interop.ForeCollections.ICollection collection)
		{
			IEnumerator enumerator = null;
			IDisposable disposable;
			string st = null;


			enumerator = collection.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					// Each item is cast to string, so a non-string item throws
					// InvalidCastException. Items are appended in enumeration order without
					// applying the Unique or LineBreak settings.
					st = (string)enumerator.Current;
					m_List.Add(st);
				}
			}
			finally
			{
				disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		
		public virtual int BinarySearch(string item)
		{
			int Result = 0;

			ArrayList al = getAdapter();
			// Searching uses the same current-culture comparer as Sort, so results are meaningful
			// after sorting. A miss returns the bitwise complement of the insertion point. For
			// example, searching "b" in "a","c" returns ~1, which is -2.
			Result = al.BinarySearch(item, System.StringComparer.CurrentCulture);
				
			return Result;
		}
		
		public virtual int BinarySearchRange(string item, int index, int count)
		{
			int Result = 0;
			ArrayList al = getAdapter();
			Result = al.BinarySearch(index, count, item, System.StringComparer.CurrentCulture);
				
			return Result;
		}
		
		public virtual Dorlalix.P5.Interop.ForeCollections.StringList Clone()
		{
			Dorlalix.P5.Interop.ForeCollections.StringList Result = null;
			List<string> SourceList = null;
			// Clone copies the items into a new List, so later edits to either list do not affect
			// the other. The Sorted, LineBreak and Unique flags are not carried over and start as
			// false.
			SourceList = new List<string>(m_List);
			Result = new Cn2fStringListWrap(SourceList);
			return Result;
		}
		
		public virtual Dorlalix.P5.Interop.ForeCollections.StringList GetRange(int index, int count)
		{
			Dorlalix.P5.Interop.ForeCollections.StringList Result = default(Dorlalix.P5.Interop.ForeCollections.StringList);
			List<string> SourceList = null;
			// GetRange copies the whole list first and then takes the range from the copy. The
			// returned list is therefore independent of this one.
			SourceList = new List<string>(m_List);
			Result = new Cn2fStringListWrap(SourceList.GetRange(index, count));
			return Result;
		}
		
		public virtual int IndexOfPos(string value, int startIndex)
		{
			int Result = 0;
			ArrayList al = getAdapter();
			Result = al.IndexOf(value, startIndex);
			return Result;
		}
		
		public virtual int IndexOfRange(string value, int startIndex, int count)
		{
			int Result = 0;
			ArrayList al = getAdapter();
			Result = al.IndexOf(value, startIndex, count);
			return Result;
		}
		
		public virtual void InsertRange(int index, Dorlalix.P5.Interop.ForeCollections.ICollection source)
		{
			ArrayList al = getAdapter();

			// The foreign source is wrapped as a .NET ICollection so that ArrayList.InsertRange
			// can read it. Its items go into m_List starting at index.
			ICollection ic = new Cf2nCollectionWrap(source);

			al.InsertRange(index, ic);
		}
		
		public virtual int LastIndexOf(string str)
		{
			int Result = 0;
			ArrayList al = getAdapter();
			Result = al.LastIndexOf(str);
			return Result;
		}
		
		public virtual int LastIndexOfPos(string str, int startIndex)
		{
			int Result = 0;
			ArrayList al = getAdapter();
			Result = al.LastIndexOf(str, startIndex);
			return Result;
		}
		
		public virtual int LastIndexOfRange(string str, int startIndex, int count)
		{
			int Result = 0;
			ArrayList al = getAdapter();
			Result = al.LastIndexOf(str, startIndex, count);
			return Result;
		}
		
		public virtual void RemoveRange(int index, int count)
		{
			ArrayList al = getAdapter();
			al.RemoveRange(index, count);
		}

		public virtual void Reverse()
		{
			ArrayList al = getAdapter();
			// Reverses the whole list in place by passing a range from 0 to Count.
			al.Reverse(0, m_List.Count);
		}
		
		public virtual void ReverseRange(int index, int count)
		{
			ArrayList al = getAdapter();
			al.Reverse(index, count);
		}
		
		public virtual void Sort()
		{
			ArrayList al = getAdapter();
			al.Sort(0, m_List.Count, System.StringComparer.CurrentCulture);
		}
		
		public virtual void SortRange(int index, int count)
		{
			ArrayList al = getAdapter();
			al.Sort(index, count, System.StringComparer.CurrentCulture);
		}
		
		public virtual System.Array ToArray()
		{
			Array Result = null;
			ArrayList al = getAdapter();
			// ArrayList.ToArray returns an object[], so callers receive object elements rather
			// than a string[].
			Result = al.ToArray();
			return Result;
		}
		
		public virtual void TrimToSize()
		{
		}
		
		public virtual void CopyFrom(Dorlalix.P5.Interop.ForeCollections.StringList source)
		{
			IEnumerator<string> enumerator = null;
			IDisposable disposable;
			string st = null;

			// The source is wrapped in Cf2nStringListWrap so it can be enumerated as strings. Its
			// items are appended after the existing ones, which are kept.
			enumerator = ((IEnumerable<string>)new Cf2nStringListWrap(source)).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					st = enumerator.Current;
					m_List.Add(st);
				}
			}
			finally
			{
				disposable = enumerator;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		
		public virtual bool Unique
		{
			[return : MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				bool Result = false;
				Result = m_Unique;
				return Result;
			}
			
			[param : MarshalAsAttribute(UnmanagedType.U1)]
			set
			{
				m_Unique = value;
			}
		}
		
		private IList<string> m_List;
		/// <summary>
		/// m_Sorted, m_LineBreak and m_Unique all start as false, and each new wrapper has its own
		/// flags.
		/// </summary>
		private bool m_Sorted;
		private bool m_LineBreak;
		private bool m_Unique;
	}
}
