/*
 * Exposes a foreign string map as IDictionary<string, string>, forwarding lookups, writes and
 * membership tests to m_Map. Enumeration reads the map's keys through Cf2nCollectionWrap and
 * fetches each value by key. Keys and Values build a new Cf2nCollectionWrapT<string> over the
 * foreign collections on each access. Remove and TryGetValue test ContainsKey first, so a missing
 * key gives false and never reaches the map's remover or indexer. Dispose runs Cleanup, which has
 * an empty body.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace Dorlalix.P5.Interop.Marshalers
{
	internal class Cf2nStringMapWrap : Cf2nCollectionWrapT<KeyValuePair<string, string>>, System.Collections.Generic.IDictionary<string, string>, System.IDisposable
	{
		public Cf2nStringMapWrap(Dorlalix.P5.Interop.ForeCollections.IStringMap _Map)
		: base(_Map)
		{
			m_Map = _Map;
		}
		
		private void Cleanup()
		{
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
		
		public override System.Collections.IEnumerator IEnumerable_GetEnumerator()
		{
			System.Collections.IEnumerator Result = null;
			// The non-generic path reuses the generic iterator, so both yield KeyValuePair<string,
			// string> items.
			Result = IEnumerableT_GetEnumerator();
			return Result;
		}
		
		/// <summary>
		/// Walks a copy of the keys and reads each value from the map as it is reached, as
		/// Cf2nDictionaryWrap's enumerator does.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<KeyValuePair<string, string>> IEnumerableT_GetEnumerator()
		{
			// Because this is an iterator method, nothing is read from the map until the first
			// MoveNext.
			foreach (string Key in new Cf2nCollectionWrap(m_Map.Keys))
			{
				yield return new KeyValuePair<string, string>(Key, m_Map[Key]);
			}
		}
		
		public override int Count
		{
			get
			{
				int Result = 0;
				Result = m_Map.Count;
				return Result;
			}
		}
		
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		
		public virtual string this[string key]
		{
			get
			{
				string Result = null;
				Result = m_Map[key];
				return Result;
			}
			
			set
			{
				m_Map[key] = value;
			}
		}
		
		public virtual System.Collections.Generic.ICollection<string> Keys
		{
			get
			{
				System.Collections.Generic.ICollection<string> Result = null;
				// Each read of Keys or Values creates a new wrapper.
				Result = new Cf2nCollectionWrapT<string>(m_Map.Keys);
				return Result;
			}
		}
		
		public virtual System.Collections.Generic.ICollection<string> Values
		{
			get
			{
				System.Collections.Generic.ICollection<string> Result = null;
				Result = new Cf2nCollectionWrapT<string>(m_Map.Values);
				return Result;
			}
		}
		
		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool ContainsKey(string key)
		{
			bool Result = false;
			Result = m_Map.ContainsKey(key);
			return Result;
		}
		
		public virtual void Add(string key, string value)
		{
			// Add forwards directly, so handling of a duplicate key is left to the foreign map's
			// Add.
			m_Map.Add(key, value);
		}

		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool Remove(string key)
		{
			bool Result = false;
			// The key is checked first so a missing key returns false. For example, Remove("b") on
			// {a:1} returns false and leaves the map unchanged.
			if (m_Map.ContainsKey(key))
			{
				m_Map.Remove(key);
				Result = true;
			}
			else
			{
				Result = false;
			}
			
		return Result;
		}
		
		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public virtual bool TryGetValue(string key, out string value)
		{
			bool Result = false;
			if (m_Map.ContainsKey(key))
			{
				value = m_Map[key];
				Result = true;
			}
			else
			{
				// A missing key sets value to null, because an out parameter must be assigned on
				// every path.
				value = null;
				Result = false;
			}
			
			return Result;
		}
		
		private Dorlalix.P5.Interop.ForeCollections.IStringMap m_Map;
	}
}
