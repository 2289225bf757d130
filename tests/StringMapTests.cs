/*
 * Tests the string map marshalers: a Dictionary<string,string> is edited from the Fore side as
 * IStringMap or StringMap, and the Fore maps are wrapped back as IDictionary<string,string>. Each
 * edit is checked on the other side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using FC = Dorlalix.P5.Interop.ForeCollections;

namespace Dorlalix.P5.Interop.Marshalers.Tests
{
	public class StringMapTests
	{
		[Fact]
		public void IStringMap_BothDirections_EnumeratesKeysAndValues()
		{
			Dictionary<string, string> Source = new Dictionary<string, string> { { "a", "1" }, { "b", "2" } };
			FC.IStringMap Fore = Runtime.ToFore<FC.IStringMap>(Source);
			Fore["c"] = "3";
			Fore.Add("d", "4");
			// After setting c, adding d and removing a, the map holds b, c and d.
			Fore.Remove("a");
			Assert.Equal("3", Source["c"]);
			Assert.Equal("2", Fore["b"]);
			Assert.True(Fore.ContainsKey("d"));
			Assert.False(Fore.ContainsKey("a"));
			Assert.Equal(3, Fore.Keys.Count);
			Assert.Equal(3, Fore.Values.Count);

			IDictionary<string, string> Back = Runtime.ToManaged<FC.IStringMap, IDictionary<string, string>>(Fore);
			Back["e"] = "5";
			// Results are sorted before comparing, so the checks do not rely on enumeration order.
			Assert.Equal(new[] { "b=2", "c=3", "d=4", "e=5" }, Back.Select(p => p.Key + "=" + p.Value).OrderBy(s => s));
			Assert.Equal(4, ((IEnumerable)Back).Cast<KeyValuePair<string, string>>().Count());
			Assert.Equal(new[] { "b", "c", "d", "e" }, Back.Keys.OrderBy(s => s));
			Assert.Equal(new[] { "2", "3", "4", "5" }, Back.Values.OrderBy(s => s));
			// Removing each key while enumerating Back raises no error, and every removal reaches
			// Source.
			foreach (KeyValuePair<string, string> Pair in Back)
				Back.Remove(Pair.Key);
			Assert.Empty(Source);
		}

		[Fact]
		public void StringMap_KeyAtPosition_AddOverwrites_CloneIsApart()
		{
			Dictionary<string, string> Source = new Dictionary<string, string> { { "a", "1" }, { "b", "2" } };
			FC.StringMap Fore = Runtime.ToFore<FC.StringMap>(Source);
			// An int index gives the key at that position, here b.
			Assert.Equal("b", Fore[1]);
			// Add with an existing key overwrites its value instead of throwing.
			Fore.Add("a", "10");
			Assert.Equal("10", Source["a"]);
			// Clone gives a separate map: clearing Fore empties Source but leaves Copy's two
			// entries.
			FC.StringMap Copy = Fore.Clone();
			Fore.Clear();
			Assert.Empty(Source);
			Assert.Equal(2, Copy.Count);

			IDictionary<string, string> Back = Runtime.ToManaged<FC.StringMap, IDictionary<string, string>>(Copy);
			Assert.Equal("10", Back["a"]);
			Back.Add("c", "3");
			Assert.True(Copy.ContainsKey("c"));
			Assert.Equal(new[] { "a=10", "b=2", "c=3" }, Back.Select(p => p.Key + "=" + p.Value).OrderBy(s => s));
		}
	}
}
