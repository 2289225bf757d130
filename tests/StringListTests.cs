/*
 * Tests the string list and string map marshalers. A .NET List<string> or
 * Dictionary<string,string> is seen from the Fore side as IStringList, StringList or IStringMap,
 * and Fore lists are seen back as IList<string>. Edits made through either view are checked
 * against the other. The StringList tests pin text joining and splitting, the LineBreak, Unique
 * and Sorted flags, searches with start positions and ranges, and copies that stay apart from the
 * source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using FC = Dorlalix.P5.Interop.ForeCollections;

namespace Dorlalix.P5.Interop.Marshalers.Tests
{
	public class StringListTests
	{
		[Fact]
		public void IStringList_BothDirections()
		{
			List<string> Source = new List<string> { "a", "b" };
			FC.IStringList Fore = Runtime.ToFore<FC.IStringList>(Source);
			// Add returns the new item's index, 2. The list then runs A,b,c; Insert makes A,x,b,c,
			// and RemoveAt(2) drops b.
			Assert.Equal(2, Fore.Add("c"));
			Fore[0] = "A";
			Fore.Insert(1, "x");
			Fore.RemoveAt(2);
			Assert.Equal(new[] { "A", "x", "c" }, Source);
			Assert.Equal("c", Fore[2]);
			Assert.Equal(1, Fore.IndexOf("x"));
			Assert.True(Fore.Contains("c"));

			// A native StringListClass is wrapped here rather than a .NET list, and Native[1]
			// checks that the managed edits reached it. The steps give p,q, then o,p,q, then
			// o,P,q, then q is removed.
			FC.StringListClass Native = new FC.StringListClass();
			IList<string> Back = Runtime.ToManaged<FC.IStringList, IList<string>>(Native);
			Back.Add("p");
			Back.Add("q");
			Back.Insert(0, "o");
			Back[1] = "P";
			Assert.True(Back.Remove("q"));
			Assert.Equal(new[] { "o", "P" }, Back);
			Assert.Equal("P", Native[1]);
			Assert.Equal(1, Back.IndexOf("P"));
			string[] Copy = new string[3];
			Back.CopyTo(Copy, 1);
			Assert.Equal(new[] { null, "o", "P" }, Copy);
		}

		[Fact]
		public void IndexChecks_AndMissingItems()
		{
			IList<string> Back = Runtime.ToManaged<FC.IStringList, IList<string>>(Runtime.ToFore<FC.IStringList>(new List<string> { "a", "b" }));
			// Index 2 is past the end of a two-item list, so both get and set throw.
			Assert.Throws<ArgumentOutOfRangeException>(() => Back[2]);
			Assert.Throws<ArgumentOutOfRangeException>(() => Back[2] = "c");
			Assert.False(Back.Remove("z"));
			Assert.Equal(-1, Back.IndexOf("z"));
			Assert.Equal(new[] { "a", "b" }, Back);

			IDictionary<string, string> Map = Runtime.ToManaged<FC.IStringMap, IDictionary<string, string>>(
				Runtime.ToFore<FC.IStringMap>(new Dictionary<string, string> { { "a", "1" } }));
			// Value starts as an empty string, so the next assert shows that a failed TryGetValue
			// resets it to null.
			string Value = "";
			Assert.False(Map.TryGetValue("z", out Value));
			Assert.Null(Value);
			Assert.True(Map.TryGetValue("a", out Value));
			Assert.Equal("1", Value);
			Assert.False(Map.Remove("z"));
			Assert.True(Map.Remove("a"));
			Assert.Empty(Map);
		}

		[Fact]
		public void StringList_TextAndAdd()
		{
			List<string> Source = new List<string> { "a", "b" };
			FC.StringList Fore = Runtime.ToFore<FC.StringList>(Source);
			// get_Text joins with the given separator, and set_Text splits on it and replaces the
			// whole list.
			Assert.Equal("a;b", Fore.get_Text(";"));
			Fore.set_Text(";", "x;y;z");
			Assert.Equal(new[] { "x", "y", "z" }, Source);
			// AsString joins with \r\n, and assigning it back yields the same three items. An
			// empty text then leaves no items rather than one empty one.
			Assert.Equal("x\r\ny\r\nz", Fore.AsString);
			Fore.AsString = Fore.AsString;
			Assert.Equal(new[] { "x", "y", "z" }, Source);
			Fore.set_Text(";", "");
			Assert.Empty(Source);

			Fore.LineBreak = true;
			Fore.Unique = true;
			// With LineBreak on, Add splits at both \n and \r\n into a, b, a, and Unique drops the
			// second a. It returns 0, the index of the first item on the emptied list. A repeated
			// b is then skipped, and with LineBreak off "c\nd" is kept as one item at index 2.
			Assert.Equal(0, Fore.Add("a\nb\r\na"));
			Assert.Equal(new[] { "a", "b" }, Source);
			Fore.Add("b");
			Assert.Equal(new[] { "a", "b" }, Source);
			Fore.LineBreak = false;
			Assert.Equal(2, Fore.Add("c\nd"));
			Assert.Equal(new[] { "a", "b", "c\nd" }, Source);
		}

		[Fact]
		public void StringList_SortSearchAndReverse()
		{
			List<string> Source = new List<string> { "c", "a", "b" };
			FC.StringList Fore = Runtime.ToFore<FC.StringList>(Source);
			// Setting Sorted sorts the items at once, but the later Add("0") is appended at the
			// end rather than placed in order. Sort then puts "0" before the letters.
			Fore.Sorted = true;
			Assert.Equal(new[] { "a", "b", "c" }, Source);
			Fore.Add("0");
			Assert.Equal(new[] { "a", "b", "c", "0" }, Source);
			Fore.Sort();
			Assert.Equal(new[] { "0", "a", "b", "c" }, Source);
			// BinarySearch finds b at 2 in the sorted list and gives a negative value for the
			// missing "bb".
			Assert.Equal(2, Fore.BinarySearch("b"));
			Assert.True(Fore.BinarySearch("bb") < 0);
			Fore.Reverse();
			Assert.Equal(new object[] { "c", "b", "a", "0" }, Fore.ToArray().Cast<object>());
		}

		[Fact]
		public void StringList_CopiesAndRanges_BothDirections()
		{
			List<string> Source = new List<string> { "a", "b", "a", "c" };
			FC.StringList Fore = Runtime.ToFore<FC.StringList>(Source);
			// Clone and GetRange give separate lists: after Fore is edited below, Copy still reads
			// a,b,a,c and Range still reads b,a.
			FC.StringList Copy = Fore.Clone();
			FC.StringList Range = Fore.GetRange(1, 2);
			// Searches on a,b,a,c: from index 1 the next a is at 2, and indices 0 to 2 hold no c.
			// The last a is at 2, and backward from index 1 the last a is at 0. One item back from
			// index 3 covers only c.
			Assert.Equal(2, Fore.IndexOfPos("a", 1));
			Assert.Equal(-1, Fore.IndexOfRange("c", 0, 3));
			Assert.Equal(2, Fore.LastIndexOf("a"));
			Assert.Equal(0, Fore.LastIndexOfPos("a", 1));
			Assert.Equal(-1, Fore.LastIndexOfRange("a", 3, 1));

			// InsertRange puts b,a at index 1. RemoveRange(0,4) then leaves a,c, and CopyFrom
			// appends Range's b,a rather than replacing the list.
			Fore.InsertRange(1, Range);
			Assert.Equal(new[] { "a", "b", "a", "b", "a", "c" }, Source);
			Fore.RemoveRange(0, 4);
			Fore.CopyFrom(Range);
			Assert.Equal(new[] { "a", "c", "b", "a" }, Source);
			Assert.Equal("a,b,a,c", Copy.get_Text(","));
			Assert.Equal("b,a", Range.get_Text(","));

			// Back wraps Copy, so an item added through it appears in Copy's text.
			IList<string> Back = Runtime.ToManaged<FC.StringList, IList<string>>(Copy);
			Back.Add("z");
			Assert.Equal("a,b,a,c,z", Copy.get_Text(","));
			Assert.Equal(new[] { "a", "b", "a", "c", "z" }, ((IEnumerable)Back).Cast<string>());
		}
	}
}
