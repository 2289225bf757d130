/*
 * Presents a foreign string list as a .NET IList<string> by forwarding each operation to the list
 * held in m_List. Both GetEnumerator overrides start from the foreign list's own enumerator, and
 * the generic one wraps it in CEnumeratorT. Remove finds the item with IndexOf and then deletes it
 * by position through RemoveAt. The nested CStringListEnumerator walks the wrapper by index,
 * reading each element through Count and the checked indexer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace Dorlalix.P5.Interop.Marshalers
{
	internal class Cf2nStringListWrap : Cf2nCollectionWrapT<string>, System.Collections.Generic.IList<string>
	{
		public Cf2nStringListWrap(Dorlalix.P5.Interop.ForeCollections.IStringList _List)
		: base(_List)
		{
			// The constructor keeps the typed string-list view here because the indexer, IndexOf,
			// Insert and RemoveAt need it. The base receives the same object.
			m_List = _List;
		}
		
		public override System.Collections.IEnumerator IEnumerable_GetEnumerator()
		{
			System.Collections.IEnumerator Result = null;
			Result = m_List.GetEnumerator();
			return Result;
		}
		
		public override System.Collections.Generic.IEnumerator<System.String> IEnumerableT_GetEnumerator()
		{
			System.Collections.Generic.IEnumerator<System.String> Result = null;
			Result = new CEnumeratorT<System.String>(m_List.GetEnumerator());
			return Result;
		}

		/// <summary>
		/// Keeps a position into the wrapper, so each step goes through the wrapper's Count and its
		/// bounds-checked indexer.
		/// </summary>
		private class CStringListEnumerator : IEnumerator<string>
		{
			public CStringListEnumerator(Cf2nStringListWrap _List)
			{
				m_List = _List;
				m_Index = 0;
			}
			
			private void Cleanup()
			{
			}
			
			[return : MarshalAsAttribute(UnmanagedType.U1)]
			public virtual bool MoveNext()
			{
				bool Result = false;
				// Past the end, Current becomes an empty string, not null. For example, a two-item
				// list yields items 0 and 1, and the third MoveNext returns false with Current set
				// to "".
				if (m_Index < m_List.Count)
				{
					m_Current = m_List[m_Index];
					m_Index = m_Index + 1;
					Result = true;
				}
				else
				{
					m_Current = "";
					Result = false;
				}
				return Result;
			}
			
			public virtual void Reset()
			{
				// Only the position is rewound. Current keeps its last value until the next
				// MoveNext.
				m_Index = 0;
			}
			
			object System.Collections.IEnumerator.Current
			{
				get
				{
					object Result = null;
					Result = m_Current;
				return Result;
				}
			}
			
			public virtual string Current
			{
				get
				{
					string Result = null;
					Result = m_Current;
				return Result;
				}
			}
			
			protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					Cleanup();
				}
			}
			
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			
			private Cf2nStringListWrap m_List;
			
			private int m_Index;
			
			private string m_Current;
		}
		
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public override bool Contains(string value)
		{
			bool Result = false;
			Result = m_List.Contains(value);
			return Result;
		}
		
		public override void Add(string value)
		{
			m_List.Add(value);
		}
		
		public override void Clear()
		{
			m_List.Clear();
		}
		
		public override void CopyTo(string[] array, int arrayIndex)
		{
			m_List.CopyTo(array, arrayIndex);
		}

		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public override bool Remove(string item)
		{
			bool Result = false;
			int Index = 0;
			// IndexOf finds the first match, so only that occurrence is removed. For example,
			// removing "a" from "a","b","a" leaves "b","a".
			Index = m_List.IndexOf(item);
			if (Index >= 0)
			{
				RemoveAt(Index);
				Result = true;
			}
			else
			{
				Result = false;
			}
			
		return Result;
		}
		
		public virtual string this[int index]
		{
			get
			{
				// An index at or past Count throws before the foreign list is touched. For
				// example, with Count 3, index 3 throws ArgumentOutOfRangeException.
				if (index >= Count)
					throw (new ArgumentOutOfRangeException());
				
				string Result = null;
				Result = m_List[index];
			return Result;
			}
			
			set
			{
				// The setter applies the same upper-bound check, then replaces the item in place.
				if (index >= Count)
					throw (new ArgumentOutOfRangeException());
				
				m_List[index] = value;
			}
		}
		
		public virtual int IndexOf(string item)
		{
			int Result = 0;
			Result = m_List.IndexOf(item);
			return Result;
		}
		
		public virtual void Insert(int index, string item)
		{
			// Insert and RemoveAt pass the index straight through, so range handling is left to
			// the foreign list.
			m_List.Insert(index, item);
		}
		
		public virtual void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}
		
		private Dorlalix.P5.Interop.ForeCollections.IStringList m_List;
	}
}
