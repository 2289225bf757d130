using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers.Example
{
	/// <summary>
	/// Does with ForeStringListMarshaler what the runtime and the Fore side do: the command-line
	/// arguments cross to the Fore side as a StringList, which sorts them, and come back to .NET.
	/// </summary>
	class Program
	{
		static void Main(string[] _Args)
		{
			foreach (KeyValuePair<string, ForeMarshalManager.Marshaler> Entry in ForeMarshalManager.GetInstance().GetMapCopy())
				Console.WriteLine(Entry.Key + " <-> " + Entry.Value.m_netType + ": " + Entry.Value.m_marshaler.GetType().Name);

			ICustomMarshaler Marshaler = ForeStringListMarshaler.GetInstance(null);
			IntPtr Pointer = Marshaler.MarshalManagedToNative(new List<string>(_Args));
			Dorlalix.P5.Interop.ForeCollections.StringList Fore = (Dorlalix.P5.Interop.ForeCollections.StringList)Marshal.GetObjectForIUnknown(Pointer);
			Fore.Sort();
			Console.WriteLine("Fore side, sorted: " + Fore.get_Text(" "));
			IList<string> Back = (IList<string>)Marshaler.MarshalNativeToManaged(Pointer);
			Marshaler.CleanUpNativeData(Pointer);
			Console.WriteLine(".NET side: [" + string.Join(", ", Back) + "]");
		}
	}
}
