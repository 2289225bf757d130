/*
 * Exposes a non-generic IDictionary of string keys and values as the foreign StringMap. Reads and
 * writes go to m_Dictionary, while the base handles enumeration and Count. Values are cast to
 * string on read. The Key indexer gives positional access by copying all keys to an array on each
 * call. Clone copies the entries into a new Hashtable.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace Dorlalix.P5.Interop.Marshalers
{
	internal class Cn2fStringMapWrap : Cn2fCollectionWrap, Dorlalix.P5.Interop.ForeCollections.StringMap
	{
		public Cn2fStringMapWrap(System.Collections.IDictionary _Dictionary)
		: base(_Dictionary)
		{
			m_Dictionary = _Dictionary;
		}
		
		public virtual string get_Item(string key)
		{
			string Result = null;
			// The IDictionary indexer returns null for a missing key, so this returns null in that
			// case. A value that is not a string throws InvalidCastException.
			Result = (string)m_Dictionary[key];
			return Result;
		}
		
		public virtual void set_Item(string key, string value)
		{
			m_Dictionary[key] = value;
		}

		string Dorlalix.P5.Interop.ForeCollections.IStringMap.this[string key]
		{
			get
			{
				return get_Item(key);
			}

			set
			{
				set_Item(key, value);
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

		[System.Runtime.CompilerServices.IndexerName("Key")]
		public virtual string this[int index]
		{
			get
			{
				string Result = null;
				object[] ArrayOfKeys = null;
				// The position follows the dictionary's own key order, and the keys are copied
				// again on every call. For example, with keys x,y,z, index 1 gives "y", and index
				// 3 throws IndexOutOfRangeException.
				ArrayOfKeys = new object[m_Dictionary.Keys.Count];
				m_Dictionary.Keys.CopyTo(ArrayOfKeys, 0);
				Result = (string)ArrayOfKeys[index];
				return Result;
			}
		}
		
		public virtual void Add(string key, string value)
		{
			// Add writes through the indexer, so an existing key is overwritten instead of
			// throwing. For example, Add("k","1") followed by Add("k","2") leaves "2".
			m_Dictionary[key] = value;
		}
		
		public virtual void Clear()
		{
			m_Dictionary.Clear();
		}
		
		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool ContainsKey(string key)
		{
			bool Result = false;
			Result = m_Dictionary.Contains(key);
			return Result;
		}

		public virtual void Remove(string key)
		{
			m_Dictionary.Remove(key);
		}
		
		public virtual Dorlalix.P5.Interop.ForeCollections.StringMap Clone()
		{
			Dorlalix.P5.Interop.ForeCollections.StringMap Result = null;
			// Hashtable key order is unspecified, so the clone's Key[index] can differ from the
			// source's.
			Result = new Cn2fStringMapWrap(new Hashtable(m_Dictionary));
			return Result;
		}
		
		private System.Collections.IDictionary m_Dictionary;
	}
}
