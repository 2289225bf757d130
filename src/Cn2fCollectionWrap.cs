/*
 * Wraps a .NET ICollection behind the foreign ICollection interface. It forwards enumeration,
 * Count and CopyTo straight to the held collection without copying. The dictionary, string-list
 * and string-map wrappers build on it, each passing its own source to this constructor.
 */
using System;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace Dorlalix.P5.Interop.Marshalers
{
	internal class Cn2fCollectionWrap : Dorlalix.P5.Interop.ForeCollections.ICollection
	{
		public Cn2fCollectionWrap(System.Collections.ICollection _Collection)
		{
			m_Collection = _Collection;
		}
		
		public virtual System.Collections.IEnumerator GetEnumerator()
		{
			System.Collections.IEnumerator Result = null;
			Result = m_Collection.GetEnumerator();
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
			m_Collection.CopyTo(array, index);
		}
		
		private System.Collections.ICollection m_Collection;
	}
}
