// Stand-in for the Fore platform's interop types in Dorlalix.P5.Interop.ForeCollections, which
// can't be had here: the members that src/ calls or implements, and a working StringListClass.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Dorlalix.P5.Interop.ForeCollections
{
	public interface ICollection
	{
		System.Collections.IEnumerator GetEnumerator();
		int Count { get; }
		void CopyTo(System.Array _Array, int _Index);
	}

	public interface IDictionary : ICollection
	{
		object this[object _Key] { get; set; }
		ICollection Keys { get; }
		ICollection Values { get; }
		void Add(object _Key, object _Value);
		void Clear();
		bool Contains(object _Key);
		void Remove(object _Key);
	}

	public interface IStringList : ICollection
	{
		string this[int _Index] { get; set; }
		int Add(string _Item);
		void Clear();
		bool Contains(string _Item);
		int IndexOf(string _Item);
		void Insert(int _Index, string _Item);
		void RemoveAt(int _Index);
	}

	public interface StringList : IStringList
	{
		int Capacity { get; set; }
		string get_Text(string _Delimiter);
		void set_Text(string _Delimiter, string _Text);
		bool Sorted { get; set; }
		[IndexerName("ItemLength")]
		new int this[int _Index] { get; }
		string AsString { get; set; }
		bool LineBreak { get; set; }
		bool Unique { get; set; }
		void Remove(string _Item);
		void AddRange(ICollection _Collection);
		int BinarySearch(string _Item);
		int BinarySearchRange(string _Item, int _Index, int _Count);
		StringList Clone();
		StringList GetRange(int _Index, int _Count);
		int IndexOfPos(string _Item, int _StartIndex);
		int IndexOfRange(string _Item, int _StartIndex, int _Count);
		void InsertRange(int _Index, ICollection _Collection);
		int LastIndexOf(string _Item);
		int LastIndexOfPos(string _Item, int _StartIndex);
		int LastIndexOfRange(string _Item, int _StartIndex, int _Count);
		void RemoveRange(int _Index, int _Count);
		void Reverse();
		void ReverseRange(int _Index, int _Count);
		void Sort();
		void SortRange(int _Index, int _Count);
		System.Array ToArray();
		void TrimToSize();
		void CopyFrom(StringList _Source);
	}

	public interface IStringMap : ICollection
	{
		string this[string _Key] { get; set; }
		ICollection Keys { get; }
		ICollection Values { get; }
		bool ContainsKey(string _Key);
		void Add(string _Key, string _Value);
		void Remove(string _Key);
	}

	public interface StringMap : IStringMap
	{
		[IndexerName("Key")]
		string this[int _Index] { get; }
		void Clear();
		StringMap Clone();
	}

	/// <summary>
	/// The Fore platform's own string list, over a List&lt;string&gt;. With LineBreak, Add splits
	/// its string at line breaks; with Unique, it skips a line the list already holds.
	/// </summary>
	public class StringListClass : IStringList
	{
		private List<string> m_List = new List<string>();

		public bool LineBreak { get; set; }

		public bool Unique { get; set; }

		/// <summary>
		/// Replaces the items with the pieces of the text split at the delimiter; an empty text
		/// gives no items.
		/// </summary>
		public void set_Text(string _Delimiter, string _Text)
		{
			m_List.Clear();
			if (_Text.Length > 0)
				m_List.AddRange(_Text.Split(new string[] { _Delimiter }, StringSplitOptions.None));
		}

		/// <summary>
		/// Returns the index of the first line added.
		/// </summary>
		public int Add(string _Item)
		{
			int Result = m_List.Count;
			string[] Lines = new string[] { _Item };
			if (LineBreak)
				Lines = _Item.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
			foreach (string Line in Lines)
			{
				if (!Unique || !m_List.Contains(Line))
					m_List.Add(Line);
			}
			return Result;
		}

		public string this[int _Index]
		{
			get { return m_List[_Index]; }
			set { m_List[_Index] = value; }
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		public void CopyTo(System.Array _Array, int _Index)
		{
			((System.Collections.ICollection)m_List).CopyTo(_Array, _Index);
		}

		public void Clear()
		{
			m_List.Clear();
		}

		public bool Contains(string _Item)
		{
			return m_List.Contains(_Item);
		}

		public int IndexOf(string _Item)
		{
			return m_List.IndexOf(_Item);
		}

		public void Insert(int _Index, string _Item)
		{
			m_List.Insert(_Index, _Item);
		}

		public void RemoveAt(int _Index)
		{
			m_List.RemoveAt(_Index);
		}
	}
}
