/*
 * Adapts the ForeCollections collection and dictionary interfaces to the standard .NET
 * ICollection, IDictionary and ICollection<T>. The non-generic collection wrapper forwards Count
 * and CopyTo, and enumerates an array that is filled through CopyTo when GetEnumerator is called.
 * The dictionary wrapper inherits that behaviour, forwards edits and lookups, and wraps Keys and
 * Values in new collection wrappers. Its nested enumerator walks a key snapshot and looks up each
 * value through the wrapper's indexer when it is read.
 */
using System;
using System.Collections.Generic;
using Dorlalix.P5.Interop.ForeCollections;

namespace Dorlalix.P5.Interop.Marshalers
{
	class Cf2nCollectionWrap : System.Collections.ICollection
	{
		/// <summary>
		/// Set only by the constructor, and every member dereferences it without a check, so a null
		/// argument surfaces on the first call rather than at construction.
		/// </summary>
		private Dorlalix.P5.Interop.ForeCollections.ICollection m_Collection = null;
	
		///////////////////////////////////////////////////////////////////////////////
		// ICollection
		///////////////////////////////////////////////////////////////////////////////
	 
		public Cf2nCollectionWrap(Dorlalix.P5.Interop.ForeCollections.ICollection _Collection) : base()
		{
			m_Collection = _Collection;
		
		}
	
		public virtual System.Collections.IEnumerator GetEnumerator()
		{
			object[] Items = null;

			// The enumerator walks this array, not the wrapped collection, so it never sees items
			// added or removed later. For example, a Count of 3 gives slots 0 to 2 for CopyTo to
			// fill.
			Items = new Object[m_Collection.Count];

			// Copy all the objects to the array.
			m_Collection.CopyTo(Items,0) ;

			System.Collections.IEnumerator Enumerator = Items.GetEnumerator();
		
			return Enumerator;
		}

		public virtual int Count
		{
			get
			{
			    int Count;

			    Count = m_Collection.Count;

				return Count;
			}
		}
	
		public virtual System.Boolean IsSynchronized
		{
			get
			{
		        return false;
			}
		}
	
		public virtual System.Object SyncRoot
		{
			get
			{
			    throw new System.NotImplementedException();
			}
		}
	  		
		/// <summary>
		/// Forwarded as is, so bounds and type checks on the target array are left entirely to the
		/// wrapped collection.
		/// </summary>
		public virtual void CopyTo( System.Array _Array,Int32 _Index )
		{
			m_Collection.CopyTo(_Array,_Index);
		}
	} 

	/// <summary>
	/// The same object goes to the base as a collection, so the inherited Count and CopyTo act on
	/// the dictionary itself.
	/// </summary>
	class Cf2nDictionaryWrap : Cf2nCollectionWrap, System.Collections.IDictionary
	{
		private Dorlalix.P5.Interop.ForeCollections.IDictionary m_Dictionary = null;
	
		///////////////////////////////////////////////////////////////////////////////
		// ICollection
		///////////////////////////////////////////////////////////////////////////////
		
		public Cf2nDictionaryWrap(Dorlalix.P5.Interop.ForeCollections.IDictionary _Dictionary) : base(_Dictionary)
		{
			// Holds the same reference as the base field, but typed so that dictionary-only calls
			// can reach it.
			this.m_Dictionary = _Dictionary;
		}
	
		public virtual void Add(System.Object Key,System.Object Value)
		{
			m_Dictionary.Add(Key,Value);
		}
	
		public virtual void Clear()
		{
			m_Dictionary.Clear();
		}
	
		public virtual System.Boolean Contains(System.Object _Key)
		{	
			bool bContains;
			
			bContains = m_Dictionary.Contains(_Key);
			
			return bContains;
		}
	
		/// <summary>
		/// Hides the base method so that IDictionary consumers get key/value pairs built by the
		/// nested enumerator.
		/// </summary>
		public new virtual System.Collections.IDictionaryEnumerator GetEnumerator()
		{
			System.Collections.IDictionaryEnumerator Enum = new Cf2nDictionaryEnumeratorWrap (this);
			return Enum;
		}

		/// <summary>
		/// Plain IEnumerable consumers instead get the base array snapshot, holding whatever the
		/// dictionary's CopyTo writes rather than the DictionaryEntry values built below.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return base.GetEnumerator();
		}

		/// <summary>
		/// Reports a growable, writable dictionary because Add, Remove, Clear and the indexer
		/// setter all forward.
		/// </summary>
		public virtual System.Boolean IsFixedSize	  
		{
			get
			{
				return false;
			}
		}
		
		public virtual System.Boolean IsReadOnly
		{
			get
			{
				return false;
			}
		}
	
		public virtual void Remove(System.Object Key)
		{
			m_Dictionary.Remove(Key);
		}
	
		public virtual System.Object this[System.Object _Key]
		{
			get
			{
			    Object Value;
			    
			    Value = m_Dictionary[_Key];

				return Value;
			}
			set
			{
			    
			    m_Dictionary[_Key] = value;

			}   
		  
		}
	 
		public virtual System.Collections.ICollection Keys
		{
			get
			{
			    // A new wrapper on every read, not cached, so Keys is fetched from the wrapped
			    // dictionary each time.
			    Cf2nCollectionWrap Collection = new Cf2nCollectionWrap(m_Dictionary.Keys);
				
				return Collection;
			}
		}
	
		public virtual System.Collections.ICollection Values
		{
			get
			{
			    Cf2nCollectionWrap Collection = new Cf2nCollectionWrap(m_Dictionary.Values);

				return Collection;
			}
		} //Values
		#region Vnutrennee predstavlenie
		private class Cf2nDictionaryEnumeratorWrap : System.Collections.IDictionaryEnumerator
        {
            private Cf2nDictionaryWrap m_Dictionary = null;
            private System.Collections.IEnumerator m_Enumerator = null;
    
            ///////////////////////////////////////////////////////////////////////////////
            // IDictionaryEnumerator
            ///////////////////////////////////////////////////////////////////////////////
            
            public Cf2nDictionaryEnumeratorWrap(Cf2nDictionaryWrap _Dictionary) : base()
            {
                this.m_Dictionary = _Dictionary;

                // Taken once at construction, so the keys are fixed then through the array
                // snapshot in Cf2nCollectionWrap.GetEnumerator. Reset replays that same key list.
                m_Enumerator = _Dictionary.Keys.GetEnumerator();
            }
      
            public virtual System.Boolean MoveNext()
            {
                Boolean Moved = m_Enumerator.MoveNext();

                return Moved;
            }
      
            public virtual void Reset()
            {
                m_Enumerator.Reset();
            } 
      
            public virtual System.Object Key
            {
                get
                {
                    Object Key;
                  
                    // This is the array enumerator's Current, which throws
                    // InvalidOperationException before the first MoveNext or after the end.
                    Key = m_Enumerator.Current;
                  
                    return Key;
                } 
            }
            
            public virtual System.Object Value
            {
                get
                {
                    Object Value;
                    
                    // The value is looked up live on every read, so a value replaced during
                    // enumeration shows its new contents even though the key list is fixed.
                    Value = m_Dictionary[Key];

                    return Value;
                }  
            }

            public virtual System.Object Current
            {
                get
                {
                    Object Current;
                    
                    // Boxes a fresh DictionaryEntry on each read, and Entry reads Key once itself
                    // and once more through Value.
                    Current = Entry;

                    return Current;
                }  
            }

            public virtual System.Collections.DictionaryEntry Entry
            {
                get
                {
                  
                  return new System.Collections.DictionaryEntry(Key,Value);
                }  
            }

        }
		#endregion Vnutrennee predstavlenie
    }

    /// <summary>
    /// Typed adapter; only Count, CopyTo and enumeration forward to the wrapped collection, and the
    /// other members throw, so it reports itself read-only unless a subclass writes.
    /// </summary>
    class Cf2nCollectionWrapT<T> : System.Collections.Generic.ICollection<T>
    {
		#region ICollection<T> Members
		
		private Dorlalix.P5.Interop.ForeCollections.ICollection m_Collection = null;
                
        public Cf2nCollectionWrapT(Dorlalix.P5.Interop.ForeCollections.ICollection _Collection) : base(  )
        {
            m_Collection = _Collection;
        }

        public virtual int Count
        {
            get
            {
                return m_Collection.Count;
            }
        }

        public virtual bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public virtual System.Object SyncRoot
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Public virtual hooks let a subclass replace enumeration, and both explicit interface
        /// implementations route through them to IEnumerableT_GetEnumerator.
        /// </summary>
        public virtual System.Collections.IEnumerator IEnumerable_GetEnumerator()
        {
            return IEnumerableT_GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return IEnumerable_GetEnumerator();
        }

        public virtual System.Collections.Generic.IEnumerator<T> IEnumerableT_GetEnumerator()
        {
            // Wraps a new enumerator from the wrapped collection on each call rather than copying
            // into an array as the non-generic wrapper does.
            return new CEnumeratorT<T>(m_Collection.GetEnumerator());
        }

        System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
        {
            return IEnumerableT_GetEnumerator();
        }

        public virtual bool Contains(T _Item)
        {
            throw new System.NotImplementedException();
        }

        public virtual void Add(T _Item)
        {
            throw new System.NotImplementedException();
        }

        public virtual void Clear()
        {
            throw new System.NotImplementedException();
        }

        public virtual void CopyTo(T[] _Array, int _Index)
        {
            // The typed array is handed over directly, and this class does no per-element copying
            // or casting.
            m_Collection.CopyTo(_Array, _Index);
        }

        public virtual bool Remove(T _Item)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
