/*
 * Checks the collection marshalers. Runtime.ToFore wraps a .NET ArrayList or Hashtable as a Fore
 * ICollection or IDictionary. The test edits or reads it there, then wraps the Fore object back
 * through Runtime.ToManaged and checks that changes reach the source on both sides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using FC = Dorlalix.P5.Interop.ForeCollections;

namespace Dorlalix.P5.Interop.Marshalers.Tests
{
	public class CollectionTests
	{
		[Fact]
		public void Collection_BothDirections_NetSideEnumeratesACopy()
		{
			ArrayList Source = new ArrayList { "a", "b", "c" };
			FC.ICollection Fore = Runtime.ToFore<FC.ICollection>(Source);
			object[] Copy = new object[4];
			// CopyTo starts at the given index, so slot 0 keeps its null and the three items fill
			// slots 1 to 3.
			Fore.CopyTo(Copy, 1);
			Assert.Equal(new object[] { null, "a", "b", "c" }, Copy);
			Assert.Equal(3, Fore.Count);

			ICollection Back = Runtime.ToManaged<FC.ICollection, ICollection>(Fore);
			// Adding to Source while Back is being enumerated raises no error, and the loop visits
			// only the three original items. Back.Count still reads 6 afterward, so Back stays
			// live over Source.
			foreach (object Item in Back)
				Source.Add(Item);
			Assert.Equal(6, Back.Count);
			Assert.Equal(new object[] { "a", "b", "c", "a", "b", "c" }, Back.Cast<object>());
		}

		[Fact]
		public void Dictionary_IsLiveBothWays()
		{
			Hashtable Source = new Hashtable { { "a", 1 }, { "b", 2 } };
			FC.IDictionary Fore = Runtime.ToFore<FC.IDictionary>(Source);
			Fore["c"] = 3;
			Fore.Add("d", 4);
			Fore.Remove("a");
			// Keys are sorted before comparing because Hashtable enumeration order is not fixed.
			Assert.Equal(new object[] { "b", "c", "d" }, Source.Keys.Cast<object>().OrderBy(k => k));
			Assert.True(Fore.Contains("d"));
			Assert.Equal(3, Fore.Keys.Count);
			Assert.Equal(3, Fore.Values.Count);

			IDictionary Back = Runtime.ToManaged<FC.IDictionary, IDictionary>(Fore);
			Back["b"] = 20;
			Back.Add("e", 5);
			Assert.Equal(20, Fore["b"]);
			Assert.Equal(5, Source["e"]);
			Assert.Equal(new object[] { "b=20", "c=3", "d=4", "e=5" },
				Back.Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(s => s));
			Back.Remove("c");
			Assert.False(Back.Contains("c"));
			// Clear on the managed view empties the original Hashtable through both wrappers.
			Back.Clear();
			Assert.Empty(Source);
		}
	}
}
