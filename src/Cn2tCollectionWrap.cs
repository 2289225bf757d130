/*
 * Adapts a generic ICollection<T> to the non-generic ICollection. GetEnumerator and CopyTo both
 * first copy every item into a new T[] sized to the current Count. An enumerator therefore walks a
 * snapshot and does not see later changes to the source. SyncRoot is the wrapper itself, and
 * IsSynchronized is false.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// System.Collections.Generic.ICollection {T} -> System.Collections.ICollection
	/// </summary>
	internal class Cn2tCollectionWrap<T> : ICollection
	{
		public Cn2tCollectionWrap(System.Collections.Generic.ICollection<T> _Collection)
		{
			m_Collection = _Collection;
		}
		
		public virtual IEnumerator GetEnumerator()
		{
			IEnumerator Result = null;
			T[] ArrayOfT = null;
			ArrayOfT = new T[m_Collection.Count];
			m_Collection.CopyTo(ArrayOfT, 0);
			Result = ArrayOfT.GetEnumerator();
			return Result;
		}
		
		public virtual int Count
		{
			get
			{
				int Result = 0;
				Result = m_Collection.Count;
				return Result;
			}
		}
		
		public virtual void CopyTo(System.Array array, int index)
		{
			T[] DestArray = null;
			DestArray = new T[m_Collection.Count];
			m_Collection.CopyTo(DestArray, 0);
			// The final copy follows Array.CopyTo rules. The destination must accept T values and
			// have room from index onward, or it throws.
			DestArray.CopyTo(array, index);
		}
		
		public virtual object SyncRoot
		{
			get
			{
				object Result = null;
				Result = this;
				return Result;
			}
		}
		
		public virtual bool IsSynchronized
		{
			[return : MarshalAsAttribute(UnmanagedType.U1)]
			get
			{
				bool Result = false;
				Result = false;
				return Result;
			}
		}
		
		private System.Collections.Generic.ICollection<T> m_Collection;
	}
}
