/*
 * Exposes a .NET IDictionary through the foreign IDictionary interface. The base wrapper covers
 * enumeration, Count and CopyTo over the same dictionary, and every keyed operation here forwards
 * to m_Dictionary. Keys and Values are wrapped in a new Cn2fCollectionWrap on each read.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace Dorlalix.P5.Interop.Marshalers
{
	internal class Cn2fDictionaryWrap : Cn2fCollectionWrap, Dorlalix.P5.Interop.ForeCollections.IDictionary
	{
		public Cn2fDictionaryWrap(System.Collections.IDictionary _Dictionary)
		: base(_Dictionary)
		{
			m_Dictionary = _Dictionary;
		}
		
		public virtual object this[object key]
		{
			get
			{
				object Result = null;
				Result = m_Dictionary[key];
				return Result;
			}
			
			set
			{
				// Under the IDictionary contract, the indexer setter adds a missing key or
				// replaces an existing value. Add instead rejects a key that is already present.
				m_Dictionary[key] = value;
			}
		}
		
		public virtual Dorlalix.P5.Interop.ForeCollections.ICollection Keys
		{
			get
			{
				Dorlalix.P5.Interop.ForeCollections.ICollection Result = null;
				Result = new Cn2fCollectionWrap(m_Dictionary.Keys);
				return Result;
			}
		}
		
		public virtual Dorlalix.P5.Interop.ForeCollections.ICollection Values
		{
			get
			{
				Dorlalix.P5.Interop.ForeCollections.ICollection Result = null;
				Result = new Cn2fCollectionWrap(m_Dictionary.Values);
				return Result;
			}
		}
		
		public virtual void Add(object key, object value)
		{
			m_Dictionary.Add(key, value);
		}
		
		public virtual void Clear()
		{
			m_Dictionary.Clear();
		}
		
		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool Contains(object key)
		{
			bool Result = false;
			Result = m_Dictionary.Contains(key);
			return Result;
		}
		
		public virtual void Remove(object key)
		{
			// Under the IDictionary contract, removing an absent key does nothing. The void result
			// gives the foreign caller no way to tell the two cases apart.
			m_Dictionary.Remove(key);
		}
		
		private System.Collections.IDictionary m_Dictionary;
	}
}
